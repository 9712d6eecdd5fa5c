/*
 * Fetches one UserLinks row by its ID, with the same eleven columns that the list commands read.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class FindUserLink : BaseCoreCommand
    {
        protected int ID;

        public FindUserLink(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;
            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@ID", ID)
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
                        ID=@ID";
        }

        /// <summary>
        /// Returns null when the ID matches no row. Otherwise the model is filled from the first
        /// row only.
        /// </summary>
        public UserLink Result()
        {
            var model = new UserLink();
            foreach (var row in this.results())
            {
                model.From(this);
                return model;
            }

            return null;
        }
    }
}
