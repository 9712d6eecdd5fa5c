/*
 * Reads and writes site themes by running command objects on a shared repository, and maps the
 * smaller SimpleTheme form onto the full Theme. Each command call throws a plain Exception when
 * execute() returns false and otherwise returns its Result. ChangeSimpleTheme loads the full theme
 * and copies fonts and layout choices into it. It writes width and height app settings, derives
 * contrast text colours from Luminosity and hover shades from OffsetColor, and saves through
 * ChangeTheme. FileUploads stores uploaded images under the Drive setting, and for a top frame
 * graphic it calls ProcessTopFrameGraphic to create resized copies.
 */
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Commands.AppSettings;
using BrinoTor.Core.Commands.Fonts;
using BrinoTor.Core.Commands.SimpleThemes;
using BrinoTor.Core.Commands.Themes;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;

namespace BrinoTor.Core.Services
{
    /// <summary>
    /// Autofac's dynamic proxy passes intercepted calls through InvocationLogger; because these
    /// methods are not virtual, calls the class makes on itself, such as ChangeSimpleTheme calling
    /// FindTheme or ChangeTheme, go straight to the method.
    /// </summary>
    [Intercept(typeof(InvocationLogger))]
    public class ThemeService: IThemeService
    {
        /// <summary>
        /// Dependencies set once by the constructor; Repository is handed to every command this
        /// class builds.
        /// </summary>
        protected ICoreRepository Repository;
        protected IAppSettingService AppSettingService;
        protected IIntegrationService IntegrationService;
        protected IImageService ImageService;

        public ThemeService(ICoreRepository Repository,
            IAppSettingService AppSettingService,
            IIntegrationService IntegrationService,
            IImageService ImageService)
        {
            this.Repository = Repository;
            this.AppSettingService = AppSettingService;
            this.IntegrationService = IntegrationService;
            this.ImageService = ImageService;
        }


        /// <summary>
        /// A failed lookup becomes an Exception naming the ThemeID; ChangeSimpleTheme uses the
        /// result without checking it for null.
        /// </summary>
        public Theme FindTheme(int ThemeID)
        {
            FindTheme cmd = new FindTheme(Repository, ThemeID);
            if (!cmd.execute())
                throw new Exception(string.Format("Unable to find Theme by ThemeID {0}", ThemeID));
            return cmd.Result();
        }

