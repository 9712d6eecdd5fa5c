/*
 * Fetches the server's current time as a scalar; getNow unboxes the stored value, so that value
 * must be a boxed DateTime.
 */
using System;
using System.Data.SqlClient;

namespace MivoTor.Database.Command.Simple
{
    public class FindDate : BaseScalarCommand
    {
        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            return @"SELECT GETDATE() as NOW;";
        }

        public DateTime getNow()
        {
            return Get<DateTime>();
        }
    }
}
