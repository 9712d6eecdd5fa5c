/*
 * Turns any unhandled action exception into a JSON body holding the exception message with status
 * 500, then logs the exception through an injected Serilog logger.
 */
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Logging;
using Serilog;
using System.ComponentModel.Design;
using System.Diagnostics.PerformanceData;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class ErrorHandlingFilter : HandleErrorAttribute
    {
        public ILogger logger { get; set; }

        public override void OnException(ExceptionContext filterContext)
        {
            var error = filterContext.Exception;

            var result = new APIResult();
            result.Data = new string[] { error.Message };
            result.ContentType = "application/json";

            filterContext.ExceptionHandled = true;

            filterContext.HttpContext.Response.Clear();

            filterContext.HttpContext.Response.StatusCode = 500;

            // This keeps IIS from replacing the JSON body with its own 500 page.
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;

            filterContext.Result = result;

            // logger is dereferenced without a check, so it must be assigned before any exception
            // arrives.
            this.logger.Error(error, "Exception Encountered");
        }
    }
}
