/*
 * Writes a full set of theme settings over one row of the Themes table, chosen by ThemeID, and
 * reads the updated row back as a Theme. The constructor copies its arguments into protected
 * fields and does nothing else with them. getParamters later turns those fields into SqlParameter
 * objects, sending DBNull for any null string or nullable number. getQuery supplies an UPDATE
 * whose SET list has a parameter for each of those fields, and an OUTPUT clause returns the
 * changed row. Result takes the first item from the inherited results() enumeration and fills a
 * Theme through From(this); running the statement is left to members inherited from
 * BaseCoreCommand.
 */
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.Themes
{
    /// <summary>
    /// A whole-row write command: its only state is the argument values handed to the constructor,
    /// and its overrides describe the SQL text and its parameters. The UPDATE replaces each column
    /// in its SET list, so a caller that wants to change one setting must still supply all the
    /// others, normally taken from the stored row. Passing null for a string or nullable field
    /// clears that column to NULL rather than leaving it as it was.
    /// </summary>
    public class ChangeTheme : BaseCoreCommand
    {
        /// <summary>
        /// Key of the row to update. It is the only field used in the WHERE clause and it is not in
        /// the SET list, so this command can never change a theme's ID. As a plain int it has no
        /// null case; an ID that matches no row makes the UPDATE change nothing, and the OUTPUT
        /// clause then returns an empty result set rather than an error.
        /// </summary>
        protected int ThemeID;
        /// <summary>
        /// Body and the string fields after it each pair with a column of the same name and a
        /// parameter of the same name with an @ prefix. A null value becomes SQL NULL when the
        /// parameters are built. Any other string, including an empty one, is stored as given. None
        /// of them is checked here for length or format, so any limit comes from the column
        /// definition and is enforced only when the UPDATE runs.
        /// </summary>
        protected string Body;
        protected string Font;
        protected string Link;
        protected string SubMenu;
        protected string MenuBody;
        protected string Menu;
        protected string TableWidth;
        protected string MenuBG_Graphic;
        protected string BodyBG_Graphic;
        protected string AppName;
        /// <summary>
        /// A plain int, so it is always sent as a value and always overwrites the row's UserID
        /// column. It takes no part in choosing the row. To keep the stored owner while changing
        /// other settings, the caller has to pass back the value that is already stored.
        /// </summary>
        protected int UserID;
        protected string FontSize;
        protected string VisitedLink;
        protected string LinkUnderlines;
        protected string MenuOutlineColor;
        protected string HeaderPixels;
        protected string TopFrameColor;
        protected string TopFrameBG_Graphic;
        protected string HeaderBG_Graphic;
        protected string TopFrameGraphic;
        protected string HeaderBG_Position;
        protected string HeaderBG_Shade;
        protected string HeaderBorderColor;
        protected string HeaderFontColor;
        protected string HeaderEffect;
        /// <summary>
        /// A setting's name appears in four places: this declaration, the constructor, the
        /// parameter name string in getParamters and the SET list in getQuery. A new setting needs
        /// all four. A parameter with no SET line is sent but has no effect. A SET line whose
        /// parameter is missing makes SQL Server reject the statement with an undeclared-variable
        /// error.
        /// </summary>
        protected string SubHeaderBG_Graphic;
        protected string SubHeaderBG_Position;
        protected string SubHeaderBG_Shade;
        protected string SubHeaderBorderColor;
        protected string SubHeaderFontColor;
        protected string SubHeaderLinkColor;
        protected string SubHeaderVisitedColor;
        protected string SubHeaderLinkHoverColor;
        protected string SubHeaderLinkUnderline;
        protected string SubHeaderEffect;
        /// <summary>
        /// The DeptBox strings are independent of the DeptMenuID and DeptMenuOverride fields
        /// further down. Each is written on its own, and nothing here requires one to be set when
        /// another is.
        /// </summary>
        protected string DeptBoxBG_Color;
        protected string DeptBoxBG_Graphic;
        protected string DeptBoxBG_Position;
        protected string DeptBoxBG_Shade;
        protected string DeptBoxBorder;
        protected string DeptBoxFontColor;
        protected string DeptBoxEffect;
        protected string AppHeaderFontColor;
        protected string AppHeaderLinkColor;
        protected string AppHeaderVisitedColor;
        protected string AppHeaderLinkHoverColor;
        protected string AppHeaderLinkUnderline;
        protected string AppHeaderBG_Position;
        protected string AppHeaderBG_Shade;
        protected string AppHeaderBG_Image;
        protected string AppHeaderBorder;
        protected string AppHeaderBorderColor;
        protected string AppHeaderEffect;
        /// <summary>
        /// The Content strings follow the same null-to-NULL rule as the rest. Several of them share
        /// one parameter prefix, so a misspelling in one parameter name breaks only that column's
        /// binding.
        /// </summary>
        protected string ContentBG;
        protected string ContentFontColor;
        protected string ContentLinkHoverColor;
        protected string ContentTextHighlight;
        protected string ContentTextInfo;
        protected string ContentTextError;
        protected string ContentTextRequired;
        protected string ContentTextIndexed;
        protected string BodyFontColor;
        protected string BodyLinkColor;
        protected string BodyVisitedColor;
        protected string BodyLinkHoverColor;
        protected string BodyLinkUnderline;
        protected string BodyEffect;
        protected string BodyBGGraphicPosition;
        protected string BodyBGGraphicAttachment;
        /// <summary>
        /// TopFrame values are spread over this group and over TopFrameColor, TopFrameBG_Graphic
        /// and TopFrameGraphic near the top of the list. All of them are written in the same
        /// statement, so none is left behind when the others change.
        /// </summary>
        protected string TopFrameBG_Position;
        protected string TopFrameBG_Shade;
        protected string TopFrameFontColor;
        protected string TopFrameLinkColor;
        protected string TopFrameVisitedColor;
        protected string TopFrameLinkHoverColor;
        protected string TopFrameLinkUnderline;
        protected string TopFrameEffect;
        /// <summary>
        /// Flag-like settings such as TopFrameApplyLogo and TopFrameShow are strings, not bools.
        /// This code accepts any text for them and sends null as NULL, unlike PinLeftMenu and
        /// TopFrameCompact, which are bools with no null state.
        /// </summary>
        protected string TopFrameApplyLogo;
        protected string TopFrameLogoHeight;
        protected string TopFrameLogoWidth;
        protected string TopFrameShow;
        protected string TopFrameFont;
        protected string TopFrameFontSize;
        protected string TopFrameBGGraphicPosition;
        protected string TopFrameBGGraphicAttachment;
        protected string MenuEffect;
        protected string MenuFrameApplyLogo;
        protected string MenuFrameGraphic;
        protected string MenuFrameLogoHeight;
        protected string MenuFrameLogoWidth;
        protected string MenuFrameLogoAlign;
        protected string MenuFrameLogoPaddingTop;
        protected string MenuFrameLogoPaddingBottom;
        protected string MenuFrameLogoPaddingLeft;
        protected string MenuFrameLogoPaddingRight;
        protected string MenuFrameFont;
        protected string MenuFrameFontSize;
        protected string MenuFrameBGGraphicPosition;
        protected string MenuFrameBGGraphicAttachment;
        /// <summary>
        /// The four outer padding sides are separate strings, each with its own null test. One side
        /// can be cleared to NULL while the others keep their values in the same update.
        /// </summary>
        protected string MenuOuterPaddingTop;
        protected string MenuOuterPaddingBottom;
        protected string MenuOuterPaddingLeft;
        protected string MenuOuterPaddingRight;
        protected string MenuHeaderEffect;
        protected string MenuHeaderBGColor;
        protected string MenuHeaderBG_Position;
        protected string MenuHeaderBG_Shade;
        protected string MenuHeaderFontColor;
        protected string MenuHeaderFontBold;
        protected string MenuHeaderAlign;
        protected string MenuHeaderHeight;
        protected string MenuHeaderIndent;
        protected string MenuBoxOutlineType;
        protected string MenuBoxContentColor;
        protected string MenuSectionSpacing;
        protected string MenuItemAlign;
        protected string MenuItemPadding;
        protected string MenuItemIndent;
        protected string MenuItemFontColor;
        protected string MenuItemFontBold;
        protected string MenuItemUnderline;
        protected string MenuItemHoverBGColor;
        protected string MenuItemHoverFontColor;
        protected string MenuItemTransparent;
        /// <summary>
        /// Stored like the styling strings, so a null ThemeName clears the name column rather than
        /// keeping the current name. There is no uniqueness check here; any such rule would come
        /// from the table itself.
        /// </summary>
        protected string ThemeName;
        /// <summary>
        /// A nullable int. Null is sent as SQL NULL, and any value, including 0, is sent as a
        /// number. So 0 is not treated as "no menu" by this code; only null clears the column.
        /// </summary>
        protected int? DeptMenuID;
        /// <summary>
        /// Follows the same null rule as DeptMenuID. In getParamters the test MenuID != null on an
        /// int? checks HasValue, and the value handed to SqlParameter boxes to a plain int, so the
        /// parameter is typed Int rather than as a nullable wrapper.
        /// </summary>
        protected int? MenuID;
        protected int? BackgroundLayout;
        protected string MenuSectionPosition;
        protected string MenuFrameShow;
        /// <summary>
        /// A string, even though it sits beside the nullable DeptMenuID. The two are written
        /// independently, and nothing here ties a value in one to a value in the other.
        /// </summary>
        protected string DeptMenuOverride;
        protected string MenuHeaderBulletSpacing;
        protected string MenuItemBulletSpacing;
        /// <summary>
        /// The TopMenu, TopMenuHover, TopMenuItem and TopMenuBar subgroups each carry their own
        /// colour, shade and position strings. None is derived from another, so changing
        /// TopMenuBGColor leaves TopMenuItemBGColor and TopMenuBarBGColor as the caller passed
        /// them.
        /// </summary>
        protected string TopMenuIndent;
        protected string TopMenuPadding;
        protected string TopMenuAlign;
        protected string TopMenuBulletSpacing;
        protected string TopMenuFont;
        protected string TopMenuFontSize;
        protected string TopMenuEffect;
        protected string TopMenuBGColor;
        protected string TopMenuBG_Position;
        protected string TopMenuBG_Shade;
        protected string TopMenuFontColor;
        protected string TopMenuFontBold;
        protected string TopMenuFontAlign;
        protected string TopMenuHoverEffect;
        protected string TopMenuHoverBGColor;
        protected string TopMenuHoverBG_Position;
        protected string TopMenuHoverBG_Shade;
        protected string TopMenuHoverFontColor;
        protected string TopMenuItemBulletSpacing;
        protected string TopMenuItemAlign;
        protected string TopMenuItemPadding;
        protected string TopMenuItemBGColor;
        protected string TopMenuItemFontColor;
        protected string TopMenuItemFontBold;
        protected string TopMenuItemUnderline;
        protected string TopMenuItemHoverBGColor;
        protected string TopMenuItemHoverFontColor;
        protected string TopMenuBarEffect;
        protected string TopMenuBarBGColor;
        protected string TopMenuBarBG_Position;
        protected string TopMenuBarBG_Shade;
        protected string TopMenuBarFontColor;
        protected string TopMenuBarBorderColor;
        protected string TopMenuBarSectionWidth;
        protected string AppHeaderBottomPadding;
        protected string TextEditorUIColor;
        /// <summary>
        /// The site-level values from SiteAlign to SiteBackgroundPosition are strings, except
        /// SiteSideBorders, which is an int? and is tested for a value instead of for a null
        /// reference.
        /// </summary>
        protected string SiteAlign;
        protected string SiteBackgroundColor;
        protected string SiteBackgroundImage;
        protected string SiteBackgroundImageRepeat;
        protected string OptionsHeaderBackgroundColor;
        protected string OptionsHeaderColor;
        /// <summary>
        /// The only nullable int among the site settings. A value such as 1 is sent as an Int
        /// parameter, and null clears the column.
        /// </summary>
        protected int? SiteSideBorders;
        protected string SiteBackgroundPosition;
        /// <summary>
        /// A non-nullable byte, so it is always written and can never be cleared to NULL. The type
        /// limits it to 0–255. An int of 300 cast with (byte) in the default unchecked context
        /// wraps to 44, so a caller converting from a wider type gets the wrapped number written
        /// without an error.
        /// </summary>
        protected byte MenuFrameTopSpacing;
        /// <summary>
        /// Follows the same byte rule as MenuFrameTopSpacing. SqlParameter infers TinyInt from the
        /// boxed byte, and passing 0 writes 0, not NULL.
        /// </summary>
        protected byte ContentFrameTopSpacing;
        /// <summary>
        /// A nullable string whose parameter is built inline inside the returned array instead of
        /// in a local variable first. The null-to-DBNull rule is the same as for the other strings.
        /// </summary>
        protected string LogoVAlign;
        /// <summary>
        /// Passed through as a single string. Nothing here parses, splits or validates it, so any
        /// structure inside it is left to whoever reads the column.
        /// </summary>
        protected string CustomColors;
        protected string PrimaryColor;
        protected string SecondaryColor;
        /// <summary>
        /// A byte that is always sent, so every update writes a version value. Passing 0 stores 0.
        /// </summary>
        protected byte ThemeVersion;
        /// <summary>
        /// A plain bool, sent as a Bit parameter: true is stored as 1 and false as 0. Unlike the
        /// string flags, it has no null or unset state.
        /// </summary>
        protected bool PinLeftMenu;
        /// <summary>
        /// A nullable byte. Null becomes NULL, and a value such as 128 is boxed as a byte and sent
        /// as TinyInt. It is not checked against PrimaryColor, so either can be null while the
        /// other holds a value.
        /// </summary>
        protected byte? PrimaryColorLum;
        protected byte? SecondaryColorLum;
        /// <summary>
        /// A byte, whereas AppHeaderBottomPadding is a nullable string. The top padding is always
        /// written as a number, while the bottom padding can be cleared to NULL or given any text.
        /// </summary>
        protected byte AppHeaderTopPadding;
        /// <summary>
        /// A bool with no null state. Every update writes 1 or 0 here, so a caller cannot leave the
        /// stored value untouched.
        /// </summary>
        protected bool TopFrameCompact;
        /// <summary>
        /// A byte with the same 0–255 range and TinyInt inference as the other byte fields. It is
        /// always written.
        /// </summary>
        protected byte TopFrameGraphicPadding;
        /// <summary>
        /// Takes every setting by position and stores it unchanged, with no validation, defaulting
        /// or trimming, so later writes carry exactly the arguments given. Many neighbouring
        /// parameters are all string, so two swapped arguments still compile and land in each
        /// other's columns; named arguments at the call site make the pairing visible. Nulls stay
        /// null here and only become DBNull when getParamters runs.
        /// </summary>
        public ChangeTheme (
            ICoreRepository Repository,
            int ThemeID,
            string Body,
            string Font,
            string Link,
            string SubMenu,
            string MenuBody,
            string Menu,
            string TableWidth,
            string MenuBG_Graphic,
            string BodyBG_Graphic,
            string AppName,
            int UserID,
            string FontSize,
            string VisitedLink,
            string LinkUnderlines,
            string MenuOutlineColor,
            string HeaderPixels,
            string TopFrameColor,
            string TopFrameBG_Graphic,
            string HeaderBG_Graphic,
            string TopFrameGraphic,
            string HeaderBG_Position,
            string HeaderBG_Shade,
            string HeaderBorderColor,
            string HeaderFontColor,
            string HeaderEffect,
            string SubHeaderBG_Graphic,
            string SubHeaderBG_Position,
            string SubHeaderBG_Shade,
            string SubHeaderBorderColor,
            string SubHeaderFontColor,
            string SubHeaderLinkColor,
            string SubHeaderVisitedColor,
            string SubHeaderLinkHoverColor,
            string SubHeaderLinkUnderline,
            string SubHeaderEffect,
            string DeptBoxBG_Color,
            string DeptBoxBG_Graphic,
            string DeptBoxBG_Position,
            string DeptBoxBG_Shade,
            string DeptBoxBorder,
            string DeptBoxFontColor,
            string DeptBoxEffect,
            string AppHeaderFontColor,
            string AppHeaderLinkColor,
            string AppHeaderVisitedColor,
            string AppHeaderLinkHoverColor,
            string AppHeaderLinkUnderline,
            string AppHeaderBG_Position,
            string AppHeaderBG_Shade,
            string AppHeaderBG_Image,
            string AppHeaderBorder,
            string AppHeaderBorderColor,
            string AppHeaderEffect,
            string ContentBG,
            string ContentFontColor,
            string ContentLinkHoverColor,
            string ContentTextHighlight,
            string ContentTextInfo,
            string ContentTextError,
            string ContentTextRequired,
            string ContentTextIndexed,
            string BodyFontColor,
            string BodyLinkColor,
            string BodyVisitedColor,
            string BodyLinkHoverColor,
            string BodyLinkUnderline,
            string BodyEffect,
            string BodyBGGraphicPosition,
            string BodyBGGraphicAttachment,
            string TopFrameBG_Position,
            string TopFrameBG_Shade,
            string TopFrameFontColor,
            string TopFrameLinkColor,
            string TopFrameVisitedColor,
            string TopFrameLinkHoverColor,
            string TopFrameLinkUnderline,
            string TopFrameEffect,
            string TopFrameApplyLogo,
            string TopFrameLogoHeight,
            string TopFrameLogoWidth,
            string TopFrameShow,
            string TopFrameFont,
            string TopFrameFontSize,
            string TopFrameBGGraphicPosition,
            string TopFrameBGGraphicAttachment,
            string MenuEffect,
            string MenuFrameApplyLogo,
            string MenuFrameGraphic,
            string MenuFrameLogoHeight,
            string MenuFrameLogoWidth,
            string MenuFrameLogoAlign,
            string MenuFrameLogoPaddingTop,
            string MenuFrameLogoPaddingBottom,
            string MenuFrameLogoPaddingLeft,
            string MenuFrameLogoPaddingRight,
            string MenuFrameFont,
            string MenuFrameFontSize,
            string MenuFrameBGGraphicPosition,
            string MenuFrameBGGraphicAttachment,
            string MenuOuterPaddingTop,
            string MenuOuterPaddingBottom,
            string MenuOuterPaddingLeft,
            string MenuOuterPaddingRight,
            string MenuHeaderEffect,
            string MenuHeaderBGColor,
            string MenuHeaderBG_Position,
            string MenuHeaderBG_Shade,
            string MenuHeaderFontColor,
            string MenuHeaderFontBold,
            string MenuHeaderAlign,
            string MenuHeaderHeight,
            string MenuHeaderIndent,
            string MenuBoxOutlineType,
            string MenuBoxContentColor,
            string MenuSectionSpacing,
            string MenuItemAlign,
            string MenuItemPadding,
            string MenuItemIndent,
            string MenuItemFontColor,
            string MenuItemFontBold,
            string MenuItemUnderline,
            string MenuItemHoverBGColor,
            string MenuItemHoverFontColor,
            string MenuItemTransparent,
            string ThemeName,
            int? DeptMenuID,
            int? MenuID,
            int? BackgroundLayout,
            string MenuSectionPosition,
            string MenuFrameShow,
            string DeptMenuOverride,
            string MenuHeaderBulletSpacing,
            string MenuItemBulletSpacing,
            string TopMenuIndent,
            string TopMenuPadding,
            string TopMenuAlign,
            string TopMenuBulletSpacing,
            string TopMenuFont,
            string TopMenuFontSize,
            string TopMenuEffect,
            string TopMenuBGColor,
            string TopMenuBG_Position,
            string TopMenuBG_Shade,
            string TopMenuFontColor,
            string TopMenuFontBold,
            string TopMenuFontAlign,
            string TopMenuHoverEffect,
            string TopMenuHoverBGColor,
            string TopMenuHoverBG_Position,
            string TopMenuHoverBG_Shade,
            string TopMenuHoverFontColor,
            string TopMenuItemBulletSpacing,
            string TopMenuItemAlign,
            string TopMenuItemPadding,
            string TopMenuItemBGColor,
            string TopMenuItemFontColor,
            string TopMenuItemFontBold,
            string TopMenuItemUnderline,
            string TopMenuItemHoverBGColor,
            string TopMenuItemHoverFontColor,
            string TopMenuBarEffect,
            string TopMenuBarBGColor,
            string TopMenuBarBG_Position,
            string TopMenuBarBG_Shade,
            string TopMenuBarFontColor,
            string TopMenuBarBorderColor,
            string TopMenuBarSectionWidth,
            string AppHeaderBottomPadding,
            string TextEditorUIColor,
            string SiteAlign,
            string SiteBackgroundColor,
            string SiteBackgroundImage,
            string SiteBackgroundImageRepeat,
            string OptionsHeaderBackgroundColor,
            string OptionsHeaderColor,
            int? SiteSideBorders,
            string SiteBackgroundPosition,
            byte MenuFrameTopSpacing,
            byte ContentFrameTopSpacing,
            string LogoVAlign,
            string CustomColors,
            string PrimaryColor,
            string SecondaryColor,
            byte ThemeVersion,
            bool PinLeftMenu,
            byte? PrimaryColorLum,
            byte? SecondaryColorLum,
            byte AppHeaderTopPadding,
            bool TopFrameCompact,
            byte TopFrameGraphicPadding
            )
        {
            // Repository is not declared in this class, so this fills a member inherited from
            // BaseCoreCommand. No other line in this file reads it.
            this.Repository = Repository;
            // Parameter names match field names, so each assignment needs this. to reach the
            // field. Without it the parameter would be assigned to itself and the field would keep
            // its default of 0, null or false. ThemeID itself is not range-checked: 0 or a
            // negative ID goes to the WHERE clause unchanged.
            this.ThemeID = ThemeID;
            // The field holds the same string reference as the argument; strings are immutable, so
            // later changes to the caller's variable do not affect what is sent.
            this.Body = Body;
            this.Font = Font;
            this.Link = Link;
            this.SubMenu = SubMenu;
            this.MenuBody = MenuBody;
            this.Menu = Menu;
            this.TableWidth = TableWidth;
            this.MenuBG_Graphic = MenuBG_Graphic;
            this.BodyBG_Graphic = BodyBG_Graphic;
            this.AppName = AppName;
            // Stored without a check. It becomes the new value of the row's UserID column and is
            // not used to decide which row is updated.
            this.UserID = UserID;
            this.FontSize = FontSize;
            this.VisitedLink = VisitedLink;
            this.LinkUnderlines = LinkUnderlines;
            this.MenuOutlineColor = MenuOutlineColor;
            this.HeaderPixels = HeaderPixels;
            this.TopFrameColor = TopFrameColor;
            this.TopFrameBG_Graphic = TopFrameBG_Graphic;
            this.HeaderBG_Graphic = HeaderBG_Graphic;
            this.TopFrameGraphic = TopFrameGraphic;
            this.HeaderBG_Position = HeaderBG_Position;
            this.HeaderBG_Shade = HeaderBG_Shade;
            this.HeaderBorderColor = HeaderBorderColor;
            this.HeaderFontColor = HeaderFontColor;
            this.HeaderEffect = HeaderEffect;
            this.SubHeaderBG_Graphic = SubHeaderBG_Graphic;
            this.SubHeaderBG_Position = SubHeaderBG_Position;
            this.SubHeaderBG_Shade = SubHeaderBG_Shade;
            this.SubHeaderBorderColor = SubHeaderBorderColor;
            this.SubHeaderFontColor = SubHeaderFontColor;
            this.SubHeaderLinkColor = SubHeaderLinkColor;
            this.SubHeaderVisitedColor = SubHeaderVisitedColor;
            this.SubHeaderLinkHoverColor = SubHeaderLinkHoverColor;
            this.SubHeaderLinkUnderline = SubHeaderLinkUnderline;
            this.SubHeaderEffect = SubHeaderEffect;
            this.DeptBoxBG_Color = DeptBoxBG_Color;
            this.DeptBoxBG_Graphic = DeptBoxBG_Graphic;
            this.DeptBoxBG_Position = DeptBoxBG_Position;
            this.DeptBoxBG_Shade = DeptBoxBG_Shade;
            this.DeptBoxBorder = DeptBoxBorder;
            this.DeptBoxFontColor = DeptBoxFontColor;
            this.DeptBoxEffect = DeptBoxEffect;
            this.AppHeaderFontColor = AppHeaderFontColor;
            this.AppHeaderLinkColor = AppHeaderLinkColor;
            this.AppHeaderVisitedColor = AppHeaderVisitedColor;
            this.AppHeaderLinkHoverColor = AppHeaderLinkHoverColor;
            this.AppHeaderLinkUnderline = AppHeaderLinkUnderline;
            this.AppHeaderBG_Position = AppHeaderBG_Position;
            this.AppHeaderBG_Shade = AppHeaderBG_Shade;
            this.AppHeaderBG_Image = AppHeaderBG_Image;
            this.AppHeaderBorder = AppHeaderBorder;
            this.AppHeaderBorderColor = AppHeaderBorderColor;
            this.AppHeaderEffect = AppHeaderEffect;
            this.ContentBG = ContentBG;
            this.ContentFontColor = ContentFontColor;
            this.ContentLinkHoverColor = ContentLinkHoverColor;
            this.ContentTextHighlight = ContentTextHighlight;
            this.ContentTextInfo = ContentTextInfo;
            this.ContentTextError = ContentTextError;
            this.ContentTextRequired = ContentTextRequired;
            this.ContentTextIndexed = ContentTextIndexed;
            this.BodyFontColor = BodyFontColor;
            this.BodyLinkColor = BodyLinkColor;
            this.BodyVisitedColor = BodyVisitedColor;
            this.BodyLinkHoverColor = BodyLinkHoverColor;
            this.BodyLinkUnderline = BodyLinkUnderline;
            this.BodyEffect = BodyEffect;
            this.BodyBGGraphicPosition = BodyBGGraphicPosition;
            this.BodyBGGraphicAttachment = BodyBGGraphicAttachment;
            this.TopFrameBG_Position = TopFrameBG_Position;
            this.TopFrameBG_Shade = TopFrameBG_Shade;
            this.TopFrameFontColor = TopFrameFontColor;
            this.TopFrameLinkColor = TopFrameLinkColor;
            this.TopFrameVisitedColor = TopFrameVisitedColor;
            this.TopFrameLinkHoverColor = TopFrameLinkHoverColor;
            this.TopFrameLinkUnderline = TopFrameLinkUnderline;
            this.TopFrameEffect = TopFrameEffect;
            this.TopFrameApplyLogo = TopFrameApplyLogo;
            this.TopFrameLogoHeight = TopFrameLogoHeight;
            this.TopFrameLogoWidth = TopFrameLogoWidth;
            this.TopFrameShow = TopFrameShow;
            this.TopFrameFont = TopFrameFont;
            this.TopFrameFontSize = TopFrameFontSize;
            this.TopFrameBGGraphicPosition = TopFrameBGGraphicPosition;
            this.TopFrameBGGraphicAttachment = TopFrameBGGraphicAttachment;
            this.MenuEffect = MenuEffect;
            this.MenuFrameApplyLogo = MenuFrameApplyLogo;
            this.MenuFrameGraphic = MenuFrameGraphic;
            this.MenuFrameLogoHeight = MenuFrameLogoHeight;
            this.MenuFrameLogoWidth = MenuFrameLogoWidth;
            this.MenuFrameLogoAlign = MenuFrameLogoAlign;
            this.MenuFrameLogoPaddingTop = MenuFrameLogoPaddingTop;
            this.MenuFrameLogoPaddingBottom = MenuFrameLogoPaddingBottom;
            this.MenuFrameLogoPaddingLeft = MenuFrameLogoPaddingLeft;
            this.MenuFrameLogoPaddingRight = MenuFrameLogoPaddingRight;
            this.MenuFrameFont = MenuFrameFont;
            this.MenuFrameFontSize = MenuFrameFontSize;
            this.MenuFrameBGGraphicPosition = MenuFrameBGGraphicPosition;
            this.MenuFrameBGGraphicAttachment = MenuFrameBGGraphicAttachment;
            this.MenuOuterPaddingTop = MenuOuterPaddingTop;
            this.MenuOuterPaddingBottom = MenuOuterPaddingBottom;
            this.MenuOuterPaddingLeft = MenuOuterPaddingLeft;
            this.MenuOuterPaddingRight = MenuOuterPaddingRight;
            this.MenuHeaderEffect = MenuHeaderEffect;
            this.MenuHeaderBGColor = MenuHeaderBGColor;
            this.MenuHeaderBG_Position = MenuHeaderBG_Position;
            this.MenuHeaderBG_Shade = MenuHeaderBG_Shade;
            this.MenuHeaderFontColor = MenuHeaderFontColor;
            this.MenuHeaderFontBold = MenuHeaderFontBold;
            this.MenuHeaderAlign = MenuHeaderAlign;
            this.MenuHeaderHeight = MenuHeaderHeight;
            this.MenuHeaderIndent = MenuHeaderIndent;
            this.MenuBoxOutlineType = MenuBoxOutlineType;
            this.MenuBoxContentColor = MenuBoxContentColor;
            this.MenuSectionSpacing = MenuSectionSpacing;
            this.MenuItemAlign = MenuItemAlign;
            this.MenuItemPadding = MenuItemPadding;
            this.MenuItemIndent = MenuItemIndent;
            this.MenuItemFontColor = MenuItemFontColor;
            this.MenuItemFontBold = MenuItemFontBold;
            this.MenuItemUnderline = MenuItemUnderline;
            this.MenuItemHoverBGColor = MenuItemHoverBGColor;
            this.MenuItemHoverFontColor = MenuItemHoverFontColor;
            this.MenuItemTransparent = MenuItemTransparent;
            this.ThemeName = ThemeName;
            // An int? is a value type, so this copies the nullable whole, including whether it has
            // a value. Null stays null until getParamters turns it into DBNull.
            this.DeptMenuID = DeptMenuID;
            this.MenuID = MenuID;
            this.BackgroundLayout = BackgroundLayout;
            this.MenuSectionPosition = MenuSectionPosition;
            this.MenuFrameShow = MenuFrameShow;
            this.DeptMenuOverride = DeptMenuOverride;
            this.MenuHeaderBulletSpacing = MenuHeaderBulletSpacing;
            this.MenuItemBulletSpacing = MenuItemBulletSpacing;
            this.TopMenuIndent = TopMenuIndent;
            this.TopMenuPadding = TopMenuPadding;
            this.TopMenuAlign = TopMenuAlign;
            this.TopMenuBulletSpacing = TopMenuBulletSpacing;
            this.TopMenuFont = TopMenuFont;
            this.TopMenuFontSize = TopMenuFontSize;
            this.TopMenuEffect = TopMenuEffect;
            this.TopMenuBGColor = TopMenuBGColor;
            this.TopMenuBG_Position = TopMenuBG_Position;
            this.TopMenuBG_Shade = TopMenuBG_Shade;
            this.TopMenuFontColor = TopMenuFontColor;
            this.TopMenuFontBold = TopMenuFontBold;
            this.TopMenuFontAlign = TopMenuFontAlign;
            this.TopMenuHoverEffect = TopMenuHoverEffect;
            this.TopMenuHoverBGColor = TopMenuHoverBGColor;
            this.TopMenuHoverBG_Position = TopMenuHoverBG_Position;
            this.TopMenuHoverBG_Shade = TopMenuHoverBG_Shade;
            this.TopMenuHoverFontColor = TopMenuHoverFontColor;
            this.TopMenuItemBulletSpacing = TopMenuItemBulletSpacing;
            this.TopMenuItemAlign = TopMenuItemAlign;
            this.TopMenuItemPadding = TopMenuItemPadding;
            this.TopMenuItemBGColor = TopMenuItemBGColor;
            this.TopMenuItemFontColor = TopMenuItemFontColor;
            this.TopMenuItemFontBold = TopMenuItemFontBold;
            this.TopMenuItemUnderline = TopMenuItemUnderline;
            this.TopMenuItemHoverBGColor = TopMenuItemHoverBGColor;
            this.TopMenuItemHoverFontColor = TopMenuItemHoverFontColor;
            this.TopMenuBarEffect = TopMenuBarEffect;
            this.TopMenuBarBGColor = TopMenuBarBGColor;
            this.TopMenuBarBG_Position = TopMenuBarBG_Position;
            this.TopMenuBarBG_Shade = TopMenuBarBG_Shade;
            this.TopMenuBarFontColor = TopMenuBarFontColor;
            this.TopMenuBarBorderColor = TopMenuBarBorderColor;
            this.TopMenuBarSectionWidth = TopMenuBarSectionWidth;
            this.AppHeaderBottomPadding = AppHeaderBottomPadding;
            this.TextEditorUIColor = TextEditorUIColor;
            this.SiteAlign = SiteAlign;
            this.SiteBackgroundColor = SiteBackgroundColor;
            this.SiteBackgroundImage = SiteBackgroundImage;
            this.SiteBackgroundImageRepeat = SiteBackgroundImageRepeat;
            this.OptionsHeaderBackgroundColor = OptionsHeaderBackgroundColor;
            this.OptionsHeaderColor = OptionsHeaderColor;
            this.SiteSideBorders = SiteSideBorders;
            this.SiteBackgroundPosition = SiteBackgroundPosition;
            // The byte fields cannot hold null, so a caller with no value to give must still pass
            // a number, and that number is written.
            this.MenuFrameTopSpacing = MenuFrameTopSpacing;
            this.ContentFrameTopSpacing = ContentFrameTopSpacing;
            this.LogoVAlign = LogoVAlign;
            this.CustomColors = CustomColors;
            this.PrimaryColor = PrimaryColor;
            this.SecondaryColor = SecondaryColor;
            this.ThemeVersion = ThemeVersion;
            // The bool is stored as given; both false and true are real values that will be
            // written, not a sign that the setting was omitted.
            this.PinLeftMenu = PinLeftMenu;
            // The nullable byte keeps its no-value state, which getParamters later sends as NULL
            // instead of 0.
            this.PrimaryColorLum = PrimaryColorLum;
            this.SecondaryColorLum = SecondaryColorLum;
            this.AppHeaderTopPadding = AppHeaderTopPadding;
            this.TopFrameCompact = TopFrameCompact;
            // The body ends with these copies. No SQL text is produced and no parameter object is
            // created here; that happens only when getQuery and getParamters are called.
            this.TopFrameGraphicPadding = TopFrameGraphicPadding;
        }

        /// <summary>
        /// Builds the parameter list from the fields, reading them at call time, so whatever the
        /// fields hold when this runs is what gets sent, including changes a subclass makes to the
        /// protected fields. String and nullable fields go through a null test that swaps in
        /// DBNull.Value. Non-nullable value fields are wrapped directly in the returned array. Each
        /// call creates new SqlParameter objects, so it never hands back objects already held by an
        /// earlier command's parameter collection, which SqlClient would reject.
        /// </summary>
        public override SqlParameter[] getParamters()
        {
            // The pattern for the string fields: a non-null value becomes the parameter value, and
            // null becomes DBNull.Value. Without that swap the parameter would carry a null Value,
            // which SqlClient treats as no value supplied, and SQL Server would fail the statement
            // for a parameter the query expects. Traced: Body = "abc" sends that text; Body = null
            // sends NULL and clears the Body column.
            SqlParameter BodyParam = Body != null ? new SqlParameter("@Body", Body) : new SqlParameter("@Body", System.DBNull.Value);
            SqlParameter FontParam = Font != null ? new SqlParameter("@Font", Font) : new SqlParameter("@Font", System.DBNull.Value);
            SqlParameter LinkParam = Link != null ? new SqlParameter("@Link", Link) : new SqlParameter("@Link", System.DBNull.Value);
            SqlParameter SubMenuParam = SubMenu != null ? new SqlParameter("@SubMenu", SubMenu) : new SqlParameter("@SubMenu", System.DBNull.Value);
            SqlParameter MenuBodyParam = MenuBody != null ? new SqlParameter("@MenuBody", MenuBody) : new SqlParameter("@MenuBody", System.DBNull.Value);
            SqlParameter MenuParam = Menu != null ? new SqlParameter("@Menu", Menu) : new SqlParameter("@Menu", System.DBNull.Value);
            SqlParameter TableWidthParam = TableWidth != null ? new SqlParameter("@TableWidth", TableWidth) : new SqlParameter("@TableWidth", System.DBNull.Value);
            SqlParameter MenuBG_GraphicParam = MenuBG_Graphic != null ? new SqlParameter("@MenuBG_Graphic", MenuBG_Graphic) : new SqlParameter("@MenuBG_Graphic", System.DBNull.Value);
            SqlParameter BodyBG_GraphicParam = BodyBG_Graphic != null ? new SqlParameter("@BodyBG_Graphic", BodyBG_Graphic) : new SqlParameter("@BodyBG_Graphic", System.DBNull.Value);
            // For string values SqlClient infers NVarChar, with a size taken from the value's
            // length, so different values produce parameters of different sizes. The column's own
            // length still decides what the UPDATE accepts.
            SqlParameter AppNameParam = AppName != null ? new SqlParameter("@AppName", AppName) : new SqlParameter("@AppName", System.DBNull.Value);
            SqlParameter FontSizeParam = FontSize != null ? new SqlParameter("@FontSize", FontSize) : new SqlParameter("@FontSize", System.DBNull.Value);
            SqlParameter VisitedLinkParam = VisitedLink != null ? new SqlParameter("@VisitedLink", VisitedLink) : new SqlParameter("@VisitedLink", System.DBNull.Value);
            SqlParameter LinkUnderlinesParam = LinkUnderlines != null ? new SqlParameter("@LinkUnderlines", LinkUnderlines) : new SqlParameter("@LinkUnderlines", System.DBNull.Value);
            SqlParameter MenuOutlineColorParam = MenuOutlineColor != null ? new SqlParameter("@MenuOutlineColor", MenuOutlineColor) : new SqlParameter("@MenuOutlineColor", System.DBNull.Value);
            SqlParameter HeaderPixelsParam = HeaderPixels != null ? new SqlParameter("@HeaderPixels", HeaderPixels) : new SqlParameter("@HeaderPixels", System.DBNull.Value);
            SqlParameter TopFrameColorParam = TopFrameColor != null ? new SqlParameter("@TopFrameColor", TopFrameColor) : new SqlParameter("@TopFrameColor", System.DBNull.Value);
            SqlParameter TopFrameBG_GraphicParam = TopFrameBG_Graphic != null ? new SqlParameter("@TopFrameBG_Graphic", TopFrameBG_Graphic) : new SqlParameter("@TopFrameBG_Graphic", System.DBNull.Value);
            SqlParameter HeaderBG_GraphicParam = HeaderBG_Graphic != null ? new SqlParameter("@HeaderBG_Graphic", HeaderBG_Graphic) : new SqlParameter("@HeaderBG_Graphic", System.DBNull.Value);
            SqlParameter TopFrameGraphicParam = TopFrameGraphic != null ? new SqlParameter("@TopFrameGraphic", TopFrameGraphic) : new SqlParameter("@TopFrameGraphic", System.DBNull.Value);
            SqlParameter HeaderBG_PositionParam = HeaderBG_Position != null ? new SqlParameter("@HeaderBG_Position", HeaderBG_Position) : new SqlParameter("@HeaderBG_Position", System.DBNull.Value);
            SqlParameter HeaderBG_ShadeParam = HeaderBG_Shade != null ? new SqlParameter("@HeaderBG_Shade", HeaderBG_Shade) : new SqlParameter("@HeaderBG_Shade", System.DBNull.Value);
            SqlParameter HeaderBorderColorParam = HeaderBorderColor != null ? new SqlParameter("@HeaderBorderColor", HeaderBorderColor) : new SqlParameter("@HeaderBorderColor", System.DBNull.Value);
            SqlParameter HeaderFontColorParam = HeaderFontColor != null ? new SqlParameter("@HeaderFontColor", HeaderFontColor) : new SqlParameter("@HeaderFontColor", System.DBNull.Value);
            SqlParameter HeaderEffectParam = HeaderEffect != null ? new SqlParameter("@HeaderEffect", HeaderEffect) : new SqlParameter("@HeaderEffect", System.DBNull.Value);
            SqlParameter SubHeaderBG_GraphicParam = SubHeaderBG_Graphic != null ? new SqlParameter("@SubHeaderBG_Graphic", SubHeaderBG_Graphic) : new SqlParameter("@SubHeaderBG_Graphic", System.DBNull.Value);
            SqlParameter SubHeaderBG_PositionParam = SubHeaderBG_Position != null ? new SqlParameter("@SubHeaderBG_Position", SubHeaderBG_Position) : new SqlParameter("@SubHeaderBG_Position", System.DBNull.Value);
            SqlParameter SubHeaderBG_ShadeParam = SubHeaderBG_Shade != null ? new SqlParameter("@SubHeaderBG_Shade", SubHeaderBG_Shade) : new SqlParameter("@SubHeaderBG_Shade", System.DBNull.Value);
            SqlParameter SubHeaderBorderColorParam = SubHeaderBorderColor != null ? new SqlParameter("@SubHeaderBorderColor", SubHeaderBorderColor) : new SqlParameter("@SubHeaderBorderColor", System.DBNull.Value);
            SqlParameter SubHeaderFontColorParam = SubHeaderFontColor != null ? new SqlParameter("@SubHeaderFontColor", SubHeaderFontColor) : new SqlParameter("@SubHeaderFontColor", System.DBNull.Value);
            SqlParameter SubHeaderLinkColorParam = SubHeaderLinkColor != null ? new SqlParameter("@SubHeaderLinkColor", SubHeaderLinkColor) : new SqlParameter("@SubHeaderLinkColor", System.DBNull.Value);
            SqlParameter SubHeaderVisitedColorParam = SubHeaderVisitedColor != null ? new SqlParameter("@SubHeaderVisitedColor", SubHeaderVisitedColor) : new SqlParameter("@SubHeaderVisitedColor", System.DBNull.Value);
            SqlParameter SubHeaderLinkHoverColorParam = SubHeaderLinkHoverColor != null ? new SqlParameter("@SubHeaderLinkHoverColor", SubHeaderLinkHoverColor) : new SqlParameter("@SubHeaderLinkHoverColor", System.DBNull.Value);
            SqlParameter SubHeaderLinkUnderlineParam = SubHeaderLinkUnderline != null ? new SqlParameter("@SubHeaderLinkUnderline", SubHeaderLinkUnderline) : new SqlParameter("@SubHeaderLinkUnderline", System.DBNull.Value);
            SqlParameter SubHeaderEffectParam = SubHeaderEffect != null ? new SqlParameter("@SubHeaderEffect", SubHeaderEffect) : new SqlParameter("@SubHeaderEffect", System.DBNull.Value);
            SqlParameter DeptBoxBG_ColorParam = DeptBoxBG_Color != null ? new SqlParameter("@DeptBoxBG_Color", DeptBoxBG_Color) : new SqlParameter("@DeptBoxBG_Color", System.DBNull.Value);
            SqlParameter DeptBoxBG_GraphicParam = DeptBoxBG_Graphic != null ? new SqlParameter("@DeptBoxBG_Graphic", DeptBoxBG_Graphic) : new SqlParameter("@DeptBoxBG_Graphic", System.DBNull.Value);
            SqlParameter DeptBoxBG_PositionParam = DeptBoxBG_Position != null ? new SqlParameter("@DeptBoxBG_Position", DeptBoxBG_Position) : new SqlParameter("@DeptBoxBG_Position", System.DBNull.Value);
            SqlParameter DeptBoxBG_ShadeParam = DeptBoxBG_Shade != null ? new SqlParameter("@DeptBoxBG_Shade", DeptBoxBG_Shade) : new SqlParameter("@DeptBoxBG_Shade", System.DBNull.Value);
            SqlParameter DeptBoxBorderParam = DeptBoxBorder != null ? new SqlParameter("@DeptBoxBorder", DeptBoxBorder) : new SqlParameter("@DeptBoxBorder", System.DBNull.Value);
            SqlParameter DeptBoxFontColorParam = DeptBoxFontColor != null ? new SqlParameter("@DeptBoxFontColor", DeptBoxFontColor) : new SqlParameter("@DeptBoxFontColor", System.DBNull.Value);
            SqlParameter DeptBoxEffectParam = DeptBoxEffect != null ? new SqlParameter("@DeptBoxEffect", DeptBoxEffect) : new SqlParameter("@DeptBoxEffect", System.DBNull.Value);
            SqlParameter AppHeaderFontColorParam = AppHeaderFontColor != null ? new SqlParameter("@AppHeaderFontColor", AppHeaderFontColor) : new SqlParameter("@AppHeaderFontColor", System.DBNull.Value);
            SqlParameter AppHeaderLinkColorParam = AppHeaderLinkColor != null ? new SqlParameter("@AppHeaderLinkColor", AppHeaderLinkColor) : new SqlParameter("@AppHeaderLinkColor", System.DBNull.Value);
            SqlParameter AppHeaderVisitedColorParam = AppHeaderVisitedColor != null ? new SqlParameter("@AppHeaderVisitedColor", AppHeaderVisitedColor) : new SqlParameter("@AppHeaderVisitedColor", System.DBNull.Value);
            SqlParameter AppHeaderLinkHoverColorParam = AppHeaderLinkHoverColor != null ? new SqlParameter("@AppHeaderLinkHoverColor", AppHeaderLinkHoverColor) : new SqlParameter("@AppHeaderLinkHoverColor", System.DBNull.Value);
            SqlParameter AppHeaderLinkUnderlineParam = AppHeaderLinkUnderline != null ? new SqlParameter("@AppHeaderLinkUnderline", AppHeaderLinkUnderline) : new SqlParameter("@AppHeaderLinkUnderline", System.DBNull.Value);
            SqlParameter AppHeaderBG_PositionParam = AppHeaderBG_Position != null ? new SqlParameter("@AppHeaderBG_Position", AppHeaderBG_Position) : new SqlParameter("@AppHeaderBG_Position", System.DBNull.Value);
            SqlParameter AppHeaderBG_ShadeParam = AppHeaderBG_Shade != null ? new SqlParameter("@AppHeaderBG_Shade", AppHeaderBG_Shade) : new SqlParameter("@AppHeaderBG_Shade", System.DBNull.Value);
            SqlParameter AppHeaderBG_ImageParam = AppHeaderBG_Image != null ? new SqlParameter("@AppHeaderBG_Image", AppHeaderBG_Image) : new SqlParameter("@AppHeaderBG_Image", System.DBNull.Value);
            SqlParameter AppHeaderBorderParam = AppHeaderBorder != null ? new SqlParameter("@AppHeaderBorder", AppHeaderBorder) : new SqlParameter("@AppHeaderBorder", System.DBNull.Value);
            SqlParameter AppHeaderBorderColorParam = AppHeaderBorderColor != null ? new SqlParameter("@AppHeaderBorderColor", AppHeaderBorderColor) : new SqlParameter("@AppHeaderBorderColor", System.DBNull.Value);
            SqlParameter AppHeaderEffectParam = AppHeaderEffect != null ? new SqlParameter("@AppHeaderEffect", AppHeaderEffect) : new SqlParameter("@AppHeaderEffect", System.DBNull.Value);
            SqlParameter ContentBGParam = ContentBG != null ? new SqlParameter("@ContentBG", ContentBG) : new SqlParameter("@ContentBG", System.DBNull.Value);
            SqlParameter ContentFontColorParam = ContentFontColor != null ? new SqlParameter("@ContentFontColor", ContentFontColor) : new SqlParameter("@ContentFontColor", System.DBNull.Value);
            SqlParameter ContentLinkHoverColorParam = ContentLinkHoverColor != null ? new SqlParameter("@ContentLinkHoverColor", ContentLinkHoverColor) : new SqlParameter("@ContentLinkHoverColor", System.DBNull.Value);
            SqlParameter ContentTextHighlightParam = ContentTextHighlight != null ? new SqlParameter("@ContentTextHighlight", ContentTextHighlight) : new SqlParameter("@ContentTextHighlight", System.DBNull.Value);
            SqlParameter ContentTextInfoParam = ContentTextInfo != null ? new SqlParameter("@ContentTextInfo", ContentTextInfo) : new SqlParameter("@ContentTextInfo", System.DBNull.Value);
            SqlParameter ContentTextErrorParam = ContentTextError != null ? new SqlParameter("@ContentTextError", ContentTextError) : new SqlParameter("@ContentTextError", System.DBNull.Value);
            SqlParameter ContentTextRequiredParam = ContentTextRequired != null ? new SqlParameter("@ContentTextRequired", ContentTextRequired) : new SqlParameter("@ContentTextRequired", System.DBNull.Value);
            SqlParameter ContentTextIndexedParam = ContentTextIndexed != null ? new SqlParameter("@ContentTextIndexed", ContentTextIndexed) : new SqlParameter("@ContentTextIndexed", System.DBNull.Value);
            SqlParameter BodyFontColorParam = BodyFontColor != null ? new SqlParameter("@BodyFontColor", BodyFontColor) : new SqlParameter("@BodyFontColor", System.DBNull.Value);
            SqlParameter BodyLinkColorParam = BodyLinkColor != null ? new SqlParameter("@BodyLinkColor", BodyLinkColor) : new SqlParameter("@BodyLinkColor", System.DBNull.Value);
            SqlParameter BodyVisitedColorParam = BodyVisitedColor != null ? new SqlParameter("@BodyVisitedColor", BodyVisitedColor) : new SqlParameter("@BodyVisitedColor", System.DBNull.Value);
            SqlParameter BodyLinkHoverColorParam = BodyLinkHoverColor != null ? new SqlParameter("@BodyLinkHoverColor", BodyLinkHoverColor) : new SqlParameter("@BodyLinkHoverColor", System.DBNull.Value);
            SqlParameter BodyLinkUnderlineParam = BodyLinkUnderline != null ? new SqlParameter("@BodyLinkUnderline", BodyLinkUnderline) : new SqlParameter("@BodyLinkUnderline", System.DBNull.Value);
            SqlParameter BodyEffectParam = BodyEffect != null ? new SqlParameter("@BodyEffect", BodyEffect) : new SqlParameter("@BodyEffect", System.DBNull.Value);
            SqlParameter BodyBGGraphicPositionParam = BodyBGGraphicPosition != null ? new SqlParameter("@BodyBGGraphicPosition", BodyBGGraphicPosition) : new SqlParameter("@BodyBGGraphicPosition", System.DBNull.Value);
            SqlParameter BodyBGGraphicAttachmentParam = BodyBGGraphicAttachment != null ? new SqlParameter("@BodyBGGraphicAttachment", BodyBGGraphicAttachment) : new SqlParameter("@BodyBGGraphicAttachment", System.DBNull.Value);
            SqlParameter TopFrameBG_PositionParam = TopFrameBG_Position != null ? new SqlParameter("@TopFrameBG_Position", TopFrameBG_Position) : new SqlParameter("@TopFrameBG_Position", System.DBNull.Value);
            SqlParameter TopFrameBG_ShadeParam = TopFrameBG_Shade != null ? new SqlParameter("@TopFrameBG_Shade", TopFrameBG_Shade) : new SqlParameter("@TopFrameBG_Shade", System.DBNull.Value);
            SqlParameter TopFrameFontColorParam = TopFrameFontColor != null ? new SqlParameter("@TopFrameFontColor", TopFrameFontColor) : new SqlParameter("@TopFrameFontColor", System.DBNull.Value);
            SqlParameter TopFrameLinkColorParam = TopFrameLinkColor != null ? new SqlParameter("@TopFrameLinkColor", TopFrameLinkColor) : new SqlParameter("@TopFrameLinkColor", System.DBNull.Value);
            SqlParameter TopFrameVisitedColorParam = TopFrameVisitedColor != null ? new SqlParameter("@TopFrameVisitedColor", TopFrameVisitedColor) : new SqlParameter("@TopFrameVisitedColor", System.DBNull.Value);
            SqlParameter TopFrameLinkHoverColorParam = TopFrameLinkHoverColor != null ? new SqlParameter("@TopFrameLinkHoverColor", TopFrameLinkHoverColor) : new SqlParameter("@TopFrameLinkHoverColor", System.DBNull.Value);
            SqlParameter TopFrameLinkUnderlineParam = TopFrameLinkUnderline != null ? new SqlParameter("@TopFrameLinkUnderline", TopFrameLinkUnderline) : new SqlParameter("@TopFrameLinkUnderline", System.DBNull.Value);
            SqlParameter TopFrameEffectParam = TopFrameEffect != null ? new SqlParameter("@TopFrameEffect", TopFrameEffect) : new SqlParameter("@TopFrameEffect", System.DBNull.Value);
            SqlParameter TopFrameApplyLogoParam = TopFrameApplyLogo != null ? new SqlParameter("@TopFrameApplyLogo", TopFrameApplyLogo) : new SqlParameter("@TopFrameApplyLogo", System.DBNull.Value);
            SqlParameter TopFrameLogoHeightParam = TopFrameLogoHeight != null ? new SqlParameter("@TopFrameLogoHeight", TopFrameLogoHeight) : new SqlParameter("@TopFrameLogoHeight", System.DBNull.Value);
            SqlParameter TopFrameLogoWidthParam = TopFrameLogoWidth != null ? new SqlParameter("@TopFrameLogoWidth", TopFrameLogoWidth) : new SqlParameter("@TopFrameLogoWidth", System.DBNull.Value);
            SqlParameter TopFrameShowParam = TopFrameShow != null ? new SqlParameter("@TopFrameShow", TopFrameShow) : new SqlParameter("@TopFrameShow", System.DBNull.Value);
            SqlParameter TopFrameFontParam = TopFrameFont != null ? new SqlParameter("@TopFrameFont", TopFrameFont) : new SqlParameter("@TopFrameFont", System.DBNull.Value);
            SqlParameter TopFrameFontSizeParam = TopFrameFontSize != null ? new SqlParameter("@TopFrameFontSize", TopFrameFontSize) : new SqlParameter("@TopFrameFontSize", System.DBNull.Value);
            SqlParameter TopFrameBGGraphicPositionParam = TopFrameBGGraphicPosition != null ? new SqlParameter("@TopFrameBGGraphicPosition", TopFrameBGGraphicPosition) : new SqlParameter("@TopFrameBGGraphicPosition", System.DBNull.Value);
            SqlParameter TopFrameBGGraphicAttachmentParam = TopFrameBGGraphicAttachment != null ? new SqlParameter("@TopFrameBGGraphicAttachment", TopFrameBGGraphicAttachment) : new SqlParameter("@TopFrameBGGraphicAttachment", System.DBNull.Value);
            SqlParameter MenuEffectParam = MenuEffect != null ? new SqlParameter("@MenuEffect", MenuEffect) : new SqlParameter("@MenuEffect", System.DBNull.Value);
            SqlParameter MenuFrameApplyLogoParam = MenuFrameApplyLogo != null ? new SqlParameter("@MenuFrameApplyLogo", MenuFrameApplyLogo) : new SqlParameter("@MenuFrameApplyLogo", System.DBNull.Value);
            SqlParameter MenuFrameGraphicParam = MenuFrameGraphic != null ? new SqlParameter("@MenuFrameGraphic", MenuFrameGraphic) : new SqlParameter("@MenuFrameGraphic", System.DBNull.Value);
            SqlParameter MenuFrameLogoHeightParam = MenuFrameLogoHeight != null ? new SqlParameter("@MenuFrameLogoHeight", MenuFrameLogoHeight) : new SqlParameter("@MenuFrameLogoHeight", System.DBNull.Value);
            SqlParameter MenuFrameLogoWidthParam = MenuFrameLogoWidth != null ? new SqlParameter("@MenuFrameLogoWidth", MenuFrameLogoWidth) : new SqlParameter("@MenuFrameLogoWidth", System.DBNull.Value);
            SqlParameter MenuFrameLogoAlignParam = MenuFrameLogoAlign != null ? new SqlParameter("@MenuFrameLogoAlign", MenuFrameLogoAlign) : new SqlParameter("@MenuFrameLogoAlign", System.DBNull.Value);
            SqlParameter MenuFrameLogoPaddingTopParam = MenuFrameLogoPaddingTop != null ? new SqlParameter("@MenuFrameLogoPaddingTop", MenuFrameLogoPaddingTop) : new SqlParameter("@MenuFrameLogoPaddingTop", System.DBNull.Value);
            SqlParameter MenuFrameLogoPaddingBottomParam = MenuFrameLogoPaddingBottom != null ? new SqlParameter("@MenuFrameLogoPaddingBottom", MenuFrameLogoPaddingBottom) : new SqlParameter("@MenuFrameLogoPaddingBottom", System.DBNull.Value);
            SqlParameter MenuFrameLogoPaddingLeftParam = MenuFrameLogoPaddingLeft != null ? new SqlParameter("@MenuFrameLogoPaddingLeft", MenuFrameLogoPaddingLeft) : new SqlParameter("@MenuFrameLogoPaddingLeft", System.DBNull.Value);
            SqlParameter MenuFrameLogoPaddingRightParam = MenuFrameLogoPaddingRight != null ? new SqlParameter("@MenuFrameLogoPaddingRight", MenuFrameLogoPaddingRight) : new SqlParameter("@MenuFrameLogoPaddingRight", System.DBNull.Value);
            SqlParameter MenuFrameFontParam = MenuFrameFont != null ? new SqlParameter("@MenuFrameFont", MenuFrameFont) : new SqlParameter("@MenuFrameFont", System.DBNull.Value);
            SqlParameter MenuFrameFontSizeParam = MenuFrameFontSize != null ? new SqlParameter("@MenuFrameFontSize", MenuFrameFontSize) : new SqlParameter("@MenuFrameFontSize", System.DBNull.Value);
            SqlParameter MenuFrameBGGraphicPositionParam = MenuFrameBGGraphicPosition != null ? new SqlParameter("@MenuFrameBGGraphicPosition", MenuFrameBGGraphicPosition) : new SqlParameter("@MenuFrameBGGraphicPosition", System.DBNull.Value);
            SqlParameter MenuFrameBGGraphicAttachmentParam = MenuFrameBGGraphicAttachment != null ? new SqlParameter("@MenuFrameBGGraphicAttachment", MenuFrameBGGraphicAttachment) : new SqlParameter("@MenuFrameBGGraphicAttachment", System.DBNull.Value);
            SqlParameter MenuOuterPaddingTopParam = MenuOuterPaddingTop != null ? new SqlParameter("@MenuOuterPaddingTop", MenuOuterPaddingTop) : new SqlParameter("@MenuOuterPaddingTop", System.DBNull.Value);
            SqlParameter MenuOuterPaddingBottomParam = MenuOuterPaddingBottom != null ? new SqlParameter("@MenuOuterPaddingBottom", MenuOuterPaddingBottom) : new SqlParameter("@MenuOuterPaddingBottom", System.DBNull.Value);
            SqlParameter MenuOuterPaddingLeftParam = MenuOuterPaddingLeft != null ? new SqlParameter("@MenuOuterPaddingLeft", MenuOuterPaddingLeft) : new SqlParameter("@MenuOuterPaddingLeft", System.DBNull.Value);
            SqlParameter MenuOuterPaddingRightParam = MenuOuterPaddingRight != null ? new SqlParameter("@MenuOuterPaddingRight", MenuOuterPaddingRight) : new SqlParameter("@MenuOuterPaddingRight", System.DBNull.Value);
            SqlParameter MenuHeaderEffectParam = MenuHeaderEffect != null ? new SqlParameter("@MenuHeaderEffect", MenuHeaderEffect) : new SqlParameter("@MenuHeaderEffect", System.DBNull.Value);
            SqlParameter MenuHeaderBGColorParam = MenuHeaderBGColor != null ? new SqlParameter("@MenuHeaderBGColor", MenuHeaderBGColor) : new SqlParameter("@MenuHeaderBGColor", System.DBNull.Value);
            SqlParameter MenuHeaderBG_PositionParam = MenuHeaderBG_Position != null ? new SqlParameter("@MenuHeaderBG_Position", MenuHeaderBG_Position) : new SqlParameter("@MenuHeaderBG_Position", System.DBNull.Value);
            SqlParameter MenuHeaderBG_ShadeParam = MenuHeaderBG_Shade != null ? new SqlParameter("@MenuHeaderBG_Shade", MenuHeaderBG_Shade) : new SqlParameter("@MenuHeaderBG_Shade", System.DBNull.Value);
            SqlParameter MenuHeaderFontColorParam = MenuHeaderFontColor != null ? new SqlParameter("@MenuHeaderFontColor", MenuHeaderFontColor) : new SqlParameter("@MenuHeaderFontColor", System.DBNull.Value);
            SqlParameter MenuHeaderFontBoldParam = MenuHeaderFontBold != null ? new SqlParameter("@MenuHeaderFontBold", MenuHeaderFontBold) : new SqlParameter("@MenuHeaderFontBold", System.DBNull.Value);
            SqlParameter MenuHeaderAlignParam = MenuHeaderAlign != null ? new SqlParameter("@MenuHeaderAlign", MenuHeaderAlign) : new SqlParameter("@MenuHeaderAlign", System.DBNull.Value);
            SqlParameter MenuHeaderHeightParam = MenuHeaderHeight != null ? new SqlParameter("@MenuHeaderHeight", MenuHeaderHeight) : new SqlParameter("@MenuHeaderHeight", System.DBNull.Value);
            SqlParameter MenuHeaderIndentParam = MenuHeaderIndent != null ? new SqlParameter("@MenuHeaderIndent", MenuHeaderIndent) : new SqlParameter("@MenuHeaderIndent", System.DBNull.Value);
            SqlParameter MenuBoxOutlineTypeParam = MenuBoxOutlineType != null ? new SqlParameter("@MenuBoxOutlineType", MenuBoxOutlineType) : new SqlParameter("@MenuBoxOutlineType", System.DBNull.Value);
            SqlParameter MenuBoxContentColorParam = MenuBoxContentColor != null ? new SqlParameter("@MenuBoxContentColor", MenuBoxContentColor) : new SqlParameter("@MenuBoxContentColor", System.DBNull.Value);
            SqlParameter MenuSectionSpacingParam = MenuSectionSpacing != null ? new SqlParameter("@MenuSectionSpacing", MenuSectionSpacing) : new SqlParameter("@MenuSectionSpacing", System.DBNull.Value);
            SqlParameter MenuItemAlignParam = MenuItemAlign != null ? new SqlParameter("@MenuItemAlign", MenuItemAlign) : new SqlParameter("@MenuItemAlign", System.DBNull.Value);
            SqlParameter MenuItemPaddingParam = MenuItemPadding != null ? new SqlParameter("@MenuItemPadding", MenuItemPadding) : new SqlParameter("@MenuItemPadding", System.DBNull.Value);
            SqlParameter MenuItemIndentParam = MenuItemIndent != null ? new SqlParameter("@MenuItemIndent", MenuItemIndent) : new SqlParameter("@MenuItemIndent", System.DBNull.Value);
            SqlParameter MenuItemFontColorParam = MenuItemFontColor != null ? new SqlParameter("@MenuItemFontColor", MenuItemFontColor) : new SqlParameter("@MenuItemFontColor", System.DBNull.Value);
            SqlParameter MenuItemFontBoldParam = MenuItemFontBold != null ? new SqlParameter("@MenuItemFontBold", MenuItemFontBold) : new SqlParameter("@MenuItemFontBold", System.DBNull.Value);
            SqlParameter MenuItemUnderlineParam = MenuItemUnderline != null ? new SqlParameter("@MenuItemUnderline", MenuItemUnderline) : new SqlParameter("@MenuItemUnderline", System.DBNull.Value);
            SqlParameter MenuItemHoverBGColorParam = MenuItemHoverBGColor != null ? new SqlParameter("@MenuItemHoverBGColor", MenuItemHoverBGColor) : new SqlParameter("@MenuItemHoverBGColor", System.DBNull.Value);
            SqlParameter MenuItemHoverFontColorParam = MenuItemHoverFontColor != null ? new SqlParameter("@MenuItemHoverFontColor", MenuItemHoverFontColor) : new SqlParameter("@MenuItemHoverFontColor", System.DBNull.Value);
            SqlParameter MenuItemTransparentParam = MenuItemTransparent != null ? new SqlParameter("@MenuItemTransparent", MenuItemTransparent) : new SqlParameter("@MenuItemTransparent", System.DBNull.Value);
            // The ThemeName parameter is built like any styling value. An empty name is sent as
            // empty text, while only a null reference becomes NULL.
            SqlParameter ThemeNameParam = ThemeName != null ? new SqlParameter("@ThemeName", ThemeName) : new SqlParameter("@ThemeName", System.DBNull.Value);
            // For an int?, the != null test is true exactly when HasValue is set. The value passed
            // in then boxes to a plain int, so SqlClient types the parameter as Int. Traced:
            // DeptMenuID = 7 sends 7; DeptMenuID = null sends NULL.
            SqlParameter DeptMenuIDParam = DeptMenuID != null ? new SqlParameter("@DeptMenuID", DeptMenuID) : new SqlParameter("@DeptMenuID", System.DBNull.Value);
            SqlParameter MenuIDParam = MenuID != null ? new SqlParameter("@MenuID", MenuID) : new SqlParameter("@MenuID", System.DBNull.Value);
            // BackgroundLayout and the two menu IDs around it are the nullable ints in this block.
            // The check and the boxing behave the same for all three.
            SqlParameter BackgroundLayoutParam = BackgroundLayout != null ? new SqlParameter("@BackgroundLayout", BackgroundLayout) : new SqlParameter("@BackgroundLayout", System.DBNull.Value);
            SqlParameter MenuSectionPositionParam = MenuSectionPosition != null ? new SqlParameter("@MenuSectionPosition", MenuSectionPosition) : new SqlParameter("@MenuSectionPosition", System.DBNull.Value);
            SqlParameter MenuFrameShowParam = MenuFrameShow != null ? new SqlParameter("@MenuFrameShow", MenuFrameShow) : new SqlParameter("@MenuFrameShow", System.DBNull.Value);
            SqlParameter DeptMenuOverrideParam = DeptMenuOverride != null ? new SqlParameter("@DeptMenuOverride", DeptMenuOverride) : new SqlParameter("@DeptMenuOverride", System.DBNull.Value);
            SqlParameter MenuHeaderBulletSpacingParam = MenuHeaderBulletSpacing != null ? new SqlParameter("@MenuHeaderBulletSpacing", MenuHeaderBulletSpacing) : new SqlParameter("@MenuHeaderBulletSpacing", System.DBNull.Value);
            SqlParameter MenuItemBulletSpacingParam = MenuItemBulletSpacing != null ? new SqlParameter("@MenuItemBulletSpacing", MenuItemBulletSpacing) : new SqlParameter("@MenuItemBulletSpacing", System.DBNull.Value);
            SqlParameter TopMenuIndentParam = TopMenuIndent != null ? new SqlParameter("@TopMenuIndent", TopMenuIndent) : new SqlParameter("@TopMenuIndent", System.DBNull.Value);
            SqlParameter TopMenuPaddingParam = TopMenuPadding != null ? new SqlParameter("@TopMenuPadding", TopMenuPadding) : new SqlParameter("@TopMenuPadding", System.DBNull.Value);
            SqlParameter TopMenuAlignParam = TopMenuAlign != null ? new SqlParameter("@TopMenuAlign", TopMenuAlign) : new SqlParameter("@TopMenuAlign", System.DBNull.Value);
            SqlParameter TopMenuBulletSpacingParam = TopMenuBulletSpacing != null ? new SqlParameter("@TopMenuBulletSpacing", TopMenuBulletSpacing) : new SqlParameter("@TopMenuBulletSpacing", System.DBNull.Value);
            SqlParameter TopMenuFontParam = TopMenuFont != null ? new SqlParameter("@TopMenuFont", TopMenuFont) : new SqlParameter("@TopMenuFont", System.DBNull.Value);
            SqlParameter TopMenuFontSizeParam = TopMenuFontSize != null ? new SqlParameter("@TopMenuFontSize", TopMenuFontSize) : new SqlParameter("@TopMenuFontSize", System.DBNull.Value);
            SqlParameter TopMenuEffectParam = TopMenuEffect != null ? new SqlParameter("@TopMenuEffect", TopMenuEffect) : new SqlParameter("@TopMenuEffect", System.DBNull.Value);
            SqlParameter TopMenuBGColorParam = TopMenuBGColor != null ? new SqlParameter("@TopMenuBGColor", TopMenuBGColor) : new SqlParameter("@TopMenuBGColor", System.DBNull.Value);
            SqlParameter TopMenuBG_PositionParam = TopMenuBG_Position != null ? new SqlParameter("@TopMenuBG_Position", TopMenuBG_Position) : new SqlParameter("@TopMenuBG_Position", System.DBNull.Value);
            SqlParameter TopMenuBG_ShadeParam = TopMenuBG_Shade != null ? new SqlParameter("@TopMenuBG_Shade", TopMenuBG_Shade) : new SqlParameter("@TopMenuBG_Shade", System.DBNull.Value);
            SqlParameter TopMenuFontColorParam = TopMenuFontColor != null ? new SqlParameter("@TopMenuFontColor", TopMenuFontColor) : new SqlParameter("@TopMenuFontColor", System.DBNull.Value);
            SqlParameter TopMenuFontBoldParam = TopMenuFontBold != null ? new SqlParameter("@TopMenuFontBold", TopMenuFontBold) : new SqlParameter("@TopMenuFontBold", System.DBNull.Value);
            SqlParameter TopMenuFontAlignParam = TopMenuFontAlign != null ? new SqlParameter("@TopMenuFontAlign", TopMenuFontAlign) : new SqlParameter("@TopMenuFontAlign", System.DBNull.Value);
            SqlParameter TopMenuHoverEffectParam = TopMenuHoverEffect != null ? new SqlParameter("@TopMenuHoverEffect", TopMenuHoverEffect) : new SqlParameter("@TopMenuHoverEffect", System.DBNull.Value);
            SqlParameter TopMenuHoverBGColorParam = TopMenuHoverBGColor != null ? new SqlParameter("@TopMenuHoverBGColor", TopMenuHoverBGColor) : new SqlParameter("@TopMenuHoverBGColor", System.DBNull.Value);
            SqlParameter TopMenuHoverBG_PositionParam = TopMenuHoverBG_Position != null ? new SqlParameter("@TopMenuHoverBG_Position", TopMenuHoverBG_Position) : new SqlParameter("@TopMenuHoverBG_Position", System.DBNull.Value);
            SqlParameter TopMenuHoverBG_ShadeParam = TopMenuHoverBG_Shade != null ? new SqlParameter("@TopMenuHoverBG_Shade", TopMenuHoverBG_Shade) : new SqlParameter("@TopMenuHoverBG_Shade", System.DBNull.Value);
            SqlParameter TopMenuHoverFontColorParam = TopMenuHoverFontColor != null ? new SqlParameter("@TopMenuHoverFontColor", TopMenuHoverFontColor) : new SqlParameter("@TopMenuHoverFontColor", System.DBNull.Value);
            SqlParameter TopMenuItemBulletSpacingParam = TopMenuItemBulletSpacing != null ? new SqlParameter("@TopMenuItemBulletSpacing", TopMenuItemBulletSpacing) : new SqlParameter("@TopMenuItemBulletSpacing", System.DBNull.Value);
            SqlParameter TopMenuItemAlignParam = TopMenuItemAlign != null ? new SqlParameter("@TopMenuItemAlign", TopMenuItemAlign) : new SqlParameter("@TopMenuItemAlign", System.DBNull.Value);
            SqlParameter TopMenuItemPaddingParam = TopMenuItemPadding != null ? new SqlParameter("@TopMenuItemPadding", TopMenuItemPadding) : new SqlParameter("@TopMenuItemPadding", System.DBNull.Value);
            SqlParameter TopMenuItemBGColorParam = TopMenuItemBGColor != null ? new SqlParameter("@TopMenuItemBGColor", TopMenuItemBGColor) : new SqlParameter("@TopMenuItemBGColor", System.DBNull.Value);
            SqlParameter TopMenuItemFontColorParam = TopMenuItemFontColor != null ? new SqlParameter("@TopMenuItemFontColor", TopMenuItemFontColor) : new SqlParameter("@TopMenuItemFontColor", System.DBNull.Value);
            SqlParameter TopMenuItemFontBoldParam = TopMenuItemFontBold != null ? new SqlParameter("@TopMenuItemFontBold", TopMenuItemFontBold) : new SqlParameter("@TopMenuItemFontBold", System.DBNull.Value);
            SqlParameter TopMenuItemUnderlineParam = TopMenuItemUnderline != null ? new SqlParameter("@TopMenuItemUnderline", TopMenuItemUnderline) : new SqlParameter("@TopMenuItemUnderline", System.DBNull.Value);
            SqlParameter TopMenuItemHoverBGColorParam = TopMenuItemHoverBGColor != null ? new SqlParameter("@TopMenuItemHoverBGColor", TopMenuItemHoverBGColor) : new SqlParameter("@TopMenuItemHoverBGColor", System.DBNull.Value);
            SqlParameter TopMenuItemHoverFontColorParam = TopMenuItemHoverFontColor != null ? new SqlParameter("@TopMenuItemHoverFontColor", TopMenuItemHoverFontColor) : new SqlParameter("@TopMenuItemHoverFontColor", System.DBNull.Value);
            SqlParameter TopMenuBarEffectParam = TopMenuBarEffect != null ? new SqlParameter("@TopMenuBarEffect", TopMenuBarEffect) : new SqlParameter("@TopMenuBarEffect", System.DBNull.Value);
            SqlParameter TopMenuBarBGColorParam = TopMenuBarBGColor != null ? new SqlParameter("@TopMenuBarBGColor", TopMenuBarBGColor) : new SqlParameter("@TopMenuBarBGColor", System.DBNull.Value);
            SqlParameter TopMenuBarBG_PositionParam = TopMenuBarBG_Position != null ? new SqlParameter("@TopMenuBarBG_Position", TopMenuBarBG_Position) : new SqlParameter("@TopMenuBarBG_Position", System.DBNull.Value);
            SqlParameter TopMenuBarBG_ShadeParam = TopMenuBarBG_Shade != null ? new SqlParameter("@TopMenuBarBG_Shade", TopMenuBarBG_Shade) : new SqlParameter("@TopMenuBarBG_Shade", System.DBNull.Value);
            SqlParameter TopMenuBarFontColorParam = TopMenuBarFontColor != null ? new SqlParameter("@TopMenuBarFontColor", TopMenuBarFontColor) : new SqlParameter("@TopMenuBarFontColor", System.DBNull.Value);
            SqlParameter TopMenuBarBorderColorParam = TopMenuBarBorderColor != null ? new SqlParameter("@TopMenuBarBorderColor", TopMenuBarBorderColor) : new SqlParameter("@TopMenuBarBorderColor", System.DBNull.Value);
            SqlParameter TopMenuBarSectionWidthParam = TopMenuBarSectionWidth != null ? new SqlParameter("@TopMenuBarSectionWidth", TopMenuBarSectionWidth) : new SqlParameter("@TopMenuBarSectionWidth", System.DBNull.Value);
            SqlParameter AppHeaderBottomPaddingParam = AppHeaderBottomPadding != null ? new SqlParameter("@AppHeaderBottomPadding", AppHeaderBottomPadding) : new SqlParameter("@AppHeaderBottomPadding", System.DBNull.Value);
            SqlParameter TextEditorUIColorParam = TextEditorUIColor != null ? new SqlParameter("@TextEditorUIColor", TextEditorUIColor) : new SqlParameter("@TextEditorUIColor", System.DBNull.Value);
            SqlParameter SiteAlignParam = SiteAlign != null ? new SqlParameter("@SiteAlign", SiteAlign) : new SqlParameter("@SiteAlign", System.DBNull.Value);
            SqlParameter SiteBackgroundColorParam = SiteBackgroundColor != null ? new SqlParameter("@SiteBackgroundColor", SiteBackgroundColor) : new SqlParameter("@SiteBackgroundColor", System.DBNull.Value);
            SqlParameter SiteBackgroundImageParam = SiteBackgroundImage != null ? new SqlParameter("@SiteBackgroundImage", SiteBackgroundImage) : new SqlParameter("@SiteBackgroundImage", System.DBNull.Value);
            SqlParameter SiteBackgroundImageRepeatParam = SiteBackgroundImageRepeat != null ? new SqlParameter("@SiteBackgroundImageRepeat", SiteBackgroundImageRepeat) : new SqlParameter("@SiteBackgroundImageRepeat", System.DBNull.Value);
            SqlParameter OptionsHeaderBackgroundColorParam = OptionsHeaderBackgroundColor != null ? new SqlParameter("@OptionsHeaderBackgroundColor", OptionsHeaderBackgroundColor) : new SqlParameter("@OptionsHeaderBackgroundColor", System.DBNull.Value);
            SqlParameter OptionsHeaderColorParam = OptionsHeaderColor != null ? new SqlParameter("@OptionsHeaderColor", OptionsHeaderColor) : new SqlParameter("@OptionsHeaderColor", System.DBNull.Value);
            // SiteSideBorders is the last nullable int. It takes the same HasValue-based path as
            // the menu IDs, while the strings around it take the reference-null path.
            SqlParameter SiteSideBordersParam = SiteSideBorders != null ? new SqlParameter("@SiteSideBorders", SiteSideBorders) : new SqlParameter("@SiteSideBorders", System.DBNull.Value);
            SqlParameter SiteBackgroundPositionParam = SiteBackgroundPosition != null ? new SqlParameter("@SiteBackgroundPosition", SiteBackgroundPosition) : new SqlParameter("@SiteBackgroundPosition", System.DBNull.Value);
            // CustomColors, PrimaryColor and SecondaryColor are built here, after
            // SiteBackgroundPosition, while LogoVAlign, which sits between them in the field list,
            // has no local variable and is built inside the array. The order of this block means
            // nothing to SqlClient, which binds parameters by name.
            SqlParameter CustomColorsParam = CustomColors != null ? new SqlParameter("@CustomColors", CustomColors) : new SqlParameter("@CustomColors", System.DBNull.Value);
            SqlParameter PrimaryColorParam = PrimaryColor != null ? new SqlParameter("@PrimaryColor", PrimaryColor) : new SqlParameter("@PrimaryColor", System.DBNull.Value);
            SqlParameter SecondaryColorParam = SecondaryColor != null ? new SqlParameter("@SecondaryColor", SecondaryColor) : new SqlParameter("@SecondaryColor", System.DBNull.Value);
            // When it has a value, a byte? boxes to a byte, so the parameter is inferred as
            // TinyInt. Traced: PrimaryColorLum = 200 sends 200; PrimaryColorLum = null sends NULL.
            SqlParameter PrimaryColorLumParam = PrimaryColorLum != null ? new SqlParameter("@PrimaryColorLum", PrimaryColorLum) : new SqlParameter("@PrimaryColorLum", System.DBNull.Value);
            SqlParameter SecondaryColorLumParam = SecondaryColorLum != null ? new SqlParameter("@SecondaryColorLum", SecondaryColorLum) : new SqlParameter("@SecondaryColorLum", System.DBNull.Value);

            // SqlClient binds named parameters by name for a text command, so this array need not
            // follow the SET list's order. What must hold is that every @name in getQuery has an
            // entry here. The inline entries are the non-nullable value fields plus LogoVAlign.
            // Because ThemeID and UserID are int variables, not the constant 0, these calls bind
            // to the (string, object) constructor; a literal 0 would convert to SqlDbType and pick
            // the overload that sets only a type.
            return new[]
            {
                new SqlParameter("@ThemeID", ThemeID),
                BodyParam,
                FontParam,
                LinkParam,
                SubMenuParam,
                MenuBodyParam,
                MenuParam,
                TableWidthParam,
                MenuBG_GraphicParam,
                BodyBG_GraphicParam,
                AppNameParam,
                 new SqlParameter("@UserID", UserID),
                FontSizeParam,
                VisitedLinkParam,
                LinkUnderlinesParam,
                MenuOutlineColorParam,
                HeaderPixelsParam,
                TopFrameColorParam,
                TopFrameBG_GraphicParam,
                HeaderBG_GraphicParam,
                TopFrameGraphicParam,
                HeaderBG_PositionParam,
                HeaderBG_ShadeParam,
                HeaderBorderColorParam,
                HeaderFontColorParam,
                HeaderEffectParam,
                SubHeaderBG_GraphicParam,
                SubHeaderBG_PositionParam,
                SubHeaderBG_ShadeParam,
                SubHeaderBorderColorParam,
                SubHeaderFontColorParam,
                SubHeaderLinkColorParam,
                SubHeaderVisitedColorParam,
                SubHeaderLinkHoverColorParam,
                SubHeaderLinkUnderlineParam,
                SubHeaderEffectParam,
                DeptBoxBG_ColorParam,
                DeptBoxBG_GraphicParam,
                DeptBoxBG_PositionParam,
                DeptBoxBG_ShadeParam,
                DeptBoxBorderParam,
                DeptBoxFontColorParam,
                DeptBoxEffectParam,
                AppHeaderFontColorParam,
                AppHeaderLinkColorParam,
                AppHeaderVisitedColorParam,
                AppHeaderLinkHoverColorParam,
                AppHeaderLinkUnderlineParam,
                AppHeaderBG_PositionParam,
                AppHeaderBG_ShadeParam,
                AppHeaderBG_ImageParam,
                AppHeaderBorderParam,
                AppHeaderBorderColorParam,
                AppHeaderEffectParam,
                ContentBGParam,
                ContentFontColorParam,
                ContentLinkHoverColorParam,
                ContentTextHighlightParam,
                ContentTextInfoParam,
                ContentTextErrorParam,
                ContentTextRequiredParam,
                ContentTextIndexedParam,
                BodyFontColorParam,
                BodyLinkColorParam,
                BodyVisitedColorParam,
                BodyLinkHoverColorParam,
                BodyLinkUnderlineParam,
                BodyEffectParam,
                BodyBGGraphicPositionParam,
                BodyBGGraphicAttachmentParam,
                TopFrameBG_PositionParam,
                TopFrameBG_ShadeParam,
                TopFrameFontColorParam,
                TopFrameLinkColorParam,
                TopFrameVisitedColorParam,
                TopFrameLinkHoverColorParam,
                TopFrameLinkUnderlineParam,
                TopFrameEffectParam,
                TopFrameApplyLogoParam,
                TopFrameLogoHeightParam,
                TopFrameLogoWidthParam,
                TopFrameShowParam,
                TopFrameFontParam,
                TopFrameFontSizeParam,
                TopFrameBGGraphicPositionParam,
                TopFrameBGGraphicAttachmentParam,
                MenuEffectParam,
                MenuFrameApplyLogoParam,
                MenuFrameGraphicParam,
                MenuFrameLogoHeightParam,
                MenuFrameLogoWidthParam,
                MenuFrameLogoAlignParam,
                MenuFrameLogoPaddingTopParam,
                MenuFrameLogoPaddingBottomParam,
                MenuFrameLogoPaddingLeftParam,
                MenuFrameLogoPaddingRightParam,
                MenuFrameFontParam,
                MenuFrameFontSizeParam,
                MenuFrameBGGraphicPositionParam,
                MenuFrameBGGraphicAttachmentParam,
                MenuOuterPaddingTopParam,
                MenuOuterPaddingBottomParam,
                MenuOuterPaddingLeftParam,
                MenuOuterPaddingRightParam,
                MenuHeaderEffectParam,
                MenuHeaderBGColorParam,
                MenuHeaderBG_PositionParam,
                MenuHeaderBG_ShadeParam,
                MenuHeaderFontColorParam,
                MenuHeaderFontBoldParam,
                MenuHeaderAlignParam,
                MenuHeaderHeightParam,
                MenuHeaderIndentParam,
                MenuBoxOutlineTypeParam,
                MenuBoxContentColorParam,
                MenuSectionSpacingParam,
                MenuItemAlignParam,
                MenuItemPaddingParam,
                MenuItemIndentParam,
                MenuItemFontColorParam,
                MenuItemFontBoldParam,
                MenuItemUnderlineParam,
                MenuItemHoverBGColorParam,
                MenuItemHoverFontColorParam,
                MenuItemTransparentParam,
                ThemeNameParam,
                DeptMenuIDParam,
                MenuIDParam,
                BackgroundLayoutParam,
                MenuSectionPositionParam,
                MenuFrameShowParam,
                DeptMenuOverrideParam,
                MenuHeaderBulletSpacingParam,
                MenuItemBulletSpacingParam,
                TopMenuIndentParam,
                TopMenuPaddingParam,
                TopMenuAlignParam,
                TopMenuBulletSpacingParam,
                TopMenuFontParam,
                TopMenuFontSizeParam,
                TopMenuEffectParam,
                TopMenuBGColorParam,
                TopMenuBG_PositionParam,
                TopMenuBG_ShadeParam,
                TopMenuFontColorParam,
                TopMenuFontBoldParam,
                TopMenuFontAlignParam,
                TopMenuHoverEffectParam,
                TopMenuHoverBGColorParam,
                TopMenuHoverBG_PositionParam,
                TopMenuHoverBG_ShadeParam,
                TopMenuHoverFontColorParam,
                TopMenuItemBulletSpacingParam,
                TopMenuItemAlignParam,
                TopMenuItemPaddingParam,
                TopMenuItemBGColorParam,
                TopMenuItemFontColorParam,
                TopMenuItemFontBoldParam,
                TopMenuItemUnderlineParam,
                TopMenuItemHoverBGColorParam,
                TopMenuItemHoverFontColorParam,
                TopMenuBarEffectParam,
                TopMenuBarBGColorParam,
                TopMenuBarBG_PositionParam,
                TopMenuBarBG_ShadeParam,
                TopMenuBarFontColorParam,
                TopMenuBarBorderColorParam,
                TopMenuBarSectionWidthParam,
                AppHeaderBottomPaddingParam,
                TextEditorUIColorParam,
                SiteAlignParam,
                SiteBackgroundColorParam,
                SiteBackgroundImageParam,
                SiteBackgroundImageRepeatParam,
                OptionsHeaderBackgroundColorParam,
                OptionsHeaderColorParam,
                SiteSideBordersParam,
                SiteBackgroundPositionParam,
                new SqlParameter("@MenuFrameTopSpacing", MenuFrameTopSpacing),
                new SqlParameter("@ContentFrameTopSpacing", ContentFrameTopSpacing),
                LogoVAlign != null ? new SqlParameter("@LogoVAlign", LogoVAlign) : new SqlParameter("@LogoVAlign", System.DBNull.Value),
                CustomColorsParam,
                PrimaryColorParam,
                SecondaryColorParam,
                new SqlParameter("@ThemeVersion", ThemeVersion),
                new SqlParameter("@PinLeftMenu", PinLeftMenu),
                PrimaryColorLumParam,
                SecondaryColorLumParam,
                new SqlParameter("@AppHeaderTopPadding", AppHeaderTopPadding),
                new SqlParameter("@TopFrameCompact", TopFrameCompact),
                new SqlParameter("@TopFrameGraphicPadding", TopFrameGraphicPadding)
            };

        }
        /// <summary>
        /// Returns fixed SQL text with no values spliced into it. All data reaches SQL Server
        /// through the parameters from getParamters, so the text is identical for every theme and
        /// every call.
        /// </summary>
        public override string getQuery()
        {
            // Overwrites each column in the SET list on the row whose ThemeID matches. OUTPUT
            // INSERTED.* then returns that row's values as they stand after the update, in the
            // same round trip, so no separate SELECT is needed. An unmatched ThemeID changes
            // nothing and returns an empty set. SQL Server rejects an OUTPUT clause without INTO
            // when the target table has enabled triggers, so adding a trigger to Themes would make
            // this statement fail.
            return @"UPDATE Themes
                   SET Body = @Body,
                       Font = @Font,
                       Link = @Link,
                       SubMenu = @SubMenu,
                       MenuBody = @MenuBody,
                       Menu = @Menu,
                       TableWidth = @TableWidth,
                       MenuBG_Graphic = @MenuBG_Graphic,
                       BodyBG_Graphic = @BodyBG_Graphic,
                       AppName = @AppName,
                       UserID = @UserID,
                       FontSize = @FontSize,
                       VisitedLink = @VisitedLink,
                       LinkUnderlines = @LinkUnderlines,
                       MenuOutlineColor = @MenuOutlineColor,
                       HeaderPixels = @HeaderPixels,
                       TopFrameColor = @TopFrameColor,
                       TopFrameBG_Graphic = @TopFrameBG_Graphic,
                       HeaderBG_Graphic = @HeaderBG_Graphic,
                       TopFrameGraphic = @TopFrameGraphic,
                       HeaderBG_Position = @HeaderBG_Position,
                       HeaderBG_Shade = @HeaderBG_Shade,
                       HeaderBorderColor = @HeaderBorderColor,
                       HeaderFontColor = @HeaderFontColor,
                       HeaderEffect = @HeaderEffect,
                       SubHeaderBG_Graphic = @SubHeaderBG_Graphic,
                       SubHeaderBG_Position = @SubHeaderBG_Position,
                       SubHeaderBG_Shade = @SubHeaderBG_Shade,
                       SubHeaderBorderColor = @SubHeaderBorderColor,
                       SubHeaderFontColor = @SubHeaderFontColor,
                       SubHeaderLinkColor = @SubHeaderLinkColor,
                       SubHeaderVisitedColor = @SubHeaderVisitedColor,
                       SubHeaderLinkHoverColor = @SubHeaderLinkHoverColor,
                       SubHeaderLinkUnderline = @SubHeaderLinkUnderline,
                       SubHeaderEffect = @SubHeaderEffect,
                       DeptBoxBG_Color = @DeptBoxBG_Color,
                       DeptBoxBG_Graphic = @DeptBoxBG_Graphic,
                       DeptBoxBG_Position = @DeptBoxBG_Position,
                       DeptBoxBG_Shade = @DeptBoxBG_Shade,
                       DeptBoxBorder = @DeptBoxBorder,
                       DeptBoxFontColor = @DeptBoxFontColor,
                       DeptBoxEffect = @DeptBoxEffect,
                       AppHeaderFontColor = @AppHeaderFontColor,
                       AppHeaderLinkColor = @AppHeaderLinkColor,
                       AppHeaderVisitedColor = @AppHeaderVisitedColor,
                       AppHeaderLinkHoverColor = @AppHeaderLinkHoverColor,
                       AppHeaderLinkUnderline = @AppHeaderLinkUnderline,
                       AppHeaderBG_Position = @AppHeaderBG_Position,
                       AppHeaderBG_Shade = @AppHeaderBG_Shade,
                       AppHeaderBG_Image = @AppHeaderBG_Image,
                       AppHeaderBorder = @AppHeaderBorder,
                       AppHeaderBorderColor = @AppHeaderBorderColor,
                       AppHeaderEffect = @AppHeaderEffect,
                       ContentBG = @ContentBG,
                       ContentFontColor = @ContentFontColor,
                       ContentLinkHoverColor = @ContentLinkHoverColor,
                       ContentTextHighlight = @ContentTextHighlight,
                       ContentTextInfo = @ContentTextInfo,
                       ContentTextError = @ContentTextError,
                       ContentTextRequired = @ContentTextRequired,
                       ContentTextIndexed = @ContentTextIndexed,
                       BodyFontColor = @BodyFontColor,
                       BodyLinkColor = @BodyLinkColor,
                       BodyVisitedColor = @BodyVisitedColor,
                       BodyLinkHoverColor = @BodyLinkHoverColor,
                       BodyLinkUnderline = @BodyLinkUnderline,
                       BodyEffect = @BodyEffect,
                       BodyBGGraphicPosition = @BodyBGGraphicPosition,
                       BodyBGGraphicAttachment = @BodyBGGraphicAttachment,
                       TopFrameBG_Position = @TopFrameBG_Position,
                       TopFrameBG_Shade = @TopFrameBG_Shade,
                       TopFrameFontColor = @TopFrameFontColor,
                       TopFrameLinkColor = @TopFrameLinkColor,
                       TopFrameVisitedColor = @TopFrameVisitedColor,
                       TopFrameLinkHoverColor = @TopFrameLinkHoverColor,
                       TopFrameLinkUnderline = @TopFrameLinkUnderline,
                       TopFrameEffect = @TopFrameEffect,
                       TopFrameApplyLogo = @TopFrameApplyLogo,
                       TopFrameLogoHeight = @TopFrameLogoHeight,
                       TopFrameLogoWidth = @TopFrameLogoWidth,
                       TopFrameShow = @TopFrameShow,
                       TopFrameFont = @TopFrameFont,
                       TopFrameFontSize = @TopFrameFontSize,
                       TopFrameBGGraphicPosition = @TopFrameBGGraphicPosition,
                       TopFrameBGGraphicAttachment = @TopFrameBGGraphicAttachment,
                       MenuEffect = @MenuEffect,
                       MenuFrameApplyLogo = @MenuFrameApplyLogo,
                       MenuFrameGraphic = @MenuFrameGraphic,
                       MenuFrameLogoHeight = @MenuFrameLogoHeight,
                       MenuFrameLogoWidth = @MenuFrameLogoWidth,
                       MenuFrameLogoAlign = @MenuFrameLogoAlign,
                       MenuFrameLogoPaddingTop = @MenuFrameLogoPaddingTop,
                       MenuFrameLogoPaddingBottom = @MenuFrameLogoPaddingBottom,
                       MenuFrameLogoPaddingLeft = @MenuFrameLogoPaddingLeft,
                       MenuFrameLogoPaddingRight = @MenuFrameLogoPaddingRight,
                       MenuFrameFont = @MenuFrameFont,
                       MenuFrameFontSize = @MenuFrameFontSize,
                       MenuFrameBGGraphicPosition = @MenuFrameBGGraphicPosition,
                       MenuFrameBGGraphicAttachment = @MenuFrameBGGraphicAttachment,
                       MenuOuterPaddingTop = @MenuOuterPaddingTop,
                       MenuOuterPaddingBottom = @MenuOuterPaddingBottom,
                       MenuOuterPaddingLeft = @MenuOuterPaddingLeft,
                       MenuOuterPaddingRight = @MenuOuterPaddingRight,
                       MenuHeaderEffect = @MenuHeaderEffect,
                       MenuHeaderBGColor = @MenuHeaderBGColor,
                       MenuHeaderBG_Position = @MenuHeaderBG_Position,
                       MenuHeaderBG_Shade = @MenuHeaderBG_Shade,
                       MenuHeaderFontColor = @MenuHeaderFontColor,
                       MenuHeaderFontBold = @MenuHeaderFontBold,
                       MenuHeaderAlign = @MenuHeaderAlign,
                       MenuHeaderHeight = @MenuHeaderHeight,
                       MenuHeaderIndent = @MenuHeaderIndent,
                       MenuBoxOutlineType = @MenuBoxOutlineType,
                       MenuBoxContentColor = @MenuBoxContentColor,
                       MenuSectionSpacing = @MenuSectionSpacing,
                       MenuItemAlign = @MenuItemAlign,
                       MenuItemPadding = @MenuItemPadding,
                       MenuItemIndent = @MenuItemIndent,
                       MenuItemFontColor = @MenuItemFontColor,
                       MenuItemFontBold = @MenuItemFontBold,
                       MenuItemUnderline = @MenuItemUnderline,
                       MenuItemHoverBGColor = @MenuItemHoverBGColor,
                       MenuItemHoverFontColor = @MenuItemHoverFontColor,
                       MenuItemTransparent = @MenuItemTransparent,
                       ThemeName = @ThemeName,
                       DeptMenuId = @DeptMenuId,
                       MenuId = @MenuId,
                       BackgroundLayout = @BackgroundLayout,
                       MenuSectionPosition = @MenuSectionPosition,
                       MenuFrameShow = @MenuFrameShow,
                       DeptMenuOverride = @DeptMenuOverride,
                       MenuHeaderBulletSpacing = @MenuHeaderBulletSpacing,
                       MenuItemBulletSpacing = @MenuItemBulletSpacing,
                       TopMenuIndent = @TopMenuIndent,
                       TopMenuPadding = @TopMenuPadding,
                       TopMenuAlign = @TopMenuAlign,
                       TopMenuBulletSpacing = @TopMenuBulletSpacing,
                       TopMenuFont = @TopMenuFont,
                       TopMenuFontSize = @TopMenuFontSize,
                       TopMenuEffect = @TopMenuEffect,
                       TopMenuBGColor = @TopMenuBGColor,
                       TopMenuBG_Position = @TopMenuBG_Position,
                       TopMenuBG_Shade = @TopMenuBG_Shade,
                       TopMenuFontColor = @TopMenuFontColor,
                       TopMenuFontBold = @TopMenuFontBold,
                       TopMenuFontAlign = @TopMenuFontAlign,
                       TopMenuHoverEffect = @TopMenuHoverEffect,
                       TopMenuHoverBGColor = @TopMenuHoverBGColor,
                       TopMenuHoverBG_Position = @TopMenuHoverBG_Position,
                       TopMenuHoverBG_Shade = @TopMenuHoverBG_Shade,
                       TopMenuHoverFontColor = @TopMenuHoverFontColor,
                       TopMenuItemBulletSpacing = @TopMenuItemBulletSpacing,
                       TopMenuItemAlign = @TopMenuItemAlign,
                       TopMenuItemPadding = @TopMenuItemPadding,
                       TopMenuItemBGColor = @TopMenuItemBGColor,
                       TopMenuItemFontColor = @TopMenuItemFontColor,
                       TopMenuItemFontBold = @TopMenuItemFontBold,
                       TopMenuItemUnderline = @TopMenuItemUnderline,
                       TopMenuItemHoverBGColor = @TopMenuItemHoverBGColor,
                       TopMenuItemHoverFontColor = @TopMenuItemHoverFontColor,
                       TopMenuBarEffect = @TopMenuBarEffect,
                       TopMenuBarBGColor = @TopMenuBarBGColor,
                       TopMenuBarBG_Position = @TopMenuBarBG_Position,
                       TopMenuBarBG_Shade = @TopMenuBarBG_Shade,
                       TopMenuBarFontColor = @TopMenuBarFontColor,
                       TopMenuBarBorderColor = @TopMenuBarBorderColor,
                       TopMenuBarSectionWidth = @TopMenuBarSectionWidth,
                       AppHeaderBottomPadding = @AppHeaderBottomPadding,
                       TextEditorUIColor = @TextEditorUIColor,
                       SiteAlign = @SiteAlign,
                       SiteBackgroundColor = @SiteBackgroundColor,
                       SiteBackgroundImage = @SiteBackgroundImage,
                       SiteBackgroundImageRepeat = @SiteBackgroundImageRepeat,
                       OptionsHeaderBackgroundColor = @OptionsHeaderBackgroundColor,
                       OptionsHeaderColor = @OptionsHeaderColor,
                       SiteSideBorders = @SiteSideBorders,
                       SiteBackgroundPosition = @SiteBackgroundPosition,
                       MenuFrameTopSpacing = @MenuFrameTopSpacing,
                       ContentFrameTopSpacing = @ContentFrameTopSpacing,
                       LogoVAlign = @LogoVAlign,
                       CustomColors = @CustomColors,
                       PrimaryColor = @PrimaryColor,
                       SecondaryColor = @SecondaryColor,
                       ThemeVersion = @ThemeVersion,
                       PinLeftMenu = @PinLeftMenu,
                       PrimaryColorLum = @PrimaryColorLum,
                       SecondaryColorLum = @SecondaryColorLum,
                       AppHeaderTopPadding = @AppHeaderTopPadding,
                       TopFrameCompact = @TopFrameCompact,
                       TopFrameGraphicPadding = @TopFrameGraphicPadding
                    OUTPUT INSERTED.*                        
                    WHERE 
                        ThemeID = @ThemeID;";
        }
        /// <summary>
        /// Turns the command's output into one Theme. It walks base.results(), acts on the first
        /// item only and does not use the loop variable's value. The Theme is filled through From
        /// with the command itself passed in, not the index.
        /// </summary>
        public Theme Result()
        {
            // Created before the loop, so when results() yields nothing the method still returns
            // this newly constructed Theme, never null. A caller checking for null to detect a
            // missing row will never see one, and gets a Theme holding only its constructor
            // defaults instead.
            Theme theme = new Theme();
            // The foreach both starts the enumeration of base.results() and, through the break
            // below, ends it after the first item. When the break leaves the loop, foreach
            // disposes the enumerator, so any cleanup the enumerator does on disposal runs at that
            // point.
            foreach (int index in base.results())
            {
                // The call is made inside the loop body, while the enumeration from results() is
                // still open on its first item. After the loop the enumerator has already been
                // disposed, so the same call placed there would run with the enumeration closed.
                theme.From(this);
                // Only the first item is used. Any further items results() could yield are never
                // requested, so a second matching row, if one existed, would not be read.
                break;
            }
            // Returns either the Theme filled by From or the untouched default instance. The two
            // cases look alike to the caller, apart from what the Theme's members contain.
            return theme;
        }
    }
}
