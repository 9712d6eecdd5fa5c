/*
 * Declares theme operations: loading and saving a full Theme or the current SimpleTheme, two
 * helpers that work on colour strings, and attaching uploaded files to a SimpleTheme.
 */
using BrinoTor.Core.Models;
using System.Web;

namespace BrinoTor.Core
{
    public interface IThemeService
    {
        Theme FindTheme(int ThemeID);
        Theme ChangeTheme(Theme model);
        bool ChangeSimpleTheme(SimpleTheme simple);
        SimpleTheme CurrentSimpleTheme();
        float Luminosity(string color);
        string OffsetColor(string color, double correctionFactor);
        SimpleTheme FileUploads(HttpFileCollectionBase files, SimpleTheme theme);
    }
}
