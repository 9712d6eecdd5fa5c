-- BrinoTor's database: the tables its commands use and the rows it needs to start.
-- start.sh runs it through the SQL Server stand-in (stubs/SqlServer) on a fresh database, then sets AppSetting 'Drive'.

CREATE TABLE APIKey (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ClientName nvarchar(100) NOT NULL,
    Credential uniqueidentifier NOT NULL DEFAULT NEWID(),
    Reserved bit NOT NULL DEFAULT 0
);

CREATE TABLE AppSetting (
    Name nvarchar(50) NOT NULL PRIMARY KEY,
    Value nvarchar(max) NULL
);

CREATE TABLE Font (
    FontID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FontFace nvarchar(100) NOT NULL
);

CREATE TABLE Person (
    PersonID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FirstName nvarchar(100) NOT NULL,
    LastName nvarchar(100) NOT NULL,
    Email nvarchar(255) NOT NULL,
    Picture nvarchar(255) NULL
);

CREATE TABLE UserProfile (
    UserID int NOT NULL PRIMARY KEY,
    PersonID int NOT NULL
);

CREATE TABLE StoryBar (
    ID int NOT NULL PRIMARY KEY,
    Display bit NOT NULL,
    Rows tinyint NOT NULL,
    UserID int NOT NULL,
    LastModified datetime NOT NULL
);

CREATE TABLE Story (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StoryBarID int NOT NULL,
    StoryTypeID int NOT NULL,
    StoryStatusID int NOT NULL,
    UserID int NOT NULL,
    LastModified datetime NOT NULL,
    Title nvarchar(255) NOT NULL,
    Image nvarchar(255) NULL,
    Video nvarchar(255) NULL,
    AlternateText nvarchar(255) NULL,
    MetaDescription nvarchar(max) NULL,
    Link nvarchar(255) NULL,
    Target nvarchar(50) NOT NULL,
    ClickTotal int NOT NULL DEFAULT 0
);

CREATE TABLE StoryOrder (
    StoryBarID int NOT NULL,
    StoryID int NOT NULL,
    Ordinal int NOT NULL,
    PRIMARY KEY (StoryBarID, StoryID)
);

CREATE TABLE StoryStatus (
    ID int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL
);

CREATE TABLE UserStoryView (
    StoryID int NOT NULL,
    UserID int NOT NULL,
    ViewDate datetime NOT NULL,
    PRIMARY KEY (StoryID, UserID)
);

CREATE TABLE StatusIcons (
    IconID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IconName nvarchar(100) NULL,
    IconGraphic nvarchar(255) NULL,
    IconDisplay nvarchar(100) NULL,
    IconOrderNum int NULL
);

CREATE TABLE StatusTracking (
    StatusTrackingID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IconID int NULL,
    UserID int NOT NULL,
    Comments nvarchar(300) NULL,
    StartTimeStamp datetime NULL,
    EndTimeStamp datetime NULL
);

CREATE TABLE UserLinks (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NULL,
    LinkDesc nvarchar(250) NOT NULL,
    Link nvarchar(max) NOT NULL,
    LinkTarget nvarchar(50) NOT NULL,
    LinkTypeID int NULL,
    LinkSubTypeId int NULL,
    MenuId int NULL,
    ItemId int NULL,
    ContentId int NULL,
    DateCreated datetime NULL
);

CREATE TABLE UserLinkType (
    LinkTypeID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LinkType nvarchar(100) NOT NULL,
    LinkOrder int NULL
);

-- DefaultTheme is '1'/'0' text (read as a string), not bit.
CREATE TABLE ThemesActive (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ThemeID int NOT NULL,
    UserID int NULL,
    DeptMenuId int NULL,
    DefaultTheme char(1) NULL,
    MenuId int NULL
);

