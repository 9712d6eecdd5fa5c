/*
 * Reads Value from #Counter, and Counter unboxes the stored scalar as an int.
 */
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command.Simple
{
	public class FindCounter : BaseScalarCommand
	{
		public override SqlParameter[] getParameters()
		{
			return new SqlParameter[] { };
		}

		public override string getQuery()
		{
			return "SELECT Value from #Counter;";
		}

		/// <summary>
		/// The unboxing cast throws unless the stored object is a boxed int.
		/// </summary>
		public int Counter()
		{
			return this.Get<int>();
		}
	}
}
