/*
 * Reads every row of StatusIcons with no filter and no ordering, yielding one StatusIcon for each
 * item that results() produces.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.StatusIcons
{
    public class ListStatusIcons : BaseCoreCommand
    {
        public ListStatusIcons(ICoreRepository Repository)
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
                        IconID,
                        IconName,
                        IconGraphic,
                        IconDisplay,
                        IconOrderNum
                    FROM
                        StatusIcons";
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates. A new StatusIcon is
        /// built for each item, so the yielded objects are distinct, and enumerating twice calls
        /// results() again.
        /// </summary>
        public IEnumerable<StatusIcon> Result()
        {




            foreach (int index in this.results())
            {
                var model = new StatusIcon();

                model.From(this);

                yield return model;

            }
        }

    }
}
