/*
 * Creates an empty, session-scoped temporary table #Counter with one integer column, and needs no
 * parameters.
 */
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command.Simple
{
	public class CreateCounter : BaseNonQueryCommand
	{
		public override SqlParameter[] getParameters()
		{
			return new SqlParameter[] { };
		}

		public override string getQuery()
		{
			return "CREATE TABLE #Counter (Value INT)";
		}
	}
}
