/*
 * Logs database commands that pass through an intercepted call. Before the call proceeds, it
 * writes a debug line with the command's type and its SQL flattened to one line. If the call
 * fails, it logs the error message and rethrows the exception.
 */
using Castle.DynamicProxy;
using MivoTor.Database.Command;
using Serilog;

namespace BrinoTor.Core.Interceptors
{
    public class CommandExecutionLogger : IInterceptor
    {
        public ILogger Logger { get; set; }

        public void Intercept(IInvocation invocation)
        {
            // This cast runs before the method name is checked, so every intercepted call needs an
            // IDatabaseCommand as its first argument.
            var command = (IDatabaseCommand)invocation.Arguments[0];
            switch (invocation.Method.Name)
            {
                // Calls with any other method name skip Proceed, so their target is not run.
                case nameof(ICoreRepository.execute):

                    Logger.Debug($"Executing: {command.GetType()} SQL: {PrepareSQL(command)}");
                    try
                    {
                        invocation.Proceed();
                    }
                    catch (System.Exception e)
                    {
                        Logger.Error(e.Message);
                        throw;
                    }
                    break;
            }
        }
        private string PrepareSQL(IDatabaseCommand command)
        {
            var query = command.getQuery();
            query = System.Text.RegularExpressions.Regex.Replace(query, @"\r\n", " ");
            query = query.Replace("\t", " ");
            // This loops because one Replace pass only shortens runs of spaces: three spaces
            // become two.
            while (query.IndexOf("  ") >= 0)
            {
                query = query.Replace("  ", " ");
            }
            foreach (System.Data.SqlClient.SqlParameter param in command.getParamters())
            {
                query = query.Replace(param.ParameterName, "'" + param.Value?.ToString() + "'");
            }
            return query;
        }
    }
}
