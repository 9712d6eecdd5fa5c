/*
 * Lists every link that belongs to one user, filtered by UserID and with no ORDER BY, so the
 * database decides the row order.
 */
using System.Collections.Generic;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class ListUserLinksForUser : BaseCoreCommand
    {

        protected int UserID { get; set; }

        public ListUserLinksForUser(ICoreRepository Repository, int UserID)
        {
            this.Repository = Repository;

            this.UserID = UserID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@UserID", this.UserID)
            };
        }

        public override string getQuery()
        {
            return @"SELECT 
                        ID,
                        UserID,
                        LinkDesc,
                        Link,
                        LinkTarget,
                        LinkTypeID,
                        LinkSubTypeId,
                        MenuId,
                        ItemId,
                        ContentId,
                        DateCreated
                    FROM
                        UserLinks
                    WHERE
                        UserID=@UserID";
        }

        /// <summary>
        /// Yields a fresh UserLink for each row as the caller enumerates. No matching rows gives an
        /// empty sequence, and BaseController.APIResponse turns that into a 204 response.
        /// </summary>
        public IEnumerable<UserLink> Result()
        {
            foreach (var row in this.results())
            {
                var model = new UserLink();
                model.From(this);
                yield return model;
            }
        }
    }
}
