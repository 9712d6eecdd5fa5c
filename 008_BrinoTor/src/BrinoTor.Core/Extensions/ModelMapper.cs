/*
 * Copies one data record into domain model objects. Each overload of From takes a model instance
 * that the caller has already created, reads named columns from an IDataTable through Get<T>, and
 * writes the values onto the model's properties, so this code fills objects but never creates
 * them. Columns that may be empty are checked first with IsNull, and a null column leaves the
 * property unassigned, so it keeps whatever value the model already held. A few overloads convert
 * values on the way in, turning text or integer codes into booleans, and some properties are
 * filled from columns with different names. The class has no fields, so no state is shared between
 * calls.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using System;
using System.Diagnostics.CodeAnalysis;

namespace BrinoTor.Core.Extensions {
	/// <summary>
	/// Holds only static extension methods, one From overload per model type. C# chooses the
	/// overload from the compile-time type of the receiver, so model.From(table) runs the mapping
	/// for the declared type of the model variable. Every overload returns void and changes only
	/// the model passed in.
	/// </summary>
	public static class ModelMapper {
		/// <summary>
		/// Reads all four APIKey columns with no null checks, so ID, ClientName, Credential and
		/// Reserved are fetched on every call. Credential must be a value Get can return as a Guid,
		/// and Reserved one it can return as a bool.
		/// </summary>
		public static void From(this APIKey model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.ClientName = command.Get<string>("ClientName");
			model.Credential = command.Get<Guid>("Credential");
			model.Reserved = command.Get<bool>("Reserved");
		}

		/// <summary>
		/// Name and Value are both requested as strings. This overload does not convert Value, so
		/// the setting arrives as the text that Get returns.
		/// </summary>
		public static void From(this AppSetting model, IDataTable command) {
			model.Name = command.Get<string>("Name");
			model.Value = command.Get<string>("Value");
		}

		/// <summary>
		/// A font row supplies only an integer key and a face name, and both are read without null
		/// checks.
		/// </summary>
		public static void From(this Font model, IDataTable command) {
			model.FontID = command.Get<int>("FontID");
			model.FontFace = command.Get<string>("FontFace");
		}

		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this Person model, IDataTable command) {
			model.FirstName = command.Get<string>("FirstName");
			model.LastName = command.Get<string>("LastName");
			model.Email = command.Get<string>("Email");
			// Picture is the only optional column here. When it is null, Picture is not assigned:
			// a new object keeps its default value, and an object reused for another row keeps the
			// earlier picture.
			if (!command.IsNull("Picture")) {
				model.Picture = command.Get<string>("Picture");
			}
		}

		/// <summary>
		/// The model's ID comes from the IconID column, not from a column named ID, so any query
		/// whose rows go through this overload must return IconID. Every other field is optional
		/// and is assigned only when its column is not null.
		/// </summary>
		public static void From(this StatusIcon model, IDataTable command) {
			model.ID = command.Get<int>("IconID");
			if(!command.IsNull("IconName")) {
				model.IconName = command.Get<string>("IconName");
			}
			if(!command.IsNull("IconGraphic")) {
				model.IconGraphic = command.Get<string>("IconGraphic");
			}
			if(!command.IsNull("IconDisplay")) {
				model.IconDisplay = command.Get<string>("IconDisplay");
			}
			// IconOrderNum is requested as an int. When the column is null the property is not
			// reset to zero; it simply keeps its previous value.
			if(!command.IsNull("IconOrderNum")) {
				model.IconOrderNum = command.Get<int>("IconOrderNum");
			}
		}

		/// <summary>
		/// Reads all fourteen story columns unconditionally, so a null in any of them goes straight
		/// to Get with no IsNull check in between.
		/// </summary>
		public static void From(this Story model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.StoryBarID = command.Get<int>("StoryBarID");
			model.StoryTypeID = command.Get<int>("StoryTypeID");
			model.StoryStatusID = command.Get<int>("StoryStatusID");
			model.UserID = command.Get<int>("UserID");
			model.LastModified = command.Get<DateTime>("LastModified");
			model.Title = command.Get<string>("Title");
			// Image, Video, AlternateText, MetaDescription, Link and Target are requested as
			// strings with no IsNull test, unlike the optional text fields in the later overloads.
			model.Image = command.Get<string>("Image");
			model.Video = command.Get<string>("Video");
			model.AlternateText = command.Get<string>("AlternateText");
			model.MetaDescription = command.Get<string>("MetaDescription");
			model.Link = command.Get<string>("Link");
			model.Target = command.Get<string>("Target");
			// ClickTotal is requested as an int, so its value must fit in the 32-bit signed range.
			model.ClickTotal = command.Get<int>("ClickTotal");
		}

		/// <summary>
		/// The attribute again only silences an analyzer suggestion. The first fourteen assignments
		/// repeat the Story overload column for column, so any change to the story columns has to
		/// be made in both overloads.
		/// </summary>
		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this UserStory model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.StoryBarID = command.Get<int>("StoryBarID");
			model.StoryTypeID = command.Get<int>("StoryTypeID");
			model.StoryStatusID = command.Get<int>("StoryStatusID");
			model.UserID = command.Get<int>("UserID");
			model.LastModified = command.Get<DateTime>("LastModified");
			model.Title = command.Get<string>("Title");
			model.Image = command.Get<string>("Image");
			model.Video = command.Get<string>("Video");
			model.AlternateText = command.Get<string>("AlternateText");
			model.MetaDescription = command.Get<string>("MetaDescription");
			model.Link = command.Get<string>("Link");
			model.Target = command.Get<string>("Target");
			model.ClickTotal = command.Get<int>("ClickTotal");
			// ViewDate is the only guarded field in this class that has an explicit else. A null
			// column sets ViewDate to null instead of leaving it alone, so an object reused for a
			// second row cannot carry over the first row's view date. Assigning null here requires
			// ViewDate to be a nullable type.
			if(!command.IsNull("ViewDate")) {
				model.ViewDate = command.Get<DateTime>("ViewDate");
			}
			else {
				model.ViewDate = null;
			}
		}

		/// <summary>
		/// Display is requested as a bool and Rows as a byte, so the Rows value Get returns lies
		/// between 0 and 255.
		/// </summary>
		public static void From(this StoryBar model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.Display = command.Get<bool>("Display");
			model.Rows = command.Get<byte>("Rows");
			model.UserID = command.Get<int>("UserID");
			model.LastModified = command.Get<DateTime>("LastModified");
		}

		/// <summary>
		/// This overload reads no ID column. The row is described by the StoryBarID and StoryID
		/// pair, together with an integer Ordinal.
		/// </summary>
		public static void From(this StoryOrder model, IDataTable command) {
			model.StoryBarID = command.Get<int>("StoryBarID");
			model.StoryID = command.Get<int>("StoryID");
			model.Ordinal = command.Get<int>("Ordinal");
		}

		public static void From(this StoryStatus model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.Name = command.Get<string>("Name");
		}

		/// <summary>
		/// ViewDate is read here without an IsNull test, unlike in the UserStory overload, so this
		/// method does not handle a null view date.
		/// </summary>
		public static void From(this UserStoryView model, IDataTable command) {
			model.StoryID = command.Get<int>("StoryID");
			model.UserID = command.Get<int>("UserID");
			model.ViewDate = command.Get<DateTime>("ViewDate");
		}

		/// <summary>
		/// ID, LinkDesc, Link and LinkTarget are read unconditionally, and every other column is
		/// guarded. UserID is optional, so a link row with no user leaves the model's UserID as it
		/// was.
		/// </summary>
		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this UserLink model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			if(!command.IsNull("UserID")) {
				model.UserID = command.Get<int>("UserID");
			}
			model.LinkDesc = command.Get<string>("LinkDesc");
			model.Link = command.Get<string>("Link");
			model.LinkTarget = command.Get<string>("LinkTarget");
			if(!command.IsNull("LinkTypeID")) {
				model.LinkTypeID = command.Get<int>("LinkTypeID");
			}
			if(!command.IsNull("LinkSubTypeId")) {
				// These columns use the Id spelling (LinkSubTypeId, MenuId, ItemId, ContentId).
				// The string literals must match the column names the data source returns, not the
				// way the properties are spelled.
				model.LinkSubTypeId = command.Get<int>("LinkSubTypeId");
			}
			if(!command.IsNull("MenuId")) {
				model.MenuId = command.Get<int>("MenuId");
			}
			if(!command.IsNull("ItemId")) {
				model.ItemId = command.Get<int>("ItemId");
			}
			if(!command.IsNull("ContentId")) {
				model.ContentId = command.Get<int>("ContentId");
			}
			// DateCreated is requested as a DateTime only when present, so a missing creation date
			// leaves the property at its earlier value.
			if(!command.IsNull("DateCreated")) {
				model.DateCreated = command.Get<DateTime>("DateCreated");
			}
		}

		/// <summary>
		/// The model's ID is taken from the LinkTypeID column, the same column name that the
		/// UserLink overload reads into its LinkTypeID property.
		/// </summary>
		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this UserLinkType model, IDataTable command) {
			model.ID = command.Get<int>("LinkTypeID");
			model.LinkType = command.Get<string>("LinkType");
			// LinkOrder is optional and requested as an int. A null order leaves the property
			// untouched rather than setting it to zero.
			if(!command.IsNull("LinkOrder")) {
				model.LinkOrder = command.Get<int>("LinkOrder");
			}
		}

		/// <summary>
		/// Three fields here take their values from columns with different names: ID comes from
		/// StatusTrackingID, Start from StartTimeStamp and End from EndTimeStamp.
		/// </summary>
		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this UserStatus model, IDataTable command) {
			model.ID = command.Get<int>("StatusTrackingID");
			// IconID is optional in this overload, whereas the StatusIcon overload reads its own
			// IconID column without a check.
			if(!command.IsNull("IconID")) {
				model.IconID = command.Get<int>("IconID");
			}
			model.UserID = command.Get<int>("UserID");
			model.Comments = command.Get<string>("Comments");
			// Start and End are each assigned only when their column is present. A record with a
			// start time but no end time therefore leaves End untouched, which on a new object
			// means its default value.
			if(!command.IsNull("StartTimeStamp")) {
				model.Start = command.Get<DateTime>("StartTimeStamp");
			}
			if(!command.IsNull("EndTimeStamp")) {
				model.End = command.Get<DateTime>("EndTimeStamp");
			}
		}

		/// <summary>
		/// ThemeID is always read, and UserID, DeptMenuId and MenuId are optional. The DeptMenuId
		/// and MenuId columns feed properties spelled DeptMenuID and MenuID.
		/// </summary>
		public static void From(this ThemeActive model, IDataTable command) {
			model.ID = command.Get<int>("ID");
			model.ThemeID = command.Get<int>("ThemeID");
			if(!command.IsNull("UserID")) {
				model.UserID = command.Get<int>("UserID");
			}
			if(!command.IsNull("DeptMenuId")) {
				model.DeptMenuID = command.Get<int>("DeptMenuId");
			}
			// DefaultTheme is requested as a string and compared with "1" using ordinary ordinal
			// string equality. "1" gives true, while "0", "true", " 1" or "01" all give false. The
			// column is not checked with IsNull first.
			model.DefaultTheme = (command.Get<string>("DefaultTheme") == "1");
			if(!command.IsNull("MenuId")) {
				model.MenuID = command.Get<int>("MenuId");
			}
		}

		/// <summary>
		/// Fills a smaller theme model from a subset of the columns that the full Theme overload
		/// reads. Every column except ThemeID and HeaderGradient is checked with IsNull first.
		/// </summary>
		public static void From(this SimpleTheme model, IDataTable command) {
			model.ThemeID = command.Get<int>("ThemeID");
			if(!command.IsNull("ThemeVersion")) {
				// ThemeVersion is requested as a byte, so the value lies between 0 and 255, and a
				// null column leaves the previous version in place.
				model.ThemeVersion = command.Get<byte>("ThemeVersion");
			}
			if(!command.IsNull("Font")) {
				model.Font = command.Get<string>("Font");
			}
			if(!command.IsNull("FontSize")) {
				model.FontSize = command.Get<string>("FontSize");
			}
			if(!command.IsNull("HeaderBorderColor")) {
				model.HeaderBorderColor = command.Get<string>("HeaderBorderColor");
			}
			// The SiteBackground columns go into SiteBG-prefixed properties here, whereas the
			// Theme overload stores them under their full SiteBackground names.
			if(!command.IsNull("SiteBackgroundColor")) {
				model.SiteBGColor = command.Get<string>("SiteBackgroundColor");
			}
			if(!command.IsNull("SiteBackgroundImage")) {
				model.SiteBGImage = command.Get<string>("SiteBackgroundImage");
			}
			if(!command.IsNull("SiteBackgroundPosition")) {
				model.SiteBGPosition = command.Get<string>("SiteBackgroundPosition");
			}
			if(!command.IsNull("TopFrameBGImage")) {
				model.TopFrameBGImage = command.Get<string>("TopFrameBGImage");
			}
			if(!command.IsNull("TopFrameColor")) {
				model.TopFrameColor = command.Get<string>("TopFrameColor");
			}
			if(!command.IsNull("TopFrameGraphic")) {
				model.TopFrameGraphic = command.Get<string>("TopFrameGraphic");
			}
			if(!command.IsNull("TopFrameEffect")) {
				model.TopFrameEffect = command.Get<string>("TopFrameEffect");
			}
			if(!command.IsNull("PrimaryColor")) {
				model.PrimaryColor = command.Get<string>("PrimaryColor");
			}
			if(!command.IsNull("SecondaryColor")) {
				model.SecondaryColor = command.Get<string>("SecondaryColor");
			}
			if(!command.IsNull("CustomColors")) {
				model.CustomColors = command.Get<string>("CustomColors");
			}
			// TopFrameCompact is requested as a bool and TopFrameGraphicPadding as a byte, with
			// the same types the Theme overload uses for these columns.
			if(!command.IsNull("TopFrameCompact")) {
				model.TopFrameCompact = command.Get<bool>("TopFrameCompact");
			}
			if(!command.IsNull("TopFrameGraphicPadding")) {
				model.TopFrameGraphicPadding = command.Get<byte>("TopFrameGraphicPadding");
			}
			if(!command.IsNull("TopFrameBGGraphicPosition")) {
				// TopFrameBGGraphicPosition is reduced to a flag. TopFrameBGAlignCenter becomes
				// true only when the column text is exactly "5", so "5 " or "05" give false, and a
				// null column leaves the flag as it was. The Theme overload keeps this same column
				// as raw text.
				model.TopFrameBGAlignCenter = (command.Get<string>("TopFrameBGGraphicPosition") == "5");
			}
			// HeaderGradient is requested as an int without a null check, and only the value 1
			// gives true; 0, 2 or -1 all give false.
			model.HeaderGradient = (command.Get<int>("HeaderGradient") == 1);
		}
		
		/// <summary>
		/// Copies the full theme row. Apart from ThemeID and UserID, every column is read only when
		/// it is not null, so a sparse row leaves the matching properties at their previous values.
		/// Most properties are text, even those named for sizes, paddings or bold settings; only a
		/// few are requested as int, byte or bool.
		/// </summary>
		[SuppressMessage("ReSharper", "InvertIf")]
		public static void From(this Theme model, IDataTable command) {
			// ThemeID is read unconditionally, before any of the optional columns.
			model.ThemeID = command.Get<int>("ThemeID");
			if(!command.IsNull("Body")) {
				model.Body = command.Get<string>("Body");
			}
			if(!command.IsNull("Font")) {
				model.Font = command.Get<string>("Font");
			}
			if(!command.IsNull("Link")) {
				model.Link = command.Get<string>("Link");
			}
			if(!command.IsNull("SubMenu")) {
				model.SubMenu = command.Get<string>("SubMenu");
			}
			if(!command.IsNull("MenuBody")) {
				model.MenuBody = command.Get<string>("MenuBody");
			}
			if(!command.IsNull("Menu")) {
				model.Menu = command.Get<string>("Menu");
			}
			if(!command.IsNull("TableWidth")) {
				model.TableWidth = command.Get<string>("TableWidth");
			}
			// The underscore forms such as MenuBG_Graphic and BodyBG_Graphic appear the same way
			// in the column strings and in the property names.
			if(!command.IsNull("MenuBG_Graphic")) {
				model.MenuBG_Graphic = command.Get<string>("MenuBG_Graphic");
			}
			if(!command.IsNull("BodyBG_Graphic")) {
				model.BodyBG_Graphic = command.Get<string>("BodyBG_Graphic");
			}
			if(!command.IsNull("AppName")) {
				model.AppName = command.Get<string>("AppName");
			}
			// UserID is read without a null check in the middle of the optional columns. It and
			// ThemeID are the only unconditional reads in this overload.
			model.UserID = command.Get<int>("UserID");
			if(!command.IsNull("FontSize")) {
				model.FontSize = command.Get<string>("FontSize");
			}
			if(!command.IsNull("VisitedLink")) {
				model.VisitedLink = command.Get<string>("VisitedLink");
			}
			if(!command.IsNull("LinkUnderlines")) {
				model.LinkUnderlines = command.Get<string>("LinkUnderlines");
			}
			if(!command.IsNull("MenuOutlineColor")) {
				model.MenuOutlineColor = command.Get<string>("MenuOutlineColor");
			}
			// HeaderPixels is kept as a string like the other size columns, so this method does no
			// numeric parsing of it.
			if(!command.IsNull("HeaderPixels")) {
				model.HeaderPixels = command.Get<string>("HeaderPixels");
			}
			if(!command.IsNull("TopFrameColor")) {
				model.TopFrameColor = command.Get<string>("TopFrameColor");
			}
			if(!command.IsNull("TopFrameBG_Graphic")) {
				model.TopFrameBG_Graphic = command.Get<string>("TopFrameBG_Graphic");
			}
			if(!command.IsNull("HeaderBG_Graphic")) {
				model.HeaderBG_Graphic = command.Get<string>("HeaderBG_Graphic");
			}
			if(!command.IsNull("TopFrameGraphic")) {
				model.TopFrameGraphic = command.Get<string>("TopFrameGraphic");
			}
			if(!command.IsNull("HeaderBG_Position")) {
				model.HeaderBG_Position = command.Get<string>("HeaderBG_Position");
			}
			if(!command.IsNull("HeaderBG_Shade")) {
				model.HeaderBG_Shade = command.Get<string>("HeaderBG_Shade");
			}
			if(!command.IsNull("HeaderBorderColor")) {
				model.HeaderBorderColor = command.Get<string>("HeaderBorderColor");
			}
			if(!command.IsNull("HeaderFontColor")) {
				model.HeaderFontColor = command.Get<string>("HeaderFontColor");
			}
			if(!command.IsNull("HeaderEffect")) {
				model.HeaderEffect = command.Get<string>("HeaderEffect");
			}
			if(!command.IsNull("SubHeaderBG_Graphic")) {
				model.SubHeaderBG_Graphic = command.Get<string>("SubHeaderBG_Graphic");
			}
			if(!command.IsNull("SubHeaderBG_Position")) {
				model.SubHeaderBG_Position = command.Get<string>("SubHeaderBG_Position");
			}
			if(!command.IsNull("SubHeaderBG_Shade")) {
				model.SubHeaderBG_Shade = command.Get<string>("SubHeaderBG_Shade");
			}
			if(!command.IsNull("SubHeaderBorderColor")) {
				// The SubHeader columns follow the same pattern as the Header columns above: each
				// border, font, link, shade and effect value is optional and copied as text.
				model.SubHeaderBorderColor = command.Get<string>("SubHeaderBorderColor");
			}
			if(!command.IsNull("SubHeaderFontColor")) {
				model.SubHeaderFontColor = command.Get<string>("SubHeaderFontColor");
			}
			if(!command.IsNull("SubHeaderLinkColor")) {
				model.SubHeaderLinkColor = command.Get<string>("SubHeaderLinkColor");
			}
			if(!command.IsNull("SubHeaderVisitedColor")) {
				model.SubHeaderVisitedColor = command.Get<string>("SubHeaderVisitedColor");
			}
			if(!command.IsNull("SubHeaderLinkHoverColor")) {
				model.SubHeaderLinkHoverColor = command.Get<string>("SubHeaderLinkHoverColor");
			}
			if(!command.IsNull("SubHeaderLinkUnderline")) {
				model.SubHeaderLinkUnderline = command.Get<string>("SubHeaderLinkUnderline");
			}
			if(!command.IsNull("SubHeaderEffect")) {
				model.SubHeaderEffect = command.Get<string>("SubHeaderEffect");
			}
			// The DeptBox columns are all optional strings. A null colour, graphic, position,
			// shade, border, font colour or effect leaves the matching property unchanged.
			if(!command.IsNull("DeptBoxBG_Color")) {
				model.DeptBoxBG_Color = command.Get<string>("DeptBoxBG_Color");
			}
			if(!command.IsNull("DeptBoxBG_Graphic")) {
				model.DeptBoxBG_Graphic = command.Get<string>("DeptBoxBG_Graphic");
			}
			if(!command.IsNull("DeptBoxBG_Position")) {
				model.DeptBoxBG_Position = command.Get<string>("DeptBoxBG_Position");
			}
			if(!command.IsNull("DeptBoxBG_Shade")) {
				model.DeptBoxBG_Shade = command.Get<string>("DeptBoxBG_Shade");
			}
			if(!command.IsNull("DeptBoxBorder")) {
				model.DeptBoxBorder = command.Get<string>("DeptBoxBorder");
			}
			if(!command.IsNull("DeptBoxFontColor")) {
				model.DeptBoxFontColor = command.Get<string>("DeptBoxFontColor");
			}
			if(!command.IsNull("DeptBoxEffect")) {
				model.DeptBoxEffect = command.Get<string>("DeptBoxEffect");
			}
			// The AppHeader columns cover font, link, background, border and effect values, and
			// each is copied as text only when present.
			if(!command.IsNull("AppHeaderFontColor")) {
				model.AppHeaderFontColor = command.Get<string>("AppHeaderFontColor");
			}
			if(!command.IsNull("AppHeaderLinkColor")) {
				model.AppHeaderLinkColor = command.Get<string>("AppHeaderLinkColor");
			}
			if(!command.IsNull("AppHeaderVisitedColor")) {
				model.AppHeaderVisitedColor = command.Get<string>("AppHeaderVisitedColor");
			}
			if(!command.IsNull("AppHeaderLinkHoverColor")) {
				model.AppHeaderLinkHoverColor = command.Get<string>("AppHeaderLinkHoverColor");
			}
			if(!command.IsNull("AppHeaderLinkUnderline")) {
				model.AppHeaderLinkUnderline = command.Get<string>("AppHeaderLinkUnderline");
			}
			if(!command.IsNull("AppHeaderBG_Position")) {
				model.AppHeaderBG_Position = command.Get<string>("AppHeaderBG_Position");
			}
			if(!command.IsNull("AppHeaderBG_Shade")) {
				model.AppHeaderBG_Shade = command.Get<string>("AppHeaderBG_Shade");
			}
			if(!command.IsNull("AppHeaderBG_Image")) {
				model.AppHeaderBG_Image = command.Get<string>("AppHeaderBG_Image");
			}
			if(!command.IsNull("AppHeaderBorder")) {
				model.AppHeaderBorder = command.Get<string>("AppHeaderBorder");
			}
			if(!command.IsNull("AppHeaderBorderColor")) {
				model.AppHeaderBorderColor = command.Get<string>("AppHeaderBorderColor");
			}
			if(!command.IsNull("AppHeaderEffect")) {
				model.AppHeaderEffect = command.Get<string>("AppHeaderEffect");
			}
			// The Content columns hold the content area's background, font and text-state values,
			// all optional strings.
			if(!command.IsNull("ContentBG")) {
				model.ContentBG = command.Get<string>("ContentBG");
			}
			if(!command.IsNull("ContentFontColor")) {
				model.ContentFontColor = command.Get<string>("ContentFontColor");
			}
			if(!command.IsNull("ContentLinkHoverColor")) {
				model.ContentLinkHoverColor = command.Get<string>("ContentLinkHoverColor");
			}
			if(!command.IsNull("ContentTextHighlight")) {
				model.ContentTextHighlight = command.Get<string>("ContentTextHighlight");
			}
			if(!command.IsNull("ContentTextInfo")) {
				model.ContentTextInfo = command.Get<string>("ContentTextInfo");
			}
			if(!command.IsNull("ContentTextError")) {
				model.ContentTextError = command.Get<string>("ContentTextError");
			}
			if(!command.IsNull("ContentTextRequired")) {
				model.ContentTextRequired = command.Get<string>("ContentTextRequired");
			}
			if(!command.IsNull("ContentTextIndexed")) {
				model.ContentTextIndexed = command.Get<string>("ContentTextIndexed");
			}
			if(!command.IsNull("BodyFontColor")) {
				model.BodyFontColor = command.Get<string>("BodyFontColor");
			}
			if(!command.IsNull("BodyLinkColor")) {
				model.BodyLinkColor = command.Get<string>("BodyLinkColor");
			}
			if(!command.IsNull("BodyVisitedColor")) {
				model.BodyVisitedColor = command.Get<string>("BodyVisitedColor");
			}
			if(!command.IsNull("BodyLinkHoverColor")) {
				model.BodyLinkHoverColor = command.Get<string>("BodyLinkHoverColor");
			}
			if(!command.IsNull("BodyLinkUnderline")) {
				model.BodyLinkUnderline = command.Get<string>("BodyLinkUnderline");
			}
			if(!command.IsNull("BodyEffect")) {
				model.BodyEffect = command.Get<string>("BodyEffect");
			}
			// BodyBGGraphicPosition and BodyBGGraphicAttachment have no underscore, unlike the
			// nearby _Position columns, so column names in this method do not all follow one
			// pattern and must be checked one by one.
			if(!command.IsNull("BodyBGGraphicPosition")) {
				model.BodyBGGraphicPosition = command.Get<string>("BodyBGGraphicPosition");
			}
			if(!command.IsNull("BodyBGGraphicAttachment")) {
				model.BodyBGGraphicAttachment = command.Get<string>("BodyBGGraphicAttachment");
			}
			if(!command.IsNull("TopFrameBG_Position")) {
				model.TopFrameBG_Position = command.Get<string>("TopFrameBG_Position");
			}
			if(!command.IsNull("TopFrameBG_Shade")) {
				model.TopFrameBG_Shade = command.Get<string>("TopFrameBG_Shade");
			}
			if(!command.IsNull("TopFrameFontColor")) {
				model.TopFrameFontColor = command.Get<string>("TopFrameFontColor");
			}
			if(!command.IsNull("TopFrameLinkColor")) {
				model.TopFrameLinkColor = command.Get<string>("TopFrameLinkColor");
			}
			if(!command.IsNull("TopFrameVisitedColor")) {
				model.TopFrameVisitedColor = command.Get<string>("TopFrameVisitedColor");
			}
			if(!command.IsNull("TopFrameLinkHoverColor")) {
				model.TopFrameLinkHoverColor = command.Get<string>("TopFrameLinkHoverColor");
			}
			if(!command.IsNull("TopFrameLinkUnderline")) {
				model.TopFrameLinkUnderline = command.Get<string>("TopFrameLinkUnderline");
			}
			if(!command.IsNull("TopFrameEffect")) {
				model.TopFrameEffect = command.Get<string>("TopFrameEffect");
			}
			if(!command.IsNull("TopFrameApplyLogo")) {
				model.TopFrameApplyLogo = command.Get<string>("TopFrameApplyLogo");
			}
			if(!command.IsNull("TopFrameLogoHeight")) {
				model.TopFrameLogoHeight = command.Get<string>("TopFrameLogoHeight");
			}
			if(!command.IsNull("TopFrameLogoWidth")) {
				model.TopFrameLogoWidth = command.Get<string>("TopFrameLogoWidth");
			}
			if(!command.IsNull("TopFrameShow")) {
				model.TopFrameShow = command.Get<string>("TopFrameShow");
			}
			if(!command.IsNull("TopFrameFont")) {
				model.TopFrameFont = command.Get<string>("TopFrameFont");
			}
			if(!command.IsNull("TopFrameFontSize")) {
				model.TopFrameFontSize = command.Get<string>("TopFrameFontSize");
			}
			// TopFrameBGGraphicPosition is kept as raw text here. The SimpleTheme overload reads
			// the same column but turns it into a boolean by comparing it with "5".
			if(!command.IsNull("TopFrameBGGraphicPosition")) {
				model.TopFrameBGGraphicPosition = command.Get<string>("TopFrameBGGraphicPosition");
			}
			if(!command.IsNull("TopFrameBGGraphicAttachment")) {
				model.TopFrameBGGraphicAttachment = command.Get<string>("TopFrameBGGraphicAttachment");
			}
			if(!command.IsNull("MenuEffect")) {
				model.MenuEffect = command.Get<string>("MenuEffect");
			}
			if(!command.IsNull("MenuFrameApplyLogo")) {
				model.MenuFrameApplyLogo = command.Get<string>("MenuFrameApplyLogo");
			}
			if(!command.IsNull("MenuFrameGraphic")) {
				model.MenuFrameGraphic = command.Get<string>("MenuFrameGraphic");
			}
			if(!command.IsNull("MenuFrameLogoHeight")) {
				model.MenuFrameLogoHeight = command.Get<string>("MenuFrameLogoHeight");
			}
			if(!command.IsNull("MenuFrameLogoWidth")) {
				model.MenuFrameLogoWidth = command.Get<string>("MenuFrameLogoWidth");
			}
			if(!command.IsNull("MenuFrameLogoAlign")) {
				model.MenuFrameLogoAlign = command.Get<string>("MenuFrameLogoAlign");
			}
			// The four MenuFrameLogoPadding sides are separate optional string columns, so one
			// side can be present while the others keep their earlier values.
			if(!command.IsNull("MenuFrameLogoPaddingTop")) {
				model.MenuFrameLogoPaddingTop = command.Get<string>("MenuFrameLogoPaddingTop");
			}
			if(!command.IsNull("MenuFrameLogoPaddingBottom")) {
				model.MenuFrameLogoPaddingBottom = command.Get<string>("MenuFrameLogoPaddingBottom");
			}
			if(!command.IsNull("MenuFrameLogoPaddingLeft")) {
				model.MenuFrameLogoPaddingLeft = command.Get<string>("MenuFrameLogoPaddingLeft");
			}
			if(!command.IsNull("MenuFrameLogoPaddingRight")) {
				model.MenuFrameLogoPaddingRight = command.Get<string>("MenuFrameLogoPaddingRight");
			}
			if(!command.IsNull("MenuFrameFont")) {
				model.MenuFrameFont = command.Get<string>("MenuFrameFont");
			}
			if(!command.IsNull("MenuFrameFontSize")) {
				model.MenuFrameFontSize = command.Get<string>("MenuFrameFontSize");
			}
			if(!command.IsNull("MenuFrameBGGraphicPosition")) {
				model.MenuFrameBGGraphicPosition = command.Get<string>("MenuFrameBGGraphicPosition");
			}
			if(!command.IsNull("MenuFrameBGGraphicAttachment")) {
				model.MenuFrameBGGraphicAttachment = command.Get<string>("MenuFrameBGGraphicAttachment");
			}
			if(!command.IsNull("MenuOuterPaddingTop")) {
				model.MenuOuterPaddingTop = command.Get<string>("MenuOuterPaddingTop");
			}
			if(!command.IsNull("MenuOuterPaddingBottom")) {
				model.MenuOuterPaddingBottom = command.Get<string>("MenuOuterPaddingBottom");
			}
			if(!command.IsNull("MenuOuterPaddingLeft")) {
				model.MenuOuterPaddingLeft = command.Get<string>("MenuOuterPaddingLeft");
			}
			if(!command.IsNull("MenuOuterPaddingRight")) {
				model.MenuOuterPaddingRight = command.Get<string>("MenuOuterPaddingRight");
			}
			if(!command.IsNull("MenuHeaderEffect")) {
				model.MenuHeaderEffect = command.Get<string>("MenuHeaderEffect");
			}
			if(!command.IsNull("MenuHeaderBGColor")) {
				model.MenuHeaderBGColor = command.Get<string>("MenuHeaderBGColor");
			}
			if(!command.IsNull("MenuHeaderBG_Position")) {
				model.MenuHeaderBG_Position = command.Get<string>("MenuHeaderBG_Position");
			}
			if(!command.IsNull("MenuHeaderBG_Shade")) {
				model.MenuHeaderBG_Shade = command.Get<string>("MenuHeaderBG_Shade");
			}
			if(!command.IsNull("MenuHeaderFontColor")) {
				model.MenuHeaderFontColor = command.Get<string>("MenuHeaderFontColor");
			}
			// MenuHeaderFontBold is requested as a string, not a bool, so whatever text the column
			// holds is stored as it is.
			if(!command.IsNull("MenuHeaderFontBold")) {
				model.MenuHeaderFontBold = command.Get<string>("MenuHeaderFontBold");
			}
			if(!command.IsNull("MenuHeaderAlign")) {
				model.MenuHeaderAlign = command.Get<string>("MenuHeaderAlign");
			}
			if(!command.IsNull("MenuHeaderHeight")) {
				model.MenuHeaderHeight = command.Get<string>("MenuHeaderHeight");
			}
			if(!command.IsNull("MenuHeaderIndent")) {
				model.MenuHeaderIndent = command.Get<string>("MenuHeaderIndent");
			}
			if(!command.IsNull("MenuBoxOutlineType")) {
				model.MenuBoxOutlineType = command.Get<string>("MenuBoxOutlineType");
			}
			if(!command.IsNull("MenuBoxContentColor")) {
				model.MenuBoxContentColor = command.Get<string>("MenuBoxContentColor");
			}
			if(!command.IsNull("MenuSectionSpacing")) {
				model.MenuSectionSpacing = command.Get<string>("MenuSectionSpacing");
			}
			if(!command.IsNull("MenuItemAlign")) {
				model.MenuItemAlign = command.Get<string>("MenuItemAlign");
			}
			if(!command.IsNull("MenuItemPadding")) {
				model.MenuItemPadding = command.Get<string>("MenuItemPadding");
			}
			if(!command.IsNull("MenuItemIndent")) {
				model.MenuItemIndent = command.Get<string>("MenuItemIndent");
			}
			if(!command.IsNull("MenuItemFontColor")) {
				model.MenuItemFontColor = command.Get<string>("MenuItemFontColor");
			}
			if(!command.IsNull("MenuItemFontBold")) {
				model.MenuItemFontBold = command.Get<string>("MenuItemFontBold");
			}
			if(!command.IsNull("MenuItemUnderline")) {
				model.MenuItemUnderline = command.Get<string>("MenuItemUnderline");
			}
			if(!command.IsNull("MenuItemHoverBGColor")) {
				model.MenuItemHoverBGColor = command.Get<string>("MenuItemHoverBGColor");
			}
			if(!command.IsNull("MenuItemHoverFontColor")) {
				model.MenuItemHoverFontColor = command.Get<string>("MenuItemHoverFontColor");
			}
			if(!command.IsNull("MenuItemTransparent")) {
				model.MenuItemTransparent = command.Get<string>("MenuItemTransparent");
			}
			// ThemeName is optional, so a row without a name leaves the model's ThemeName
			// unchanged.
			if(!command.IsNull("ThemeName")) {
				model.ThemeName = command.Get<string>("ThemeName");
			}
			// DeptMenuId and MenuId are requested as ints and stored in DeptMenuID and MenuID,
			// matching the way the ThemeActive overload handles the same columns.
			if(!command.IsNull("DeptMenuId")) {
				model.DeptMenuID = command.Get<int>("DeptMenuId");
			}
			if(!command.IsNull("MenuId")) {
				model.MenuID = command.Get<int>("MenuId");
			}
			// BackgroundLayout is one of the few integer columns in this overload; a null layout
			// leaves the property as it was.
			if(!command.IsNull("BackgroundLayout")) {
				model.BackgroundLayout = command.Get<int>("BackgroundLayout");
			}
			if(!command.IsNull("MenuSectionPosition")) {
				model.MenuSectionPosition = command.Get<string>("MenuSectionPosition");
			}
			if(!command.IsNull("MenuFrameShow")) {
				model.MenuFrameShow = command.Get<string>("MenuFrameShow");
			}
			if(!command.IsNull("DeptMenuOverride")) {
				model.DeptMenuOverride = command.Get<string>("DeptMenuOverride");
			}
			if(!command.IsNull("MenuHeaderBulletSpacing")) {
				model.MenuHeaderBulletSpacing = command.Get<string>("MenuHeaderBulletSpacing");
			}
			if(!command.IsNull("MenuItemBulletSpacing")) {
				model.MenuItemBulletSpacing = command.Get<string>("MenuItemBulletSpacing");
			}
			if(!command.IsNull("TopMenuIndent")) {
				model.TopMenuIndent = command.Get<string>("TopMenuIndent");
			}
			if(!command.IsNull("TopMenuPadding")) {
				model.TopMenuPadding = command.Get<string>("TopMenuPadding");
			}
			if(!command.IsNull("TopMenuAlign")) {
				model.TopMenuAlign = command.Get<string>("TopMenuAlign");
			}
			if(!command.IsNull("TopMenuBulletSpacing")) {
				model.TopMenuBulletSpacing = command.Get<string>("TopMenuBulletSpacing");
			}
			// The TopMenu columns mirror the left-menu settings above (indent, padding, align,
			// font, colours, hover values), and each is optional text.
			if(!command.IsNull("TopMenuFont")) {
				model.TopMenuFont = command.Get<string>("TopMenuFont");
			}
			if(!command.IsNull("TopMenuFontSize")) {
				model.TopMenuFontSize = command.Get<string>("TopMenuFontSize");
			}
			if(!command.IsNull("TopMenuEffect")) {
				model.TopMenuEffect = command.Get<string>("TopMenuEffect");
			}
			if(!command.IsNull("TopMenuBGColor")) {
				model.TopMenuBGColor = command.Get<string>("TopMenuBGColor");
			}
			if(!command.IsNull("TopMenuBG_Position")) {
				model.TopMenuBG_Position = command.Get<string>("TopMenuBG_Position");
			}
			if(!command.IsNull("TopMenuBG_Shade")) {
				model.TopMenuBG_Shade = command.Get<string>("TopMenuBG_Shade");
			}
			if(!command.IsNull("TopMenuFontColor")) {
				model.TopMenuFontColor = command.Get<string>("TopMenuFontColor");
			}
			if(!command.IsNull("TopMenuFontBold")) {
				model.TopMenuFontBold = command.Get<string>("TopMenuFontBold");
			}
			if(!command.IsNull("TopMenuFontAlign")) {
				model.TopMenuFontAlign = command.Get<string>("TopMenuFontAlign");
			}
			if(!command.IsNull("TopMenuHoverEffect")) {
				model.TopMenuHoverEffect = command.Get<string>("TopMenuHoverEffect");
			}
			if(!command.IsNull("TopMenuHoverBGColor")) {
				model.TopMenuHoverBGColor = command.Get<string>("TopMenuHoverBGColor");
			}
			if(!command.IsNull("TopMenuHoverBG_Position")) {
				model.TopMenuHoverBG_Position = command.Get<string>("TopMenuHoverBG_Position");
			}
			if(!command.IsNull("TopMenuHoverBG_Shade")) {
				model.TopMenuHoverBG_Shade = command.Get<string>("TopMenuHoverBG_Shade");
			}
			if(!command.IsNull("TopMenuHoverFontColor")) {
				model.TopMenuHoverFontColor = command.Get<string>("TopMenuHoverFontColor");
			}
			if(!command.IsNull("TopMenuItemBulletSpacing")) {
				model.TopMenuItemBulletSpacing = command.Get<string>("TopMenuItemBulletSpacing");
			}
			if(!command.IsNull("TopMenuItemAlign")) {
				model.TopMenuItemAlign = command.Get<string>("TopMenuItemAlign");
			}
			if(!command.IsNull("TopMenuItemPadding")) {
				model.TopMenuItemPadding = command.Get<string>("TopMenuItemPadding");
			}
			if(!command.IsNull("TopMenuItemBGColor")) {
				model.TopMenuItemBGColor = command.Get<string>("TopMenuItemBGColor");
			}
			if(!command.IsNull("TopMenuItemFontColor")) {
				model.TopMenuItemFontColor = command.Get<string>("TopMenuItemFontColor");
			}
			if(!command.IsNull("TopMenuItemFontBold")) {
				model.TopMenuItemFontBold = command.Get<string>("TopMenuItemFontBold");
			}
			if(!command.IsNull("TopMenuItemUnderline")) {
				model.TopMenuItemUnderline = command.Get<string>("TopMenuItemUnderline");
			}
			if(!command.IsNull("TopMenuItemHoverBGColor")) {
				model.TopMenuItemHoverBGColor = command.Get<string>("TopMenuItemHoverBGColor");
			}
			if(!command.IsNull("TopMenuItemHoverFontColor")) {
				model.TopMenuItemHoverFontColor = command.Get<string>("TopMenuItemHoverFontColor");
			}
			// The TopMenuBar columns are optional strings for the bar's effect, background, font,
			// border and section width.
			if(!command.IsNull("TopMenuBarEffect")) {
				model.TopMenuBarEffect = command.Get<string>("TopMenuBarEffect");
			}
			if(!command.IsNull("TopMenuBarBGColor")) {
				model.TopMenuBarBGColor = command.Get<string>("TopMenuBarBGColor");
			}
			if(!command.IsNull("TopMenuBarBG_Position")) {
				model.TopMenuBarBG_Position = command.Get<string>("TopMenuBarBG_Position");
			}
			if(!command.IsNull("TopMenuBarBG_Shade")) {
				model.TopMenuBarBG_Shade = command.Get<string>("TopMenuBarBG_Shade");
			}
			if(!command.IsNull("TopMenuBarFontColor")) {
				model.TopMenuBarFontColor = command.Get<string>("TopMenuBarFontColor");
			}
			if(!command.IsNull("TopMenuBarBorderColor")) {
				model.TopMenuBarBorderColor = command.Get<string>("TopMenuBarBorderColor");
			}
			if(!command.IsNull("TopMenuBarSectionWidth")) {
				model.TopMenuBarSectionWidth = command.Get<string>("TopMenuBarSectionWidth");
			}
			// AppHeaderBottomPadding is requested as a string, while AppHeaderTopPadding further
			// down is requested as a byte, so the two paddings arrive as different types.
			if(!command.IsNull("AppHeaderBottomPadding")) {
				model.AppHeaderBottomPadding = command.Get<string>("AppHeaderBottomPadding");
			}
			if(!command.IsNull("TextEditorUIColor")) {
				model.TextEditorUIColor = command.Get<string>("TextEditorUIColor");
			}
			if(!command.IsNull("SiteAlign")) {
				model.SiteAlign = command.Get<string>("SiteAlign");
			}
			if(!command.IsNull("SiteBackgroundColor")) {
				model.SiteBackgroundColor = command.Get<string>("SiteBackgroundColor");
			}
			if(!command.IsNull("SiteBackgroundImage")) {
				model.SiteBackgroundImage = command.Get<string>("SiteBackgroundImage");
			}
			if(!command.IsNull("SiteBackgroundImageRepeat")) {
				model.SiteBackgroundImageRepeat = command.Get<string>("SiteBackgroundImageRepeat");
			}
			if(!command.IsNull("OptionsHeaderBackgroundColor")) {
				model.OptionsHeaderBackgroundColor = command.Get<string>("OptionsHeaderBackgroundColor");
			}
			if(!command.IsNull("OptionsHeaderColor")) {
				model.OptionsHeaderColor = command.Get<string>("OptionsHeaderColor");
			}
			// SiteSideBorders is requested as an int and not as a bool, so it can hold values
			// other than 0 and 1.
			if(!command.IsNull("SiteSideBorders")) {
				model.SiteSideBorders = command.Get<int>("SiteSideBorders");
			}
			if(!command.IsNull("SiteBackgroundPosition")) {
				model.SiteBackgroundPosition = command.Get<string>("SiteBackgroundPosition");
			}
			// MenuFrameTopSpacing and ContentFrameTopSpacing are requested as bytes, so each value
			// lies between 0 and 255.
			if(!command.IsNull("MenuFrameTopSpacing")) {
				model.MenuFrameTopSpacing = command.Get<byte>("MenuFrameTopSpacing");
			}
			if(!command.IsNull("ContentFrameTopSpacing")) {
				model.ContentFrameTopSpacing = command.Get<byte>("ContentFrameTopSpacing");
			}
			if(!command.IsNull("LogoVAlign")) {
				model.LogoVAlign = command.Get<string>("LogoVAlign");
			}
			// The remaining reads overlap the SimpleTheme overload: CustomColors, PrimaryColor,
			// SecondaryColor, ThemeVersion, TopFrameCompact and TopFrameGraphicPadding use the
			// same column names and types there.
			if(!command.IsNull("CustomColors")) {
				model.CustomColors = command.Get<string>("CustomColors");
			}
			if(!command.IsNull("PrimaryColor")) {
				model.PrimaryColor = command.Get<string>("PrimaryColor");
			}
			if(!command.IsNull("SecondaryColor")) {
				model.SecondaryColor = command.Get<string>("SecondaryColor");
			}
			if(!command.IsNull("ThemeVersion")) {
				model.ThemeVersion = command.Get<byte>("ThemeVersion");
			}
			if(!command.IsNull("PinLeftMenu")) {
				// PinLeftMenu is requested as a bool and assigned only when the column is not
				// null.
				model.PinLeftMenu = command.Get<bool>("PinLeftMenu");
			}
			// PrimaryColorLum and SecondaryColorLum are read from their own byte columns. This
			// method does not compute them from PrimaryColor or SecondaryColor.
			if(!command.IsNull("PrimaryColorLum")) {
				model.PrimaryColorLum = command.Get<byte>("PrimaryColorLum");
			}
			if(!command.IsNull("SecondaryColorLum")) {
				model.SecondaryColorLum = command.Get<byte>("SecondaryColorLum");
			}
			if(!command.IsNull("AppHeaderTopPadding")) {
				model.AppHeaderTopPadding = command.Get<byte>("AppHeaderTopPadding");
			}
			if(!command.IsNull("TopFrameCompact")) {
				model.TopFrameCompact = command.Get<bool>("TopFrameCompact");
			}
			// TopFrameGraphicPadding is requested as a byte, as in SimpleTheme, so its value lies
			// between 0 and 255.
			if(!command.IsNull("TopFrameGraphicPadding")) {
				model.TopFrameGraphicPadding = command.Get<byte>("TopFrameGraphicPadding");
			}
		}
	}
}
