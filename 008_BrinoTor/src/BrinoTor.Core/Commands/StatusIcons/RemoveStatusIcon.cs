/*
 * Deletes the StatusIcons row whose IconID matches the given ID. As a non-query command it has no
 * Result method and returns no model, and an ID with no matching row deletes nothing.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.StatusIcons
{
    public class RemoveStatusIcon : BaseCoreNonQueryCommand
    {
        protected int ID;

        public RemoveStatusIcon(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;
            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@ID", ID)
            };
        }

        public override string getQuery()
        {
            return @"DELETE FROM
                        StatusIcons
                     WHERE
                        IconID=@ID";
        }
    }
}
