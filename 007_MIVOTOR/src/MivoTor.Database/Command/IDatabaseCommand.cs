/*
 * Contract the repositories run: the SQL text, its parameters, and whether a result arrived.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command
{
    public interface IDatabaseCommand
    {
        string getQuery();

        SqlParameter[] getParamters();

        bool isSuccess();
    }
}
