/*
 * Holds one theme's display settings as plain auto-properties, with no logic or validation and no
 * defaults beyond the language's own. ThemeActive is a separate record that ties a ThemeID to an
 * optional user, department menu or menu. Most values, including heights, paddings, alignments and
 * bold settings, are stored as strings, so any parsing or range check falls to the code that reads
 * them. The typed members are the ints, nullable ints, bytes and bools.
 */
namespace BrinoTor.Core.Models
{
    public class Theme
    {

        /// <summary>
        /// Non-nullable int, so an unset theme reads as 0. ThemeActive.ThemeID has the same type.
        /// </summary>
        public int ThemeID
        {
            get;
            set;
        }
        /// <summary>
        /// Body, Font, Link and the other colour and style members up to MenuItemTransparent are
        /// free text, so nothing here checks their format.
        /// </summary>
        public string Body
        {
            get;
            set;
        }

        public string Font
        {
            get;
            set;
        }

        public string Link
        {
            get;
            set;
        }

        public string SubMenu
        {
            get;
            set;
        }

        public string MenuBody
        {
            get;
            set;
        }

        public string Menu
        {
            get;
            set;
        }

        /// <summary>
        /// Held as a string rather than a number, so it is not checked to be numeric.
        /// </summary>
        public string TableWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Graphic names are strings too. Each graphic is stored apart from its matching position
        /// and shade members, and nothing here keeps them consistent.
        /// </summary>
        public string MenuBG_Graphic
        {
            get;
            set;
        }

        public string BodyBG_Graphic
        {
            get;
            set;
        }

        public string AppName
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable here, so an unset value reads as 0. This differs from ThemeActive.UserID,
        /// which can be null.
        /// </summary>
        public int UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text, so the size arrives in whatever form the source supplies and is not
        /// checked.
        /// </summary>
        public string FontSize
        {
            get;
            set;
        }

        public string VisitedLink
        {
            get;
            set;
        }

        public string LinkUnderlines
        {
            get;
            set;
        }

        public string MenuOutlineColor
        {
            get;
            set;
        }

        /// <summary>
        /// String, not a number, like the other pixel, height and width members of this class.
        /// </summary>
        public string HeaderPixels
        {
            get;
            set;
        }

        public string TopFrameColor
        {
            get;
            set;
        }

        public string TopFrameBG_Graphic
        {
            get;
            set;
        }

        public string HeaderBG_Graphic
        {
            get;
            set;
        }

        public string TopFrameGraphic
        {
            get;
            set;
        }

        public string HeaderBG_Position
        {
            get;
            set;
        }

        public string HeaderBG_Shade
        {
            get;
            set;
        }

        public string HeaderBorderColor
        {
            get;
            set;
        }

        public string HeaderFontColor
        {
            get;
            set;
        }

        public string HeaderEffect
        {
            get;
            set;
        }

        public string SubHeaderBG_Graphic
        {
            get;
            set;
        }

        public string SubHeaderBG_Position
        {
            get;
            set;
        }

        public string SubHeaderBG_Shade
        {
            get;
            set;
        }

        public string SubHeaderBorderColor
        {
            get;
            set;
        }

        public string SubHeaderFontColor
        {
            get;
            set;
        }

        public string SubHeaderLinkColor
        {
            get;
            set;
        }

        public string SubHeaderVisitedColor
        {
            get;
            set;
        }

        public string SubHeaderLinkHoverColor
        {
            get;
            set;
        }

        public string SubHeaderLinkUnderline
        {
            get;
            set;
        }

        public string SubHeaderEffect
        {
            get;
            set;
        }

        public string DeptBoxBG_Color
        {
            get;
            set;
        }

        public string DeptBoxBG_Graphic
        {
            get;
            set;
        }

        public string DeptBoxBG_Position
        {
            get;
            set;
        }

        public string DeptBoxBG_Shade
        {
            get;
            set;
        }

        public string DeptBoxBorder
        {
            get;
            set;
        }

        public string DeptBoxFontColor
        {
            get;
            set;
        }

        public string DeptBoxEffect
        {
            get;
            set;
        }

        public string AppHeaderFontColor
        {
            get;
            set;
        }

        public string AppHeaderLinkColor
        {
            get;
            set;
        }

        public string AppHeaderVisitedColor
        {
            get;
            set;
        }

        public string AppHeaderLinkHoverColor
        {
            get;
            set;
        }

        public string AppHeaderLinkUnderline
        {
            get;
            set;
        }

