/*
 * Reads Value from #Counter as a scalar; Counter() unboxes it to int, which throws if the table is
 * empty and the value is null.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command.Simple
{
    public class FindCounter : BaseScalarCommand
    {
        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            return @"SELECT Value from #Counter;";
        }

        public int Counter()
        {
            return Get<int>();
        }
    }
}
