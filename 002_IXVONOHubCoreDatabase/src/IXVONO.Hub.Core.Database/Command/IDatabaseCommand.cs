/*
 * Contract every command meets: SQL text, its parameters, and a success flag.
 */
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command
{
	public interface IDatabaseCommand
	{
		string getQuery();

		SqlParameter[] getParameters();

		bool isSuccess();
	}
}
