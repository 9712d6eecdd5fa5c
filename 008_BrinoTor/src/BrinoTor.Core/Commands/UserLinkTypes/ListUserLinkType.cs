/*
 * Reads every UserLinkType row with no filter and no ORDER BY, so the database decides the row
 * order.
 */
using System.Collections.Generic;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinkTypes
{
    public class ListUserLinkType : BaseCoreCommand
    {
        public ListUserLinkType(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {            };
        }

        public override string getQuery()
        {
            return @"SELECT
                        LinkTypeID,
                        LinkType,
                        LinkOrder
                    FROM
                        UserLinkType";
        }

        /// <summary>
        /// Lazy: a new model is built for each row as the caller enumerates, and enumerating again
        /// walks results() again.
        /// </summary>
        public IEnumerable<UserLinkType> Result()
        {
            foreach (var row in this.results())
            {
                var model = new UserLinkType();
                model.From(this);
                yield return model;
            }
        }
    }
}
