/*
 * Keeps the raw scalar result and marks success; Get unboxes it, so T must match the stored type
 * exactly.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command
{
    public abstract class BaseScalarCommand : BaseCommand, IScalar
    {
        protected object value;

        public void setValue(object value)
        {
            this.value = value;
            Success();
        }

        public T Get<T>()
        {
            return (T)value;
        }
    }
}
