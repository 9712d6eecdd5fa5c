/*
 * Runs commands against SQL Server inside a TransactionScope. When no live scope is stored,
 * execute opens its own connection and transaction, runs the command and commits on leaving.
 * transact opens a scope, runs the command and keeps the scope in a field so that later execute
 * calls join it until it is disposed. The caller must complete and dispose that scope. The
 * protected execute binds the query and parameters and dispatches by result interface.
 */
using System.Data;
using System.Data.SqlClient;
using IXVONO.Hub.Core.Database.Command;

namespace IXVONO.Hub.Core.Database.Repository
{
	public class SQLServer : IDatabase
	{
		protected string connectionString;

		/// <summary>
		/// Set by transact; execute runs inside it while it is not disposed.
		/// </summary>
		protected TransactionScope scope = null;

		public SQLServer(string connectionString)
		{
			this.connectionString = connectionString;
		}

		protected IDatabaseCommand execute(TransactionScope scope, IDatabaseCommand adapter)
		{
			// The command must carry the scope's transaction, because SqlClient rejects commands
			// on a connection with a pending transaction otherwise.
			using (SqlCommand command = new SqlCommand(adapter.getQuery(), scope.sqlConnection(), scope.sqlTransaction()))
			{
				addParameters(command, adapter);

				if (adapter is INonQuery)
				{
					executeNonQuery(command, adapter as INonQuery);
				}

				if (adapter is IDataTable)
				{
					executeDataTable(command, adapter as IDataTable);
				}

				if (adapter is IScalar)
				{
					executeScalar(command, adapter as IScalar);
				}
			}

			return adapter;
		}

		public void execute(IDatabaseCommand adapter)
		{
			if (scope == null || scope.disposed())
			{
				SqlConnection connection = new SqlConnection(this.connectionString);
				connection.Open();
				SqlTransaction transaction = connection.BeginTransaction();

				// If the command throws, complete is skipped, so Dispose rolls back and closes the
				// connection.
				using (TransactionScope scope = new TransactionScope(transaction, connection))
				{
					execute(scope, adapter);
					scope.complete();
				}
			}
			else
			{
				execute(scope, adapter);
			}
		}

		protected void addParameters(SqlCommand command, IDatabaseCommand adapter)
		{
			foreach (SqlParameter parameter in adapter.getParameters())
			{
				command.Parameters.Add(parameter);
			}
		}

		protected void executeNonQuery(SqlCommand command, INonQuery adapter)
		{
			adapter.setCount(command.ExecuteNonQuery());
		}

		protected void executeDataTable(SqlCommand command, IDataTable adapter)
		{
			SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
			DataTable dataTable = new DataTable();
			dataAdapter.Fill(dataTable);
			adapter.setData(dataTable);
		}

		protected void executeScalar(SqlCommand command, IScalar adapter)
		{
			adapter.setValue(command.ExecuteScalar());
		}

		public IScope transact(IDatabaseCommand adapter)
		{
			SqlConnection connection = new SqlConnection(this.connectionString);

			connection.Open();

			SqlTransaction transaction = connection.BeginTransaction();

			// Stored before running so that later execute calls reuse this connection and
			// transaction.
			scope = new TransactionScope(transaction, connection);

			try
			{
				execute(scope, adapter);
			}
			catch
			{
				// Without complete, Dispose rolls back and closes the connection before the
				// exception propagates.
				scope.Dispose();
				throw;
			}
			
			return scope;
		}
	}
}