        /// <summary>
        /// Passes every Theme property positionally to the ChangeTheme command, so the order here
        /// has to match that command's constructor parameter for parameter.
        /// </summary>
        public Theme ChangeTheme(Theme model)
        {
            // Many neighbouring arguments are strings, so swapping two of them still compiles and
            // silently stores values in the wrong columns; a new Theme field must be added here at
            // the command's matching position.
            ChangeTheme cmd = new ChangeTheme(
                Repository,
                model.ThemeID,
                model.Body,
                model.Font,
                model.Link,
                model.SubMenu,
                model.MenuBody,
                model.Menu,
                model.TableWidth,
                model.MenuBG_Graphic,
                model.BodyBG_Graphic,
                model.AppName,
                model.UserID,
                model.FontSize,
                model.VisitedLink,
                model.LinkUnderlines,
                model.MenuOutlineColor,
                model.HeaderPixels,
                model.TopFrameColor,
                model.TopFrameBG_Graphic,
                model.HeaderBG_Graphic,
                model.TopFrameGraphic,
                model.HeaderBG_Position,
                model.HeaderBG_Shade,
                model.HeaderBorderColor,
                model.HeaderFontColor,
                model.HeaderEffect,
                model.SubHeaderBG_Graphic,
                model.SubHeaderBG_Position,
                model.SubHeaderBG_Shade,
                model.SubHeaderBorderColor,
                model.SubHeaderFontColor,
                model.SubHeaderLinkColor,
                model.SubHeaderVisitedColor,
                model.SubHeaderLinkHoverColor,
                model.SubHeaderLinkUnderline,
                model.SubHeaderEffect,
                model.DeptBoxBG_Color,
                model.DeptBoxBG_Graphic,
                model.DeptBoxBG_Position,
                model.DeptBoxBG_Shade,
                model.DeptBoxBorder,
                model.DeptBoxFontColor,
                model.DeptBoxEffect,
                model.AppHeaderFontColor,
                model.AppHeaderLinkColor,
                model.AppHeaderVisitedColor,
                model.AppHeaderLinkHoverColor,
                model.AppHeaderLinkUnderline,
                model.AppHeaderBG_Position,
                model.AppHeaderBG_Shade,
                model.AppHeaderBG_Image,
                model.AppHeaderBorder,
                model.AppHeaderBorderColor,
                model.AppHeaderEffect,
                model.ContentBG,
                model.ContentFontColor,
                model.ContentLinkHoverColor,
                model.ContentTextHighlight,
                model.ContentTextInfo,
                model.ContentTextError,
                model.ContentTextRequired,
                model.ContentTextIndexed,
                model.BodyFontColor,
                model.BodyLinkColor,
                model.BodyVisitedColor,
                model.BodyLinkHoverColor,
                model.BodyLinkUnderline,
                model.BodyEffect,
                model.BodyBGGraphicPosition,
                model.BodyBGGraphicAttachment,
                model.TopFrameBG_Position,
                model.TopFrameBG_Shade,
                model.TopFrameFontColor,
                model.TopFrameLinkColor,
                model.TopFrameVisitedColor,
                model.TopFrameLinkHoverColor,
                model.TopFrameLinkUnderline,
                model.TopFrameEffect,
                model.TopFrameApplyLogo,
                model.TopFrameLogoHeight,
                model.TopFrameLogoWidth,
                model.TopFrameShow,
                model.TopFrameFont,
                model.TopFrameFontSize,
                model.TopFrameBGGraphicPosition,
                model.TopFrameBGGraphicAttachment,
                model.MenuEffect,
                model.MenuFrameApplyLogo,
                model.MenuFrameGraphic,
                model.MenuFrameLogoHeight,
                model.MenuFrameLogoWidth,
                model.MenuFrameLogoAlign,
                model.MenuFrameLogoPaddingTop,
                model.MenuFrameLogoPaddingBottom,
                model.MenuFrameLogoPaddingLeft,
                model.MenuFrameLogoPaddingRight,
                model.MenuFrameFont,
                model.MenuFrameFontSize,
                model.MenuFrameBGGraphicPosition,
                model.MenuFrameBGGraphicAttachment,
                model.MenuOuterPaddingTop,
                model.MenuOuterPaddingBottom,
                model.MenuOuterPaddingLeft,
                model.MenuOuterPaddingRight,
                model.MenuHeaderEffect,
                model.MenuHeaderBGColor,
                model.MenuHeaderBG_Position,
                model.MenuHeaderBG_Shade,
                model.MenuHeaderFontColor,
                model.MenuHeaderFontBold,
                model.MenuHeaderAlign,
                model.MenuHeaderHeight,
                model.MenuHeaderIndent,
                model.MenuBoxOutlineType,
                model.MenuBoxContentColor,
                model.MenuSectionSpacing,
                model.MenuItemAlign,
                model.MenuItemPadding,
                model.MenuItemIndent,
                model.MenuItemFontColor,
                model.MenuItemFontBold,
                model.MenuItemUnderline,
                model.MenuItemHoverBGColor,
                model.MenuItemHoverFontColor,
                model.MenuItemTransparent,
                model.ThemeName,
                model.DeptMenuID,
                model.MenuID,
                model.BackgroundLayout,
                model.MenuSectionPosition,
                model.MenuFrameShow,
                model.DeptMenuOverride,
                model.MenuHeaderBulletSpacing,
                model.MenuItemBulletSpacing,
                model.TopMenuIndent,
                model.TopMenuPadding,
                model.TopMenuAlign,
                model.TopMenuBulletSpacing,
                model.TopMenuFont,
                model.TopMenuFontSize,
                model.TopMenuEffect,
                model.TopMenuBGColor,
                model.TopMenuBG_Position,
                model.TopMenuBG_Shade,
                model.TopMenuFontColor,
                model.TopMenuFontBold,
                model.TopMenuFontAlign,
                model.TopMenuHoverEffect,
                model.TopMenuHoverBGColor,
                model.TopMenuHoverBG_Position,
                model.TopMenuHoverBG_Shade,
                model.TopMenuHoverFontColor,
                model.TopMenuItemBulletSpacing,
                model.TopMenuItemAlign,
                model.TopMenuItemPadding,
                model.TopMenuItemBGColor,
                model.TopMenuItemFontColor,
                model.TopMenuItemFontBold,
                model.TopMenuItemUnderline,
                model.TopMenuItemHoverBGColor,
                model.TopMenuItemHoverFontColor,
                model.TopMenuBarEffect,
                model.TopMenuBarBGColor,
                model.TopMenuBarBG_Position,
                model.TopMenuBarBG_Shade,
                model.TopMenuBarFontColor,
                model.TopMenuBarBorderColor,
                model.TopMenuBarSectionWidth,
                model.AppHeaderBottomPadding,
                model.TextEditorUIColor,
                model.SiteAlign,
                model.SiteBackgroundColor,
                model.SiteBackgroundImage,
                model.SiteBackgroundImageRepeat,
                model.OptionsHeaderBackgroundColor,
                model.OptionsHeaderColor,
                model.SiteSideBorders,
                model.SiteBackgroundPosition,
                model.MenuFrameTopSpacing,
                model.ContentFrameTopSpacing,
                model.LogoVAlign,
                model.CustomColors,
                model.PrimaryColor,
                model.SecondaryColor,
                model.ThemeVersion,
                model.PinLeftMenu,
                model.PrimaryColorLum,
                model.SecondaryColorLum,
                model.AppHeaderTopPadding,
                model.TopFrameCompact,
                model.TopFrameGraphicPadding
                );

            // A failure throws without saying which field was at fault; on success the command's
            // Result() goes back to the caller.
            if (!cmd.execute())
                throw new Exception("Unable to change Theme!");
            return cmd.Result();
        }

