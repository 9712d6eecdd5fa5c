/*
 * Deletes the UserLinkType with the given LinkTypeID as a non-query command; an ID with no row
 * deletes nothing. UserLinks rows of that type are left alone here, and RemoveUserLinksByLinkType
 * deletes them.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinkTypes
{
    public class RemoveUserLinkType : BaseCoreNonQueryCommand
    {
        protected int ID;
        
        public RemoveUserLinkType(ICoreRepository Repository, int ID)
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
            return @"DELETE FROM
                        UserLinkType
                     WHERE
                        LinkTypeID=@ID";
        }        
    }
}