        public string AppHeaderBG_Position
        {
            get;
            set;
        }

        public string AppHeaderBG_Shade
        {
            get;
            set;
        }

        public string AppHeaderBG_Image
        {
            get;
            set;
        }

        public string AppHeaderBorder
        {
            get;
            set;
        }

        public string AppHeaderBorderColor
        {
            get;
            set;
        }

        public string AppHeaderEffect
        {
            get;
            set;
        }

        public string ContentBG
        {
            get;
            set;
        }

        public string ContentFontColor
        {
            get;
            set;
        }

        public string ContentLinkHoverColor
        {
            get;
            set;
        }

        public string ContentTextHighlight
        {
            get;
            set;
        }

        public string ContentTextInfo
        {
            get;
            set;
        }

        public string ContentTextError
        {
            get;
            set;
        }

        public string ContentTextRequired
        {
            get;
            set;
        }

        public string ContentTextIndexed
        {
            get;
            set;
        }

        public string BodyFontColor
        {
            get;
            set;
        }

        public string BodyLinkColor
        {
            get;
            set;
        }

        public string BodyVisitedColor
        {
            get;
            set;
        }

        public string BodyLinkHoverColor
        {
            get;
            set;
        }

        public string BodyLinkUnderline
        {
            get;
            set;
        }

        public string BodyEffect
        {
            get;
            set;
        }

        public string BodyBGGraphicPosition
        {
            get;
            set;
        }

        public string BodyBGGraphicAttachment
        {
            get;
            set;
        }

        public string TopFrameBG_Position
        {
            get;
            set;
        }

        public string TopFrameBG_Shade
        {
            get;
            set;
        }

        public string TopFrameFontColor
        {
            get;
            set;
        }

        public string TopFrameLinkColor
        {
            get;
            set;
        }

        public string TopFrameVisitedColor
        {
            get;
            set;
        }

        public string TopFrameLinkHoverColor
        {
            get;
            set;
        }

        public string TopFrameLinkUnderline
        {
            get;
            set;
        }

        public string TopFrameEffect
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string rather than a bool, unlike PinLeftMenu and TopFrameCompact, so its
        /// accepted values are whatever the readers compare against.
        /// </summary>
        public string TopFrameApplyLogo
        {
            get;
            set;
        }

        /// <summary>
        /// Logo height and width are strings, so no numeric range is enforced here.
        /// </summary>
        public string TopFrameLogoHeight
        {
            get;
            set;
        }

        public string TopFrameLogoWidth
        {
            get;
            set;
        }

        /// <summary>
        /// A show setting held as a string, like MenuFrameShow.
        /// </summary>
        public string TopFrameShow
        {
            get;
            set;
        }

        public string TopFrameFont
        {
            get;
            set;
        }

        public string TopFrameFontSize
        {
            get;
            set;
        }

        public string TopFrameBGGraphicPosition
        {
            get;
            set;
        }

        public string TopFrameBGGraphicAttachment
        {
            get;
            set;
        }

        public string MenuEffect
        {
            get;
            set;
        }

        public string MenuFrameApplyLogo
        {
            get;
            set;
        }

        public string MenuFrameGraphic
        {
            get;
            set;
        }

        public string MenuFrameLogoHeight
        {
            get;
            set;
        }

        public string MenuFrameLogoWidth
        {
            get;
            set;
        }

        public string MenuFrameLogoAlign
        {
            get;
            set;
        }

        /// <summary>
        /// The four padding sides are independent strings, so nothing here requires them to be set
        /// together.
        /// </summary>
        public string MenuFrameLogoPaddingTop
        {
            get;
            set;
        }

        public string MenuFrameLogoPaddingBottom
        {
            get;
            set;
        }

        public string MenuFrameLogoPaddingLeft
        {
            get;
            set;
        }

        public string MenuFrameLogoPaddingRight
        {
            get;
            set;
        }

        public string MenuFrameFont
        {
            get;
            set;
        }

        public string MenuFrameFontSize
        {
            get;
            set;
        }

        public string MenuFrameBGGraphicPosition
        {
            get;
            set;
        }

        public string MenuFrameBGGraphicAttachment
        {
            get;
            set;
        }

        public string MenuOuterPaddingTop
        {
            get;
            set;
        }

        public string MenuOuterPaddingBottom
        {
            get;
            set;
        }

        public string MenuOuterPaddingLeft
        {
            get;
            set;
        }

