/*
 * Stores the affected-row count and marks the command successful, whatever the count is.
 */
namespace MivoTor.Database.Command
{
    public abstract class BaseNonQueryCommand : BaseCommand, INonQuery
    {
        protected int count;

        public void setCount(int count)
        {
            this.count = count;
            Success();
        }
    }
}
