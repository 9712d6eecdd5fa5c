/*
 * Creates the #Counter temp table, which lasts only as long as its connection; later counter
 * commands must therefore share that scope.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command.Simple
{
    public class CreateCounter : BaseNonQueryCommand
    {
        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            return @"CREATE TABLE #Counter (Value INT)";
        }
    }
}
