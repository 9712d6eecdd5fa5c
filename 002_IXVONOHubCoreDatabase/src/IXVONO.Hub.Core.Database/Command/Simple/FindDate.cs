/*
 * Asks the server for its current date and time, and getNow returns the stored scalar as a
 * DateTime.
 */
using System;
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command.Simple
{
	public class FindDate : BaseScalarCommand
	{
		public override SqlParameter[] getParameters()
		{
			return new SqlParameter[] { };
		}

		public override string getQuery()
		{
			return "SELECT GETDATE() as NOW;";
		}

		public DateTime getNow()
		{
			return this.Get<DateTime>();
		}
	}
}