        public string MenuOuterPaddingRight
        {
            get;
            set;
        }

        public string MenuHeaderEffect
        {
            get;
            set;
        }

        public string MenuHeaderBGColor
        {
            get;
            set;
        }

        public string MenuHeaderBG_Position
        {
            get;
            set;
        }

        public string MenuHeaderBG_Shade
        {
            get;
            set;
        }

        public string MenuHeaderFontColor
        {
            get;
            set;
        }

        /// <summary>
        /// A bold setting kept as a string, as are the other FontBold members.
        /// </summary>
        public string MenuHeaderFontBold
        {
            get;
            set;
        }

        public string MenuHeaderAlign
        {
            get;
            set;
        }

        public string MenuHeaderHeight
        {
            get;
            set;
        }

        public string MenuHeaderIndent
        {
            get;
            set;
        }

        public string MenuBoxOutlineType
        {
            get;
            set;
        }

        public string MenuBoxContentColor
        {
            get;
            set;
        }

        public string MenuSectionSpacing
        {
            get;
            set;
        }

        public string MenuItemAlign
        {
            get;
            set;
        }

        public string MenuItemPadding
        {
            get;
            set;
        }

        public string MenuItemIndent
        {
            get;
            set;
        }

        public string MenuItemFontColor
        {
            get;
            set;
        }

        public string MenuItemFontBold
        {
            get;
            set;
        }

        public string MenuItemUnderline
        {
            get;
            set;
        }

        public string MenuItemHoverBGColor
        {
            get;
            set;
        }

        public string MenuItemHoverFontColor
        {
            get;
            set;
        }

        public string MenuItemTransparent
        {
            get;
            set;
        }

        /// <summary>
        /// Free-text name, so nothing here requires it to be unique or non-empty.
        /// </summary>
        public string ThemeName
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so null stays distinct from 0. DeptMenuID, MenuID and BackgroundLayout are the
        /// only nullable ints among the early members.
        /// </summary>
        public int? DeptMenuID
        {
            get;
            set;
        }

        public int? MenuID
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable int, so an absent layout is null rather than 0.
        /// </summary>
        public int? BackgroundLayout
        {
            get;
            set;
        }

        public string MenuSectionPosition
        {
            get;
            set;
        }

        /// <summary>
        /// A show setting stored as a string, like TopFrameShow.
        /// </summary>
        public string MenuFrameShow
        {
            get;
            set;
        }

        public string DeptMenuOverride
        {
            get;
            set;
        }

        public string MenuHeaderBulletSpacing
        {
            get;
            set;
        }

        public string MenuItemBulletSpacing
        {
            get;
            set;
        }

        public string TopMenuIndent
        {
            get;
            set;
        }

        public string TopMenuPadding
        {
            get;
            set;
        }

        public string TopMenuAlign
        {
            get;
            set;
        }

        public string TopMenuBulletSpacing
        {
            get;
            set;
        }

        public string TopMenuFont
        {
            get;
            set;
        }

        public string TopMenuFontSize
        {
            get;
            set;
        }

        public string TopMenuEffect
        {
            get;
            set;
        }

        public string TopMenuBGColor
        {
            get;
            set;
        }

        public string TopMenuBG_Position
        {
            get;
            set;
        }

        public string TopMenuBG_Shade
        {
            get;
            set;
        }

        public string TopMenuFontColor
        {
            get;
            set;
        }

        public string TopMenuFontBold
        {
            get;
            set;
        }

        public string TopMenuFontAlign
        {
            get;
            set;
        }

        public string TopMenuHoverEffect
        {
            get;
            set;
        }

        public string TopMenuHoverBGColor
        {
            get;
            set;
        }

        public string TopMenuHoverBG_Position
        {
            get;
            set;
        }

        public string TopMenuHoverBG_Shade
        {
            get;
            set;
        }

        public string TopMenuHoverFontColor
        {
            get;
            set;
        }

        public string TopMenuItemBulletSpacing
        {
            get;
            set;
        }

        public string TopMenuItemAlign
        {
            get;
            set;
        }

        public string TopMenuItemPadding
        {
            get;
            set;
        }

        public string TopMenuItemBGColor
        {
            get;
            set;
        }

        public string TopMenuItemFontColor
        {
            get;
            set;
        }

        public string TopMenuItemFontBold
        {
            get;
            set;
        }

        public string TopMenuItemUnderline
        {
            get;
            set;
        }

        public string TopMenuItemHoverBGColor
        {
            get;
            set;
        }

