/*
 * Deletes the ThemesActive row with the given ID. The class supplies only the query and its one
 * parameter and has no Result method; deleting an ID that does not exist changes nothing.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class RemoveThemeActive : BaseCoreCommand
    {
        protected int ID;

        public RemoveThemeActive(ICoreRepository Repository, int ID)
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
                        ThemesActive
                     WHERE
                        ID=@ID";
        }
    }
}
