/*
 * Wraps any intercepted call with debug logs: the method, target and arguments before the call,
 * and the return value after it. Any exception is logged and rethrown.
 */
using Castle.DynamicProxy;
using Serilog;
using System.Linq;

namespace BrinoTor.Core.Interceptors
{
    public class InvocationLogger : IInterceptor
    {
        public ILogger Logger { get; set; }

        public void Intercept(IInvocation invocation)
        {
            // Null arguments are written as empty text.
            this.Logger.Debug($"Begin: calling method {invocation.Method.Name} on {invocation.InvocationTarget} with parameters {string.Join(", ", invocation.Arguments.Select(a => (a ?? "").ToString()).ToArray())}");
            try
            {
                invocation.Proceed();
            }
            catch (System.Exception e)
            {
                this.Logger.Error(e.Message);
                throw;
            }
            // Reached only when the call returned normally.
            this.Logger.Debug($"Done: result was {invocation.ReturnValue}.");
        }
    }
}
