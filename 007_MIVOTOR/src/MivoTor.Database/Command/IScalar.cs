using System.Data.SqlClient;

namespace MivoTor.Database.Command
{
    /// <summary>
    /// Marks commands that receive a single result value as an object.
    /// </summary>
    public interface IScalar
    {
        void setValue(object value);
    }
}