        public string TopMenuItemHoverFontColor
        {
            get;
            set;
        }

        public string TopMenuBarEffect
        {
            get;
            set;
        }

        public string TopMenuBarBGColor
        {
            get;
            set;
        }

        public string TopMenuBarBG_Position
        {
            get;
            set;
        }

        public string TopMenuBarBG_Shade
        {
            get;
            set;
        }

        public string TopMenuBarFontColor
        {
            get;
            set;
        }

        public string TopMenuBarBorderColor
        {
            get;
            set;
        }

        public string TopMenuBarSectionWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Bottom padding is a string, while AppHeaderTopPadding further down is a byte, so the two
        /// paddings are held in different forms.
        /// </summary>
        public string AppHeaderBottomPadding
        {
            get;
            set;
        }

        public string TextEditorUIColor
        {
            get;
            set;
        }

        public string SiteAlign
        {
            get;
            set;
        }

        public string SiteBackgroundColor
        {
            get;
            set;
        }

        public string SiteBackgroundImage
        {
            get;
            set;
        }

        public string SiteBackgroundImageRepeat
        {
            get;
            set;
        }

        public string OptionsHeaderBackgroundColor
        {
            get;
            set;
        }

        public string OptionsHeaderColor
        {
            get;
            set;
        }

        /// <summary>
        /// The only nullable int among the Site members; the others are strings.
        /// </summary>
        public int? SiteSideBorders
        {
            get;
            set;
        }

        public string SiteBackgroundPosition
        {
            get;
            set;
        }

        /// <summary>
        /// A byte, so it can only hold 0 to 255, and an unset value is 0.
        /// </summary>
        public byte MenuFrameTopSpacing
        {
            get;
            set;
        }

        /// <summary>
        /// A byte with the same 0 to 255 range as MenuFrameTopSpacing.
        /// </summary>
        public byte ContentFrameTopSpacing
        {
            get;
            set;
        }

        public string LogoVAlign
        {
            get;
            set;
        }

        /// <summary>
        /// Free text; nothing here parses it into separate colours.
        /// </summary>
        public string CustomColors
        {
            get;
            set;
        }

        /// <summary>
        /// Primary and secondary colours are strings, while their Lum values below are separate
        /// nullable bytes.
        /// </summary>
        public string PrimaryColor
        {
            get;
            set;
        }

        public string SecondaryColor
        {
            get;
            set;
        }

        /// <summary>
        /// A byte, so it can only hold 0 to 255, and a theme with no version set reads as 0.
        /// </summary>
        public byte ThemeVersion
        {
            get;
            set;
        }

        /// <summary>
        /// A bool, so it is false unless set.
        /// </summary>
        public bool PinLeftMenu
        {
            get;
            set;
        }

        /// <summary>
        /// A nullable byte: either null or a value from 0 to 255. It is stored apart from
        /// PrimaryColor, and nothing here keeps the two in step.
        /// </summary>
        public byte? PrimaryColorLum
        {
            get;
            set;
        }

        /// <summary>
        /// Same form as PrimaryColorLum, paired by name with SecondaryColor.
        /// </summary>
        public byte? SecondaryColorLum
        {
            get;
            set;
        }

        /// <summary>
        /// A byte from 0 to 255, unlike the string AppHeaderBottomPadding.
        /// </summary>
        public byte AppHeaderTopPadding
        {
            get;
            set;
        }

        /// <summary>
        /// A bool that is false until assigned.
        /// </summary>
        public bool TopFrameCompact
        {
            get;
            set;
        }

        /// <summary>
        /// A byte, so the padding is limited to 0 to 255 and is 0 when unset.
        /// </summary>
        public byte TopFrameGraphicPadding
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Assignment record. ThemeID is a required int, while UserID, DeptMenuID and MenuID are
    /// nullable, so an entry can leave any of them unset.
    /// </summary>
    public class ThemeActive
    {

        public int ID { get; set; }

        public int ThemeID { get; set; }

        /// <summary>
        /// Nullable, so an assignment can have no user. This differs from Theme.UserID, which is a
        /// plain int.
        /// </summary>
        public int? UserID { get; set; }

        public int? DeptMenuID { get; set; }

        /// <summary>
        /// A bool that is false unless set.
        /// </summary>
        public bool DefaultTheme { get; set; }

        /// <summary>
        /// Nullable like DeptMenuID, so null stays distinct from 0.
        /// </summary>
        public int? MenuID { get; set; }
    }
}
