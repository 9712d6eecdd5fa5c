/*
 * A reduced view of a full theme. ThemeService.CurrentSimpleTheme fills it from a command plus
 * four app settings and the font list, and ThemeService.ChangeSimpleTheme maps it back onto the
 * full theme. FileUploads writes uploaded file names into it.
 */
using System.Collections.Generic;

namespace BrinoTor.Core.Models
{
    public class SimpleTheme
    {
        public int ThemeID { get; set; }

        public byte ThemeVersion { get; set; }
        public string Font { get; set; }
        /// <summary>
        /// Kept as text; ChangeSimpleTheme copies it unchanged into three font size fields of the
        /// full theme.
        /// </summary>
        public string FontSize { get; set; }
        public bool FixedWidth { get; set; }
        public string SiteWidth { get; set; }
        public string TopFrameHeight { get; set; }
        public string TopMenuHeight { get; set; }
        public bool HeaderGradient { get; set; }
        public string HeaderBorderColor { get; set; }
        public string SiteBGColor { get; set; }
        public string SiteBGImage { get; set; }
        public string SiteBGPosition { get; set; }
        public string TopFrameBGImage { get; set; }
        public string TopFrameColor { get; set; }
        public string TopFrameGraphic { get; set; }
        public bool TopFrameBGAlignCenter { get; set; }
        public string TopFrameEffect { get; set; }

        public string PrimaryColor { get; set; }
        public string SecondaryColor { get; set; }

        public string CustomColors { get; set; }

        public bool TopFrameCompact { get; set; }
        /// <summary>
        /// Subtracted once per side from each frame height when the top frame graphic is resized.
        /// </summary>
        public byte TopFrameGraphicPadding { get; set; }

        public IEnumerable<Font> SystemFonts { get; set; }

        /// <summary>
        /// FileUploads sets this after it has already resized a new top frame graphic, so
        /// ChangeSimpleTheme skips resizing it again.
        /// </summary>
        public bool NewTopFrameGraphic { get; set; }
    }
}