CREATE TABLE Themes (
    ThemeID int NOT NULL PRIMARY KEY,
    Body nvarchar(max) NULL,
    Font nvarchar(max) NULL,
    Link nvarchar(max) NULL,
    SubMenu nvarchar(max) NULL,
    MenuBody nvarchar(max) NULL,
    Menu nvarchar(max) NULL,
    TableWidth nvarchar(max) NULL,
    MenuBG_Graphic nvarchar(max) NULL,
    BodyBG_Graphic nvarchar(max) NULL,
    AppName nvarchar(max) NULL,
    UserID int NOT NULL,
    FontSize nvarchar(max) NULL,
    VisitedLink nvarchar(max) NULL,
    LinkUnderlines nvarchar(max) NULL,
    MenuOutlineColor nvarchar(max) NULL,
    HeaderPixels nvarchar(max) NULL,
    TopFrameColor nvarchar(max) NULL,
    TopFrameBG_Graphic nvarchar(max) NULL,
    HeaderBG_Graphic nvarchar(max) NULL,
    TopFrameGraphic nvarchar(max) NULL,
    HeaderBG_Position nvarchar(max) NULL,
    HeaderBG_Shade nvarchar(max) NULL,
    HeaderBorderColor nvarchar(max) NULL,
    HeaderFontColor nvarchar(max) NULL,
    HeaderEffect nvarchar(max) NULL,
    SubHeaderBG_Graphic nvarchar(max) NULL,
    SubHeaderBG_Position nvarchar(max) NULL,
    SubHeaderBG_Shade nvarchar(max) NULL,
    SubHeaderBorderColor nvarchar(max) NULL,
    SubHeaderFontColor nvarchar(max) NULL,
    SubHeaderLinkColor nvarchar(max) NULL,
    SubHeaderVisitedColor nvarchar(max) NULL,
    SubHeaderLinkHoverColor nvarchar(max) NULL,
    SubHeaderLinkUnderline nvarchar(max) NULL,
    SubHeaderEffect nvarchar(max) NULL,
    DeptBoxBG_Color nvarchar(max) NULL,
    DeptBoxBG_Graphic nvarchar(max) NULL,
    DeptBoxBG_Position nvarchar(max) NULL,
    DeptBoxBG_Shade nvarchar(max) NULL,
    DeptBoxBorder nvarchar(max) NULL,
    DeptBoxFontColor nvarchar(max) NULL,
    DeptBoxEffect nvarchar(max) NULL,
    AppHeaderFontColor nvarchar(max) NULL,
    AppHeaderLinkColor nvarchar(max) NULL,
    AppHeaderVisitedColor nvarchar(max) NULL,
    AppHeaderLinkHoverColor nvarchar(max) NULL,
    AppHeaderLinkUnderline nvarchar(max) NULL,
    AppHeaderBG_Position nvarchar(max) NULL,
    AppHeaderBG_Shade nvarchar(max) NULL,
    AppHeaderBG_Image nvarchar(max) NULL,
    AppHeaderBorder nvarchar(max) NULL,
    AppHeaderBorderColor nvarchar(max) NULL,
    AppHeaderEffect nvarchar(max) NULL,
    ContentBG nvarchar(max) NULL,
    ContentFontColor nvarchar(max) NULL,
    ContentLinkHoverColor nvarchar(max) NULL,
    ContentTextHighlight nvarchar(max) NULL,
    ContentTextInfo nvarchar(max) NULL,
    ContentTextError nvarchar(max) NULL,
    ContentTextRequired nvarchar(max) NULL,
    ContentTextIndexed nvarchar(max) NULL,
    BodyFontColor nvarchar(max) NULL,
    BodyLinkColor nvarchar(max) NULL,
    BodyVisitedColor nvarchar(max) NULL,
    BodyLinkHoverColor nvarchar(max) NULL,
    BodyLinkUnderline nvarchar(max) NULL,
    BodyEffect nvarchar(max) NULL,
    BodyBGGraphicPosition nvarchar(max) NULL,
    BodyBGGraphicAttachment nvarchar(max) NULL,
    TopFrameBG_Position nvarchar(max) NULL,
    TopFrameBG_Shade nvarchar(max) NULL,
    TopFrameFontColor nvarchar(max) NULL,
    TopFrameLinkColor nvarchar(max) NULL,
    TopFrameVisitedColor nvarchar(max) NULL,
    TopFrameLinkHoverColor nvarchar(max) NULL,
    TopFrameLinkUnderline nvarchar(max) NULL,
    TopFrameEffect nvarchar(max) NULL,
    TopFrameApplyLogo nvarchar(max) NULL,
    TopFrameLogoHeight nvarchar(max) NULL,
    TopFrameLogoWidth nvarchar(max) NULL,
    TopFrameShow nvarchar(max) NULL,
    TopFrameFont nvarchar(max) NULL,
    TopFrameFontSize nvarchar(max) NULL,
    TopFrameBGGraphicPosition nvarchar(max) NULL,
    TopFrameBGGraphicAttachment nvarchar(max) NULL,
    MenuEffect nvarchar(max) NULL,
    MenuFrameApplyLogo nvarchar(max) NULL,
    MenuFrameGraphic nvarchar(max) NULL,
    MenuFrameLogoHeight nvarchar(max) NULL,
    MenuFrameLogoWidth nvarchar(max) NULL,
    MenuFrameLogoAlign nvarchar(max) NULL,
    MenuFrameLogoPaddingTop nvarchar(max) NULL,
    MenuFrameLogoPaddingBottom nvarchar(max) NULL,
    MenuFrameLogoPaddingLeft nvarchar(max) NULL,
    MenuFrameLogoPaddingRight nvarchar(max) NULL,
    MenuFrameFont nvarchar(max) NULL,
    MenuFrameFontSize nvarchar(max) NULL,
    MenuFrameBGGraphicPosition nvarchar(max) NULL,
    MenuFrameBGGraphicAttachment nvarchar(max) NULL,
    MenuOuterPaddingTop nvarchar(max) NULL,
    MenuOuterPaddingBottom nvarchar(max) NULL,
    MenuOuterPaddingLeft nvarchar(max) NULL,
    MenuOuterPaddingRight nvarchar(max) NULL,
    MenuHeaderEffect nvarchar(max) NULL,
    MenuHeaderBGColor nvarchar(max) NULL,
    MenuHeaderBG_Position nvarchar(max) NULL,
    MenuHeaderBG_Shade nvarchar(max) NULL,
    MenuHeaderFontColor nvarchar(max) NULL,
    MenuHeaderFontBold nvarchar(max) NULL,
    MenuHeaderAlign nvarchar(max) NULL,
    MenuHeaderHeight nvarchar(max) NULL,
    MenuHeaderIndent nvarchar(max) NULL,
    MenuBoxOutlineType nvarchar(max) NULL,
    MenuBoxContentColor nvarchar(max) NULL,
    MenuSectionSpacing nvarchar(max) NULL,
    MenuItemAlign nvarchar(max) NULL,
    MenuItemPadding nvarchar(max) NULL,
    MenuItemIndent nvarchar(max) NULL,
    MenuItemFontColor nvarchar(max) NULL,
    MenuItemFontBold nvarchar(max) NULL,
    MenuItemUnderline nvarchar(max) NULL,
    MenuItemHoverBGColor nvarchar(max) NULL,
    MenuItemHoverFontColor nvarchar(max) NULL,
    MenuItemTransparent nvarchar(max) NULL,
    ThemeName nvarchar(max) NULL,
    DeptMenuId int NULL,
    MenuId int NULL,
    BackgroundLayout int NULL,
    MenuSectionPosition nvarchar(max) NULL,
    MenuFrameShow nvarchar(max) NULL,
    DeptMenuOverride nvarchar(max) NULL,
    MenuHeaderBulletSpacing nvarchar(max) NULL,
    MenuItemBulletSpacing nvarchar(max) NULL,
    TopMenuIndent nvarchar(max) NULL,
    TopMenuPadding nvarchar(max) NULL,
    TopMenuAlign nvarchar(max) NULL,
    TopMenuBulletSpacing nvarchar(max) NULL,
    TopMenuFont nvarchar(max) NULL,
    TopMenuFontSize nvarchar(max) NULL,
    TopMenuEffect nvarchar(max) NULL,
    TopMenuBGColor nvarchar(max) NULL,
    TopMenuBG_Position nvarchar(max) NULL,
    TopMenuBG_Shade nvarchar(max) NULL,
    TopMenuFontColor nvarchar(max) NULL,
    TopMenuFontBold nvarchar(max) NULL,
    TopMenuFontAlign nvarchar(max) NULL,
    TopMenuHoverEffect nvarchar(max) NULL,
    TopMenuHoverBGColor nvarchar(max) NULL,
    TopMenuHoverBG_Position nvarchar(max) NULL,
    TopMenuHoverBG_Shade nvarchar(max) NULL,
    TopMenuHoverFontColor nvarchar(max) NULL,
    TopMenuItemBulletSpacing nvarchar(max) NULL,
    TopMenuItemAlign nvarchar(max) NULL,
    TopMenuItemPadding nvarchar(max) NULL,
    TopMenuItemBGColor nvarchar(max) NULL,
    TopMenuItemFontColor nvarchar(max) NULL,
    TopMenuItemFontBold nvarchar(max) NULL,
    TopMenuItemUnderline nvarchar(max) NULL,
    TopMenuItemHoverBGColor nvarchar(max) NULL,
    TopMenuItemHoverFontColor nvarchar(max) NULL,
    TopMenuBarEffect nvarchar(max) NULL,
    TopMenuBarBGColor nvarchar(max) NULL,
    TopMenuBarBG_Position nvarchar(max) NULL,
    TopMenuBarBG_Shade nvarchar(max) NULL,
    TopMenuBarFontColor nvarchar(max) NULL,
    TopMenuBarBorderColor nvarchar(max) NULL,
    TopMenuBarSectionWidth nvarchar(max) NULL,
    AppHeaderBottomPadding nvarchar(max) NULL,
    TextEditorUIColor nvarchar(max) NULL,
    SiteAlign nvarchar(max) NULL,
    SiteBackgroundColor nvarchar(max) NULL,
    SiteBackgroundImage nvarchar(max) NULL,
    SiteBackgroundImageRepeat nvarchar(max) NULL,
    OptionsHeaderBackgroundColor nvarchar(max) NULL,
    OptionsHeaderColor nvarchar(max) NULL,
    SiteSideBorders int NULL,
    SiteBackgroundPosition nvarchar(max) NULL,
    MenuFrameTopSpacing tinyint NOT NULL,
    ContentFrameTopSpacing tinyint NOT NULL,
    LogoVAlign nvarchar(max) NULL,
    CustomColors nvarchar(max) NULL,
    PrimaryColor nvarchar(8) NULL,
    SecondaryColor nvarchar(8) NULL,
    ThemeVersion tinyint NOT NULL,
    PinLeftMenu bit NOT NULL,
    PrimaryColorLum tinyint NULL,
    SecondaryColorLum tinyint NULL,
    AppHeaderTopPadding tinyint NOT NULL,
    TopFrameCompact bit NOT NULL,
    TopFrameGraphicPadding tinyint NOT NULL
);

