/*
 * Reads the site-wide default theme as a SimpleTheme. The query takes no parameters and joins
 * Themes to the ThemesActive row marked default whose userID and deptMenuID are both 0. getQuery
 * supplies the SQL and getParamters an empty parameter set. Result fills a model from the first
 * item results() yields, or returns null when there is none.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.SimpleThemes
{
    public class CurrentSimpleTheme : BaseCoreCommand
    {
        protected int ThemeID;

        public CurrentSimpleTheme(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[]
            {
            };
        }

        public override string getQuery()
        {
            // ISNULL turns nullable image and colour columns into empty strings, so the model sees
            // '' rather than NULL for them. HeaderGradient is 1 only when all nine header, menu
            // header and top menu settings match at once: effect '2', shade '2' and position
            // 'top'. For example, a TopMenuBG_Position of 'bottom' with the rest matching gives 0.
            return

 @"SELECT 
                        t.ThemeID,
                        ThemeVersion,
                        Font,
                        FontSize,
                        HeaderBorderColor,
                        SiteBackgroundColor,
                        ISNULL(SiteBackgroundImage, '') AS SiteBackgroundImage,
                        SiteBackgroundPosition,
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
                        Themes t
                    INNER JOIN
                        ThemesActive ta ON ta.ThemeID = t.ThemeID AND ta.defaultTheme = '1'
                             AND ta.userID = 0 AND ta.deptMenuID = 0    
                    ;";

        }

        /// <summary>
        /// Only the first item is used. The query has no ORDER BY, so if several default rows
        /// match, the SQL does not fix which one comes first.
        /// </summary>
        public SimpleTheme Result()
        {


            var model = new SimpleTheme();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }
}
