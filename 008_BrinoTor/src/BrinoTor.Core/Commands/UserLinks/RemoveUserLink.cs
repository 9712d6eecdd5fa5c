/*
 * Deletes the single UserLinks row with the given ID. It runs through BaseCoreCommand like the
 * query commands, and its DELETE produces no result rows.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class RemoveUserLink : BaseCoreCommand
    {
        protected int ID;
        
        public RemoveUserLink(ICoreRepository Repository, int ID)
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
                        UserLinks
                     WHERE
                        ID=@ID";
        }        
    }
}
