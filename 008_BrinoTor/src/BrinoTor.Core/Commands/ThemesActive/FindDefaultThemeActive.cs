/*
 * Finds a ThemesActive row flagged as the default by binding true to @DefaultTheme, and maps it
 * into a ThemeActive.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class FindDefaultThemeActive : BaseCoreCommand
    {
        public FindDefaultThemeActive(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@DefaultTheme", true)
            };
        }

        public override string getQuery()
        {
            return @"SELECT *
                     FROM 
                        ThemesActive                       
                    WHERE 
                        DefaultTheme = @DefaultTheme;";

        }

        /// <summary>
        /// Only the first match is returned, and no ORDER BY decides which one when several rows
        /// are flagged. Null means no default row exists. Unlike CurrentSimpleTheme, this query
        /// applies no userID or deptMenuID filter.
        /// </summary>
        public ThemeActive Result()
        {


            var model = new ThemeActive();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }


}
