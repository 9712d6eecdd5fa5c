/*
 * Pairs an open connection with its transaction and, at Dispose, commits or rolls back depending
 * on whether complete was called. Dispose also closes both.
 */
using System;
using System.Data.SqlClient;

namespace MivoTor.Database.Repository
{
    public class TransactionScope : IScope
    {
        protected SqlTransaction transaction;
        protected SqlConnection connection;
        protected bool success = false;
        protected bool isDisposed = false;

        public TransactionScope(SqlTransaction transaction, SqlConnection connection)
        {
            this.transaction = transaction;
            this.connection = connection;
        }

        public SqlTransaction sqlTransaction()
        {
            return transaction;
        }

        public SqlConnection sqlConnection()
        {
            return connection;
        }

        public void complete()
        {
            success = true;
        }

        public bool disposed()
        {
            return isDisposed;
        }

        public void Dispose()
        {
            // Set first, so that SQLServer.execute stops joining this scope even if Commit throws.
            isDisposed = true;
            // The nested using blocks dispose the transaction and then the connection, after
            // Commit or Rollback.
            using (connection)
            {
                using (transaction)
                {
                    if (success)
                    {
                        transaction.Commit();
                        Console.WriteLine("Commit");
                    }
                    else
                    {
                        transaction.Rollback();
                        Console.WriteLine("Rollback");
                    }
                }
            }
        }
    }
}
