/*
 * Lists one user's links of a single link type, sorted by LinkDesc ascending. A row must match
 * both UserID and LinkTypeID.
 */
using System.Collections.Generic;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class ListUserLinksForUserByLinkType : BaseCoreCommand
    {
        protected int UserID { get; set; }
        protected int LinkTypeID { get; set; }

        public ListUserLinksForUserByLinkType(ICoreRepository Repository, int UserID, int LinkTypeID)
        {
            this.Repository = Repository;

            this.UserID = UserID;
            this.LinkTypeID = LinkTypeID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@UserID", this.UserID),
                new SqlParameter("@LinkTypeID", this.LinkTypeID)
            };
        }

        /// <summary>
        /// SQL Server ranks NULL lowest, so links with a NULL LinkDesc come first in this ascending
        /// sort.
        /// </summary>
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
                        UserID=@UserID
                    AND 
                        LinkTypeID=@LinkTypeID
                    ORDER BY
                        LinkDesc ASC";
        }

        /// <summary>
        /// Lazy: each row becomes a new UserLink only when enumerated, and enumerating again
        /// restarts the walk over results().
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
