/*
 * Loads one theme by ThemeID as a SimpleTheme, or returns null when no theme has that ID. The
 * query renames several columns with AS and replaces NULL image and colour text with empty
 * strings. It also folds nine header and menu columns into a single HeaderGradient flag.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.SimpleThemes
{
    public class FindSimpleTheme : BaseCoreCommand
    {
        protected int ThemeID;

        public FindSimpleTheme(ICoreRepository Repository, int ThemeID)
        {
            this.Repository = Repository;
            this.ThemeID = ThemeID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("@ThemeID", ThemeID) };
        }

        public override string getQuery()
        {
            // Because of ISNULL(..., ''), SiteBGImage, TopFrameBGImage, TopFrameGraphic and
            // CustomColors never arrive as NULL. The AS aliases are the names the result row
            // carries, so code reading the row must use them, not the table column names.
            // HeaderGradient is 1 only when all nine comparisons hold. One different value, or a
            // NULL in any of the nine columns, makes the condition not true, so the ELSE branch
            // gives 0.
            return @"SELECT 
                        ThemeID,
                        ThemeVersion,
                        Font,
                        FontSize,
                        HeaderBorderColor,
                        SiteBackgroundColor,
                        ISNULL(SiteBackgroundImage, '') AS SiteBGImage,
                        SiteBackgroundPosition AS SiteBGPosition,
                        ISNULL(TopFrameBG_Graphic, '') AS TopFrameBGImage,
                        TopFrameColor,
                        ISNULL(TopFrameGraphic, '') AS TopFrameGraphic,
                        TopFrameBGGraphicPosition,
                        TopFrameEffect,
                        PrimaryColor,
                        SecondaryColor,
                        ISNULL(CustomColors,'') AS CustomColors,
                        TopFrameCompact,
                        TopFrameGraphicPadding,
                        CASE
                            WHEN (
                                HeaderEffect = '2' AND
                                HeaderBG_Shade = '2' AND
                                HeaderBG_Position = 'top' AND
                                MenuHeaderEffect = '2' AND
                                MenuHeaderBG_Shade = '2' AND
                                MenuHeaderBG_Position = 'top' AND
                                TopMenuEffect = '2' AND
                                TopMenuBG_Shade = '2' AND
                                TopMenuBG_Position = 'top'
                            )
                            THEN
                                1
                            ELSE
                                0
                        END AS HeaderGradient
                     FROM 
                        Themes                     
                    WHERE 
                        ThemeID = @ThemeID;";
        }

        public SimpleTheme Result()
        {
            SimpleTheme Theme = new SimpleTheme();
            // With no matching ThemeID the loop body never runs and null is returned; otherwise
            // the first row is used.
            foreach (int index in results())
            {
                Theme.From(this);
                return Theme;
            }
            return null;
        }
    }
}
