/*
 * Looks up a single UserLinkType by its LinkTypeID.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinkTypes
{
    public class FindUserLinkType : BaseCoreCommand
    {
        protected int ID;

        public FindUserLinkType(ICoreRepository Repository, int ID)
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
                        LinkTypeID,
                        LinkType,
                        LinkOrder
                    FROM
                        UserLinkType
                    WHERE
                        LinkTypeID=@ID";
        }

        /// <summary>
        /// Returns null when no row matches, unlike the add and change commands, which return an
        /// unfilled model. If several rows match, only the first is used.
        /// </summary>
        public UserLinkType Result()
        {
            var model = new UserLinkType();
            foreach (var row in this.results())
            {
                model.From(this);
                return model;
            }

            return null;
        }
    }
}
