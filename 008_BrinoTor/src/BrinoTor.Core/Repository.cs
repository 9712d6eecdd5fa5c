/*
 * Exposes SQLServer's command execution and transactional scope through ICoreRepository, with both
 * methods forwarding unchanged to the base class; the Intercept attribute lets Autofac route calls
 * through CommandExecutionLogger.
 */
using BrinoTor.Core.Interceptors;
using Autofac.Extras.DynamicProxy;
using MivoTor.Database.Command;
using MivoTor.Database.Repository;

namespace BrinoTor.Core
{
    [Intercept(typeof(CommandExecutionLogger))]
    public class Repository : SQLServer, ICoreRepository
    {
        public Repository(string connectionString) : base(connectionString) {}

        public new void execute(IDatabaseCommand command)
        {
            base.execute(command);
        }

        public new IScope transact(IDatabaseCommand command)
        {
            return base.transact(command);
        }
    }
}
