/*
 * Logs each unhandled action exception through the injected Serilog logger, then defers to
 * HandleErrorAttribute, which renders the error view when custom errors are enabled.
 */
using Serilog;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class ViewErrorHandlingFilter : HandleErrorAttribute
    {
        public ILogger logger { get; set; }

        public override void OnException(ExceptionContext filterContext)
        {
            var error = filterContext.Exception;

            this.logger.Error(error, "Exception Encountered");

            // Base implementation will redirect user to internal error page.
            base.OnException(filterContext);
        }
    }
}