INSERT INTO StoryStatus (ID, Name) VALUES (1, N'Draft'), (2, N'Published');

-- Drive: the folder for updates and graphics; start.sh sets it to a folder of this machine.
INSERT INTO AppSetting (Name, Value) VALUES
    (N'Drive', N''),
    (N'FixedWidth', N'1'),
    (N'SiteWidth', N'1200'),
    (N'TopFrameHeight', N'100'),
    (N'TopMenuHeight', N'40'),
    (N'FrameLayout', N'3'),
    (N'IntranetRoot', N'http://127.0.0.1/'),
    (N'Version', N'1.0.0'),
    (N'LogLevel', N'2');

-- The client that signs its Bearer tokens with this credential (upper case), see README.
INSERT INTO APIKey (ClientName, Credential, Reserved) VALUES (N'storybar', '6F1C2E4A-8B3D-4C5E-9A7F-0B1C2D3E4F50', 0);

INSERT INTO UserLinkType (LinkType, LinkOrder) VALUES (N'Bookmark', 1);

-- Two editors, so that one can take a story bar over from the other.
INSERT INTO Person (FirstName, LastName, Email) VALUES (N'Site', N'Administrator', N'admin@example.com'), (N'Story', N'Editor', N'editor@example.com');
INSERT INTO UserProfile (UserID, PersonID) VALUES (1, 1), (2, 2);

