/*
 * Contract for commands that receive an integer count after they run.
 */
namespace IXVONO.Hub.Core.Database.Command
{
	public interface INonQuery
	{
		void setCount(int count);

	}
}
