/*
 * Adds one to every row of #Counter and counts as successful only when exactly one row changed, so
 * it expects the table to hold a single row.
 */
using System;
using System.Data.SqlClient;

namespace MivoTor.Database.Command.Simple
{
    public class IncrementCounter : BaseCommand, INonQuery
    {
        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            return @"UPDATE #Counter SET Value = Value + 1";
        }

        public void setCount(int count)
        {
            if (count == 1) Success();
            Console.WriteLine(count);
        }
    }
}
