/*
 * Authorizes an MVC action only when the current ClaimsPrincipal carries a claim with an exact
 * type and value, and answers failures with a JSON AuthorizationError result.
 */
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;
using System.Security.Claims;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class ClaimsAuthorizeAttribute : AuthorizeAttribute
    {
        protected string Type;
        protected string Value;

        public ClaimsAuthorizeAttribute(string Type, string Value)
        {
            this.Type = Type;
            this.Value = Value;
        }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var user = filterContext.HttpContext.User as ClaimsPrincipal;
            // When the user is not a ClaimsPrincipal, neither the base check nor the failure
            // handler runs.
            if (user != null)
            {
                var claim = new Claim(Type, Value);
                if (user.HasClaim(c => c.Type == claim.Type && c.Value == claim.Value))
                {
                    // The base check still runs, so AuthorizeAttribute's own rules apply and their
                    // failures also reach the override below.
                    base.OnAuthorization(filterContext);
                    return;
                }
                HandleUnauthorizedRequest(filterContext);
            }
        }

        /// <summary>
        /// Setting filterContext.Result short-circuits the action and replaces the base class's
        /// default unauthorized result.
        /// </summary>
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            var result = new APIResult();
            var error = new AuthorizationError();
            error.Message = "Unauthorized. Insufficient role to perform request.";
            result.Data = error;
            result.ContentType = "application/json";
            filterContext.Result = result;
        }
    }
}
