/*
 * Lists every ThemesActive row with its six columns, unfiltered and unordered, as ThemeActive
 * models.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class ListThemeActive : BaseCoreCommand
    {
        public ListThemeActive(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
            };
        }

        public override string getQuery()
        {
            return @"SELECT
                        ID,
                        ThemeId,
                        UserId,
                        DeptMenuId,
                        DefaultTheme,
                        MenuId
                    FROM
                        ThemesActive";
        }

        /// <summary>
        /// This iterator calls results() only once enumeration begins and builds a fresh
        /// ThemeActive for each item. Enumerating the sequence again repeats the call rather than
        /// reusing earlier models.
        /// </summary>
        public IEnumerable<ThemeActive> Result()
        {




            foreach (int index in this.results())
            {
                var model = new ThemeActive();

                model.From(this);

                yield return model;

            }
        }

    }
}
