/*
 * Inserts one row holding the given value into the #Counter temp table; it counts as successful
 * only when exactly one row was affected.
 */
using System;
using System.Data.SqlClient;

namespace MivoTor.Database.Command.Simple
{
    public class AddCounter : BaseCommand, INonQuery
    {
        protected int value;

        public AddCounter(int value)
        {
            this.value = value;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[]
            {
                new SqlParameter("@value", value)
            };
        }

        public override string getQuery()
        {
            // #Counter is a session temp table, so CreateCounter must have run on the same
            // connection, for example within one transact scope.
            return @"INSERT INTO #Counter (Value) values (@value)";
        }

    	public void setCount(int count) 
    	{
            if (count == 1) Success();
            Console.WriteLine(count);
        }
    }
}
