/*
 * Deletes the API key with the given ID. It derives from BaseCoreNonQueryCommand and defines no
 * Result, so no row comes back. An ID that matches nothing deletes zero rows, and the DELETE
 * itself raises no error for that.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.APIKeys
{
    public class RemoveAPIKey : BaseCoreNonQueryCommand
    {
        protected int ID;

        public RemoveAPIKey(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;

            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("@ID", ID) };
        }

        public override string getQuery()
        {
            return @"DELETE FROM
                        APIKey
                     WHERE
                        ID=@ID";
        }
    }
}