        /// <summary>
        /// Builds the simple form from two sources: the theme fields come from the
        /// CurrentSimpleTheme command, while fixed width, site width and the two frame heights come
        /// from app settings rather than from the theme.
        /// </summary>
        public SimpleTheme CurrentSimpleTheme()
        {
            CurrentSimpleTheme cmd = new CurrentSimpleTheme(Repository);
            if (!cmd.execute())
                throw new Exception("Unable to find current simple theme.");

            SimpleTheme theme = cmd.Result();
            // The setting is stored as text and only the exact value "1" counts as true, so
            // "true", " 1" or "0" all give false.
            theme.FixedWidth = AppSettingService.FindAppSetting("FixedWidth").Value == "1" ? true : false;
            // These stay as strings; ChangeSimpleTheme later subtracts the old values from the new
            // ones, so the settings must hold numbers.
            theme.SiteWidth = AppSettingService.FindAppSetting("SiteWidth").Value;
            theme.TopFrameHeight = AppSettingService.FindAppSetting("TopFrameHeight").Value;
            theme.TopMenuHeight = AppSettingService.FindAppSetting("TopMenuHeight").Value;

            // The font list is optional: if this command fails, no exception is raised and this
            // method leaves SystemFonts unset.
            ListFonts lCmd = new ListFonts(Repository);
            if (lCmd.execute())
                theme.SystemFonts = lCmd.Result();
            
            return theme;
        }

