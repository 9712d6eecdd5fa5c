/*
 * Marks commands that receive the affected-row count of a statement.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command
{
    public interface INonQuery
    {
        void setCount(int count);
    }
}
