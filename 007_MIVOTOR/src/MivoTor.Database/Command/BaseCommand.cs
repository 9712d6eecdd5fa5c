/*
 * Base for database commands: a subclass supplies the SQL text and its parameters, and its result
 * setter calls Success so that isSuccess then reports true.
 */
using System.Data.SqlClient;

namespace MivoTor.Database.Command
{
    public abstract class BaseCommand : IDatabaseCommand
    {
        public abstract string getQuery();

        public abstract SqlParameter[] getParamters();

        protected void Success()
        {
            success = true;
        }

        public bool isSuccess()
        {
            return success;
        }

        protected bool success = false;
    }
}