        /// <summary>
        /// Applies the simple form to the stored theme in a fixed order: fonts, app settings,
        /// graphic resizing, background and top frame colours, primary and secondary colours,
        /// gradients, content colours, and finally a save through ChangeTheme. The app settings are
        /// each saved before the theme, so an exception after them leaves the settings changed
        /// while the theme is not. Returns true when ChangeTheme returns a theme; other failures
        /// surface as exceptions.
        /// </summary>
        public bool ChangeSimpleTheme(SimpleTheme simple)
        {
            
            // change the theme 
            Theme theme = FindTheme(simple.ThemeID);
            // One font choice drives the body, top menu and menu frame fonts together, but only
            // when it differs from the body font, so per-area fonts set in the full theme survive
            // while the main font stays the same.
            if (theme.Font != simple.Font)
            {
                theme.Font = simple.Font;
                theme.TopMenuFont = simple.Font;
                theme.MenuFrameFont = simple.Font;
            }
            // FontSize is already a string, so ToString() returns it unchanged; a null
            // simple.FontSize throws NullReferenceException here.
            if (theme.FontSize != simple.FontSize.ToString())
            {
                theme.FontSize = simple.FontSize.ToString();
                theme.TopMenuFontSize = simple.FontSize.ToString();
                theme.MenuFrameFontSize = simple.FontSize.ToString();
            }

            // Copied unconditionally, so a null in the simple form clears the theme's custom
            // colours.
            theme.CustomColors = simple.CustomColors;

            // All five settings are fetched before any is written, so the two height settings
            // still hold the old values when the differences below are computed.
            AppSetting fixedWidthSetting = AppSettingService.FindAppSetting("FixedWidth");
            AppSetting siteWidthSetting = AppSettingService.FindAppSetting("SiteWidth");
            AppSetting frameLayoutSetting = AppSettingService.FindAppSetting("FrameLayout");
            AppSetting topFrameHeightSetting = AppSettingService.FindAppSetting("TopFrameHeight");
            AppSetting topMenuHeightSetting = AppSettingService.FindAppSetting("TopMenuHeight");

            // Written as "1" or "0" to match the exact "1" test in CurrentSimpleTheme.
            fixedWidthSetting.Value = simple.FixedWidth ? "1" : "0";
            AppSettingService.ChangeAppSetting(fixedWidthSetting);

            siteWidthSetting.Value = simple.SiteWidth.ToString();
            AppSettingService.ChangeAppSetting(siteWidthSetting);

            // The frame layout is forced to "3" on every call, whatever the form says.
            frameLayoutSetting.Value = "3";
            AppSettingService.ChangeAppSetting(frameLayoutSetting);

            //The following values are calculated by the row dimensions of the top frame
            //Because they are global, they should only be reset if changed
            //The normal height
            double heightChange = Convert.ToDouble(simple.TopFrameHeight) - Convert.ToDouble(topFrameHeightSetting.Value);
            topFrameHeightSetting.Value = simple.TopFrameHeight.ToString();
            AppSettingService.ChangeAppSetting(topFrameHeightSetting);

            //The compact height
            double compactHeightChange = Convert.ToDouble(simple.TopMenuHeight) - Convert.ToDouble(topMenuHeightSetting.Value);
            // compactHeightChange only affects the resize test below when the compact top frame is
            // selected.
            topMenuHeightSetting.Value = simple.TopMenuHeight.ToString();
            AppSettingService.ChangeAppSetting(topMenuHeightSetting);

            //Graphics processing - compare appropriate heights of graphics against what it should be           
            double paddingChange = simple.TopFrameGraphicPadding - theme.TopFrameGraphicPadding;
            // Resize only when a height the graphic depends on has changed: the normal height in
            // normal mode, the compact height in compact mode, the padding, or the mode itself.
            // Example: in compact mode with TopMenuHeight 60 over 60 and padding 4 over 4, a
            // change to TopFrameHeight alone skips resizing.
            if ((!simple.TopFrameCompact && heightChange != 0) ||
                (simple.TopFrameCompact && compactHeightChange != 0) ||
                paddingChange != 0 ||
                simple.TopFrameCompact != theme.TopFrameCompact)
            {
                // A graphic uploaded in this request was already resized by FileUploads, and with
                // no graphic there is nothing to resize; ProcessTopFrameGraphic reads the new
                // heights and padding from the simple form.
                if (!simple.NewTopFrameGraphic)
                    if (simple.TopFrameGraphic != null)
                        ProcessTopFrameGraphic(simple);
            }
            
            if (theme.BackgroundLayout == 3)
                    theme.BackgroundLayout = 2;   // Force Menu Layout back to single, Maintains Menu Frame position.

            // The old colours are kept so that the link colours below are recalculated only when
            // the top frame or site background colour actually changes.
            string oldTopFrameColor = theme.TopFrameColor;
            string oldSiteBackgroundColor = theme.SiteBackgroundColor;

            theme.SiteBackgroundColor = simple.SiteBGColor;
            
            // A new background image resets position and repeat to fixed defaults; keeping the
            // same image leaves any position or repeat chosen in the full theme untouched.
            if (theme.SiteBackgroundImage != simple.SiteBGImage)
            {
                theme.SiteBackgroundImage = simple.SiteBGImage;
                theme.SiteBackgroundPosition = "center top";
                theme.SiteBackgroundImageRepeat = "repeat";
            }

            theme.TopFrameGraphic = simple.TopFrameGraphic;
            // The effect code follows the chosen fill: "3" when a background image is set, "1" for
            // a colour alone, "0" for neither, and an image wins over a colour.
            if (simple.TopFrameBGImage != null)
                theme.TopFrameEffect = "3";
            else if (simple.TopFrameBGImage == null && simple.TopFrameColor != null)
                theme.TopFrameEffect = "1";
            else
                theme.TopFrameEffect = "0";
            theme.TopFrameColor = simple.TopFrameColor;

            // The match is exact and case-sensitive, so "Transparent" keeps the side border.
            theme.SiteSideBorders = simple.TopFrameColor == "transparent" ? 0 : 1; // Never use the left border when top frame is transparent

            // Brightness comes from the top frame colour when it is opaque, otherwise from the
            // site background that shows through; a non-hex colour throws from Luminosity, and a
            // null SiteBGColor throws ArgumentNullException.
            float lum = simple.TopFrameColor != null && simple.TopFrameColor != "transparent" ? Luminosity(simple.TopFrameColor) : Luminosity(simple.SiteBGColor);

            // The threshold is 179 of 255: brighter backgrounds get dark links (#333333, hover
            // #000000), others get light links (#ffffff, hover #dddddd). For example, #ffffff has
            // brightness 255, which is above 179, so its links become #333333. Changing to
            // transparent alone does not trigger this block unless the site background also
            // changes.
            if ((oldTopFrameColor != simple.TopFrameColor && simple.TopFrameColor != "transparent") || 
                oldSiteBackgroundColor != simple.SiteBGColor)
            {
                // The chained assignment gives link and visited links the same colour.
                theme.TopFrameLinkColor =
                    theme.TopFrameVisitedColor = lum > 179 ? "#333333" : "#ffffff";
                theme.TopFrameLinkHoverColor = lum > 179 ? "#000000" : "#dddddd";
            }

            // A null image in the form clears the stored top frame background image.
            if (theme.TopFrameBG_Graphic != simple.TopFrameBGImage)
                theme.TopFrameBG_Graphic = simple.TopFrameBGImage;

            // Centring sets position code "5"; turning centring off resets only a "5" to "1", so
            // any other position chosen in the full theme stays.
            if (simple.TopFrameBGAlignCenter)
                theme.TopFrameBGGraphicPosition = "5";
            else if (theme.TopFrameBGGraphicPosition == "5")
                theme.TopFrameBGGraphicPosition = "1";

            // Tells the block near the end to reset content and sub-header colours to fixed
            // defaults; a secondary colour change sets it as well.
            bool primaryChanged = false;
            // A null or empty primary colour is ignored rather than clearing the theme's colour,
            // unlike the secondary colour below.
            if (simple.PrimaryColor != null && simple.PrimaryColor != "" && simple.PrimaryColor != theme.PrimaryColor)
            {
                lum = Luminosity(simple.PrimaryColor);
                string best = lum > 179 ? "#333333" : "#ffffff";
                // Lightens each channel 8% of the way toward white for the hover shade;
                // OffsetColor carries a worked example.
                string hover = OffsetColor(simple.PrimaryColor, .08);

                theme.PrimaryColor = simple.PrimaryColor;
                // The float is truncated by the cast, so 191.25 becomes 191; Luminosity never
                // exceeds 255, so the value fits in a byte.
                theme.PrimaryColorLum = (byte)lum;
                theme.Menu = simple.PrimaryColor;
                theme.HeaderFontColor = best;
                theme.TopMenuItemFontColor = best;
                theme.TopMenuItemBGColor = simple.PrimaryColor;
                theme.TopMenuHoverFontColor = best;
                theme.TopMenuHoverBGColor = hover;
                theme.TopMenuItemHoverFontColor = best;
                theme.TopMenuItemHoverBGColor = hover;
                primaryChanged = true;
            }

            // Null or empty is accepted here: it clears the secondary colour and counts as
            // brightness 255, which gives dark #333333 text. Because null and "" compare as
            // different, switching between them also counts as a change.
            if (simple.SecondaryColor != theme.SecondaryColor)
            {
                lum = string.IsNullOrEmpty(simple.SecondaryColor) ? 255 : Luminosity(simple.SecondaryColor);
                string best = lum > 179 ? "#333333" : "#ffffff";

                theme.SecondaryColor = simple.SecondaryColor;
                theme.SecondaryColorLum = (byte)lum;
                theme.MenuHeaderBGColor = simple.SecondaryColor;
                theme.MenuHeaderFontColor = best;
                theme.TopMenuBGColor = simple.SecondaryColor;
                theme.TopMenuBarBGColor = simple.SecondaryColor;
                theme.TopMenuBarBorderColor = simple.SecondaryColor;
                theme.TopMenuFontColor = best;
                primaryChanged = true;
            }

            // With the gradient on, the header, menu header and top menu all get effect "2", shade
            // "2" and position "top" together.
            if (simple.HeaderGradient)
            {
                theme.HeaderEffect = "2";
                theme.HeaderBG_Shade = "2";
                theme.HeaderBG_Position = "top";

                theme.MenuHeaderEffect = "2";
                theme.MenuHeaderBG_Shade = "2";
                theme.MenuHeaderBG_Position = "top";

                theme.TopMenuEffect = "2";
                theme.TopMenuBG_Shade = "2";
                theme.TopMenuBG_Position = "top";
            }
            else if (theme.HeaderEffect == "2" && theme.HeaderBG_Shade == "2" && theme.HeaderBG_Position == "top" &&
                     theme.MenuHeaderEffect == "2" && theme.MenuHeaderBG_Shade == "2" && theme.MenuHeaderBG_Position == "top" &&
                     theme.TopMenuEffect == "2" && theme.TopMenuBG_Shade == "2" && theme.TopMenuBG_Position == "top")
            {
                // With the gradient off, the gradient is undone only when all nine values still
                // match what the gradient-on branch sets, so a partly customised theme is left
                // alone; only the effect codes return to "1", while shade and position stay.
                theme.HeaderEffect = "1";
                theme.MenuHeaderEffect = "1";
                theme.TopMenuEffect = "1";
            }

            // It's possible having changed the theme version the user will not do anything else so force it here.
            if (theme.ThemeVersion == 1)
            {
                // Version 1 themes get header and menu header gradients whatever HeaderGradient
                // says, overriding the reset just above; the top menu is not included.
                theme.MenuHeaderEffect = "2";
                theme.MenuHeaderBG_Shade = "2";
                theme.MenuHeaderBG_Position = "top";

                theme.HeaderEffect = "2";
                theme.HeaderBG_Shade = "2";
                theme.HeaderBG_Position = "top";
            }

            if (primaryChanged)
            {
                // Any primary or secondary colour change resets these content, link, sub-header
                // and highlight colours to fixed values, discarding edits made to them in the full
                // theme.
                theme.ContentFontColor = "#333333";
                theme.ContentTextInfo = "#777777";
                theme.Link = "#43B1D4";
                theme.ContentBG = "#FFFFFF";
                theme.BodyEffect = "1";
                theme.SubMenu = "#EEEEEE";
                theme.SubHeaderFontColor = "#333333";
                theme.SubHeaderLinkColor = "#333333";
                theme.SubHeaderVisitedColor = "#333333";
                theme.SubHeaderLinkHoverColor = "#000000";
                theme.ContentTextHighlight = "#FF9C00";
                string best = simple.SecondaryColor;
                // App header text takes the secondary colour when its brightness is 179 or below,
                // otherwise #333333. For example, #ffcc00 has (255+0)/2 = 127.5, so it is used as
                // is; a non-hex secondary colour throws from Luminosity.
                if (string.IsNullOrEmpty(simple.SecondaryColor) || Luminosity(simple.SecondaryColor) > 179 )
                {
                    best = "#333333";
                }
                theme.AppHeaderFontColor = best;
                theme.AppHeaderLinkColor = best;
                theme.AppHeaderVisitedColor = best;
                // For the fallback #333333 each channel becomes 51 + (255 - 51) * 0.08 = 67.32,
                // which truncates to 67, so the hover colour is #434343.
                theme.AppHeaderLinkHoverColor = OffsetColor(best, .08);
            }

            // These are stored last because the resize test above compared the theme's old mode
            // and padding against the new ones.
            theme.TopFrameCompact = simple.TopFrameCompact;
            theme.TopFrameGraphicPadding = simple.TopFrameGraphicPadding;

            // A failed save throws from ChangeTheme rather than returning false here.
            return ChangeTheme(theme) != null;
        }

