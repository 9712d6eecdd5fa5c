/*
 * Works like ClaimsAuthorizeAttribute but accepts a list of values for one claim type. It
 * authorizes when the principal holds any one of them and otherwise returns a JSON
 * AuthorizationError result.
 */
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;
using System.Security.Claims;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class ClaimsAuthorizeManyAttribute : AuthorizeAttribute
    {
        protected string Type;
        protected string[] Values;

        public ClaimsAuthorizeManyAttribute(string Type, params string[] Values)
        {
            this.Type = Type;
            this.Values = Values;
        }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var user = filterContext.HttpContext.User as ClaimsPrincipal;
            var isAuthorized = false;
            if (user != null)
            {
                // Matching is an OR: for Type "role" and Values "admin" and "editor", a user with
                // only role "editor" passes. The loop keeps going after a match, and an empty
                // Values list always fails.
                foreach(var value in Values)
                {
                    var claim = new Claim(Type, value);

                    if (user.HasClaim(c => c.Type == claim.Type && c.Value == claim.Value))
                    {
                        isAuthorized = true;
                    }
                }

                if (isAuthorized)
                {
                    // The base rules still apply after a claim match, and their failures go
                    // through the override below.
                    base.OnAuthorization(filterContext);
                    return;
                }
                HandleUnauthorizedRequest(filterContext);
            }
        }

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
