using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using BrinoTor.Core.Models;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple class for holding metadata validations for ChangeAppSetting from
    /// the API Controller
    /// </summary>
    public class ChangeAppSettingMetaData {
        /// <summary>
        /// The name of the App Setting.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        /// <summary>
        /// The value of the App Setting.
        /// </summary>
        [Required]
        public string Value { get; set; }
    }

    /// <summary>
    /// A validation model class for ChangeAppSetting from the
    /// API Controller
    /// </summary>
    [MetadataType(typeof(ChangeAppSettingMetaData))]
    public class ChangeAppSettingValidation : AppSetting { }

    /// <summary>
    /// The attributes below are matched by property name to the SimpleTheme properties that
    /// ChangeSimpleThemeValidation inherits. A renamed property silently loses its validation.
    /// </summary>
    public class ChangeSimpleThemeMetaData {
        /// <summary>
        /// The Unique Identifier of a SimpleTheme record within the MivoTor
        /// database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int ThemeID { get; set; }

        /// <summary>
        /// The Version of the SimpleTheme record.
        /// </summary>
        [Required]
        public string ThemeVersion { get; set; }

        /// <summary>
        /// The Font Family for the SimpleTheme.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Font { get; set; }
        /// <summary>
        /// The Font Size for the SimpleTheme.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string FontSize { get; set; }
        /// <summary>
        /// Whether or not the SimpleTheme should display in a fixed width layout.
        /// </summary>
        [Required]
        public bool FixedWidth { get; set; }
        /// <summary>
        /// The width of the Site in pixels or an empty string for 100%.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SiteWidth { get; set; }
        /// <summary>
        /// The Theme Top Frame Height in pixels, rems, etc.
        /// </summary>
        [Required]
        public string TopFrameHeight { get; set; }
        /// <summary>
        /// Whether or not the SimpleTheme Header should have a gradient.
        /// </summary>
        [Required]
        public bool HeaderGradient { get; set; }
        /// <summary>
        /// The border color of the header.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string HeaderBorderColor { get; set; }
        /// <summary>
        ///  The BG Color of the site.
        /// </summary>
        [Required]
        [StringLength(16)]
        public string SiteBGColor { get; set; }
        /// <summary>
        ///  The BG Position of the BG image of the site.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string SiteBGPosition { get; set; }
        /// <summary>
        /// The Top Frame Color of the site.
        /// </summary>
        [Required]
        public string TopFrameColor { get; set; }
        /// <summary>
        /// Whether or not the Top Frame has a centered BG.
        /// </summary>
        [Required]
        public bool TopFrameBGAlignCenter { get; set; }
        /// <summary>
        ///  The Top Frame BG effect.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string TopFrameEffect { get; set; }
        /// <summary>
        /// The Primary Color of the site.
        /// </summary>
        [StringLength(8)]
        public string PrimaryColor { get; set; }
        /// <summary>
        /// The Secondary Color of the site.
        /// </summary>
        [Required]
        [StringLength(8)]
        public string SecondaryColor { get; set; }
        /// <summary>
        /// Whether or not the header displays as a compact header.
        /// </summary>
        [Required]
        public bool TopFrameCompact { get; set; }
        /// <summary>
        /// The graphic padding for the TopFrame.
        /// </summary>
        [Required]
        public byte TopFrameGraphicPadding { get; set; }
    }

    /// <summary>
    /// This empty subclass only exists to carry the metadata, so the model binder validates the
    /// SimpleTheme fields against ChangeSimpleThemeMetaData.
    /// </summary>
    [MetadataType(typeof(ChangeSimpleThemeMetaData))]
    public class ChangeSimpleThemeValidation : SimpleTheme { }
}