-- The site's default theme: ThemesActive DefaultTheme '1', UserID 0, DeptMenuId 0. LogoVAlign is NULL (never set).
INSERT INTO Themes (ThemeID, UserID, ThemeVersion, Font, FontSize, HeaderBorderColor, SiteBackgroundColor, SiteBackgroundPosition,
    TopFrameColor, TopFrameBGGraphicPosition, TopFrameEffect, PrimaryColor, SecondaryColor, PrimaryColorLum, SecondaryColorLum,
    HeaderEffect, HeaderBG_Shade, HeaderBG_Position, MenuHeaderEffect, MenuHeaderBG_Shade, MenuHeaderBG_Position,
    TopMenuEffect, TopMenuBG_Shade, TopMenuBG_Position, LogoVAlign, ThemeName,
    MenuFrameTopSpacing, ContentFrameTopSpacing, AppHeaderTopPadding, TopFrameGraphicPadding, PinLeftMenu, TopFrameCompact)
VALUES (1, 0, 2, N'Arial', N'12px', N'#CCCCCC', N'#FFFFFF', N'top',
    N'#003366', N'1', N'1', N'#003366', N'#6699CC', 20, 60,
    N'1', N'2', N'top', N'1', N'2', N'top',
    N'1', N'2', N'top', NULL, N'Default',
    0, 0, 0, 5, 0, 0);

INSERT INTO ThemesActive (ThemeID, UserID, DeptMenuId, DefaultTheme, MenuId) VALUES (1, 0, 0, '1', 0);