        /// <summary>
        /// Returns HSL lightness on a 0 to 255 scale: Color.GetBrightness gives (max + min) / 2 of
        /// the channels as a value from 0 to 1. For example, #808080 gives 128/255, which times 255
        /// is 128. Only #rgb and #rrggbb pass the pattern, so names such as "red" or "transparent"
        /// throw.
        /// </summary>
        public float Luminosity(string color)
        {
            var hexColor = new Regex(@"^#(([0-9a-fA-F]{2}){3}|([0-9a-fA-F]){3})$", RegexOptions.IgnoreCase);
            // A null colour throws ArgumentNullException from Matches before this check;
            // ColorTranslator.FromHtml expands three digits, so #fff reads as #ffffff.
            if (hexColor.Matches(color).Count > 0)
            {
                Color c = ColorTranslator.FromHtml(color);
                return (c.GetBrightness()) * 255;
            }
            throw new Exception("Color is not in Hexadecimal format!");
        }

        /// <summary>
        /// A positive factor moves each channel toward 255 by that fraction of the remaining gap,
        /// and a negative one scales it toward 0; alpha is kept. Example: #808080 with 0.08 gives
        /// 128 + 127 * 0.08 = 138.16, truncated to 138, so #8A8A8A; with -0.08 each channel becomes
        /// 128 * 0.92 = 117.76, so #757575. Factors outside -1 to 1 push channels out of 0 to 255,
        /// and Color.FromArgb then throws ArgumentException.
        /// </summary>
        public string OffsetColor(string color, double correctionFactor)
        {
            var hexColor = new Regex(@"^#(([0-9a-fA-F]{2}){3}|([0-9a-fA-F]){3})$", RegexOptions.IgnoreCase);
            if (hexColor.Matches(color).Count > 0)
            {
                Color c = ColorTranslator.FromHtml(color);
                double red = c.R;
                double green = c.G;
                double blue = c.B;

                if (correctionFactor < 0)
                {
                    correctionFactor = 1 + correctionFactor;
                    red *= correctionFactor;
                    green *= correctionFactor;
                    blue *= correctionFactor;
                }
                else
                {
                    red = (255 - red) * correctionFactor + red;
                    green = (255 - green) * correctionFactor + green;
                    blue = (255 - blue) * correctionFactor + blue;
                }

                // The casts truncate toward zero, and ToHtml writes an unnamed colour as #RRGGBB
                // in upper-case hex.
                return ColorTranslator.ToHtml(Color.FromArgb(c.A, (int)red, (int)green, (int)blue));
            }
            throw new Exception("Color is not in Hexadecimal format!");
        }

