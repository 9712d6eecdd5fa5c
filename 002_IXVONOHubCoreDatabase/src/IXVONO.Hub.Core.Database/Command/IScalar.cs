/*
 * Contract for commands that receive one result object.
 */
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command
{
	public interface IScalar
	{
		void setValue(object value);
	}
}
