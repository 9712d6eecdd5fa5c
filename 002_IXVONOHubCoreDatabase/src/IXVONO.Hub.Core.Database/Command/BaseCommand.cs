/*
 * Base for commands that expose SQL text and parameters. Subclasses call Success after storing a
 * result, and isSuccess reports it.
 */
using System.Data.SqlClient;

namespace IXVONO.Hub.Core.Database.Command
{
	public abstract class BaseCommand : IDatabaseCommand
	{
		protected bool success = false;

		public abstract string getQuery();

		public abstract SqlParameter[] getParameters();

		protected void Success()
		{
			success = true;
		}

		public bool isSuccess()
		{
			return success;
		}
	}
}
