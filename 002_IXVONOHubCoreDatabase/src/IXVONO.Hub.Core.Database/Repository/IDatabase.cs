/*
 * Runs a command on its own, or opens a scope around it for the caller.
 */
using IXVONO.Hub.Core.Database.Command;

namespace IXVONO.Hub.Core.Database.Repository
{
	public interface IDatabase
	{
		void execute(IDatabaseCommand adapter);

		IScope transact(IDatabaseCommand adapter);
	}
}
