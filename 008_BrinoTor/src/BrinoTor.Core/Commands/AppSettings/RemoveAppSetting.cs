/*
 * Deletes every setting row whose Name equals the given name and returns no data. A name with no
 * row deletes nothing, and the command defines no Result of its own.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.AppSettings
{
    public class RemoveAppSetting : BaseCoreNonQueryCommand
    {
        protected string Name;

        public RemoveAppSetting(ICoreRepository Repository, string Name)
        {
            this.Repository = Repository;

            this.Name = Name;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("@Name", Name) };
        }

        public override string getQuery()
        {
            return @"DELETE FROM
                        AppSetting
                     WHERE
                        Name=@Name";
        }
    }
}