        /// <summary>
        /// Saves each non-empty uploaded image under the Drive setting and records its cleaned name
        /// in the given SimpleTheme, which is returned. The form field name picks the target: site
        /// background and top frame graphic go to Graphics\Home, the top frame background image to
        /// Graphics\Custom. Other fields are checked as images but not saved. File.Create
        /// overwrites an existing file of the same cleaned name.
        /// </summary>
        public SimpleTheme FileUploads(HttpFileCollectionBase files, SimpleTheme theme)
        {
            // The Drive setting is read through a command here, while ProcessTopFrameGraphic reads
            // the same setting through AppSettingService.
            FindAppSetting cmd = new FindAppSetting(Repository, "Drive");
            if (!cmd.execute())
                throw new Exception("Could not determine the Drive location to upload files");

            // The folder must already exist, because File.Create does not create directories and
            // throws DirectoryNotFoundException.
            string graphicsPath = cmd.Result().Value + "\\Graphics\\Home";
            try
            {
                // Enumerating the collection yields the form field names, not the files;
                // files[file] then fetches the posted file for that field.
                foreach (string file in files)
                {
                    var curFile = files[file];
                    // Inputs with no content, such as file fields left blank, are skipped.
                    if (curFile != null && curFile.ContentLength > 0)
                    {
                        // The input stream is disposed when this block ends, whether or not it was
                        // copied.
                        using (var uploadFile = curFile.InputStream)
                        {
                            // regex clean the name, this should be sufficient for now
                            string cleanName = Regex.Replace(curFile.FileName, "[^0-9a-zA-Z-_.]+", "");
                            // The extension is checked on the cleaned name, so "my photo (1).JPG"
                            // becomes "myphoto1.JPG" and passes, while "a.png.exe" fails. A
                            // rejected file stops the whole loop, but files already written stay
                            // on disk.
                            if (!Regex.IsMatch(cleanName, @"\.(jpe?g|png|gif|bmp)$", RegexOptions.IgnoreCase))
                                throw new Exception($"{cleanName} is not an image file!");
                            // Matching uses the lower-cased field name, so "SiteBGImage_file" and
                            // "sitebgimage_file" select the same case; the uploaded file's own
                            // name does not choose the folder.
                            switch (file.ToLower())
                            {
                                case "sitebgimage_file":
                                    {
                                        using (var outputFile = System.IO.File.Create(System.IO.Path.Combine(graphicsPath, cleanName)))
                                        {
                                            uploadFile.CopyTo(outputFile);
                                        }
                                        theme.SiteBGImage = cleanName;
                                    }
                                    break;
                                case "topframegraphic_file":
                                    {
                                        // ChangeSimpleTheme checks this flag and does not resize
                                        // this graphic a second time.
                                        theme.NewTopFrameGraphic = true;
                                        using (var outputFile = System.IO.File.Create(System.IO.Path.Combine(graphicsPath, cleanName)))
                                        {
                                            uploadFile.CopyTo(outputFile);
                                            
                                        }
                                        theme.TopFrameGraphic = cleanName;
                                        // Resizing reads TopFrameHeight, TopMenuHeight and
                                        // TopFrameGraphicPadding from the passed theme, so those
                                        // must already hold whole numbers when FileUploads is
                                        // called.
                                        ProcessTopFrameGraphic(theme);
                                    }
                                    break;
                                case "topframebgimage_file":
                                    {
                                        // Top frame background images go to Graphics\Custom rather
                                        // than Home and are not resized.
                                        string customPath = cmd.Result().Value + "\\Graphics\\Custom";
                                        using (var outputFile = System.IO.File.Create(System.IO.Path.Combine(customPath, cleanName)))
                                        {
                                            uploadFile.CopyTo(outputFile);
                                            
                                        }
                                        theme.TopFrameBGImage = cleanName;
                                        // Effect "3" matches what ChangeSimpleTheme sets when a
                                        // top frame background image is present.
                                        theme.TopFrameEffect = "3";
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The new Exception keeps only the message, not the original exception type, stack
                // trace or inner exception.
                throw new Exception(exc.Message);
            }

            return theme;
        }

        /// <summary>
        /// Makes two height-limited copies of the top frame graphic beside it in Graphics\Home,
        /// prefixed Top_ and Compact_, each sized to its frame height minus the padding on both
        /// sides. Example: TopFrameHeight "100", TopMenuHeight "60" and padding 5 give target
        /// heights 90 and 50. Convert.ToInt32 throws FormatException on text such as "100.5".
        /// </summary>
        private void ProcessTopFrameGraphic(SimpleTheme theme)
        {
            int size;
            string appRoot = AppSettingService.FindAppSetting("Drive").Value + "\\Graphics\\Home";
            string baseGraphic = theme.TopFrameGraphic;
            string fullGraphic = System.IO.Path.Combine(appRoot, baseGraphic);

            size = Convert.ToInt32(theme.TopFrameHeight);
            // The padding is subtracted once per side, so a padding over half the height gives a
            // negative target height.
            size += Convert.ToInt32(theme.TopFrameGraphicPadding) * -2;
            string resizeName = "Top_" + baseGraphic;
            // Replacing the name keeps the folder and changes only the file name, so
            // ...\Graphics\Home\logo.png becomes ...\Graphics\Home\Top_logo.png.
            string resizePath = fullGraphic.Replace(baseGraphic, resizeName);
            Size outerSize = new Size(0, size);
            // A width of 0 and the computed height are passed as the target size to
            // ImageService.ResizeToTarget.
            ImageService.ResizeToTarget(fullGraphic, resizePath, outerSize);

            size = Convert.ToInt32(theme.TopMenuHeight);
            size += Convert.ToInt32(theme.TopFrameGraphicPadding) * -2;
            resizeName = "Compact_" + baseGraphic;
            resizePath = fullGraphic.Replace(baseGraphic, resizeName);
            Size innerSize = new Size(0, size);
            // The compact copy uses the top menu height in place of the top frame height, with the
            // same padding.
            ImageService.ResizeToTarget(fullGraphic, resizePath, innerSize);
        }
        }
    }
