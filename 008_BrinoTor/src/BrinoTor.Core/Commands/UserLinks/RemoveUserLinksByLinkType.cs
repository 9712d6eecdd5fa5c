/*
 * Deletes every UserLinks row with the given LinkTypeID, for all users at once; a type with no
 * links deletes nothing.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class RemoveUserLinksByLinkType : BaseCoreCommand
    {
        protected int LinkTypeID;
        
        public RemoveUserLinksByLinkType(ICoreRepository Repository, int LinkTypeID)
        {
            this.Repository = Repository;
            this.LinkTypeID = LinkTypeID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@LinkTypeID", LinkTypeID)
            };
        }

        public override string getQuery()
        {
            return @"DELETE FROM
                        UserLinks
                     WHERE
                        LinkTypeID=@LinkTypeID";
        }        
    }
}
