/*
 * Restricts user-scoped actions to the user they concern. An "id" action parameter, or the UserID
 * of a bookmark, status or view model, must equal the caller's userid claim; otherwise the action
 * is replaced by a JSON AuthorizationError result.
 */
using BrinoTor.Core;
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;
using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class UserAuthorizeAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var user = filterContext.HttpContext.User as ClaimsPrincipal;

            if (user != null)
            {
                // Check parameters that are IDs
                if (filterContext.ActionParameters.ContainsKey("id"))
                {
                    // Every action with an "id" parameter is treated as a user id: id 42 requires
                    // a "userid" claim of "42", the value SecurityService builds from the token's
                    // id.
                    var claim = new Claim("userid", filterContext.ActionParameters["id"].ToString());
                    AuthorizeUserHasClaim(user, claim, filterContext);
                }

                // Check parameters that are models
                if (filterContext.ActionParameters.ContainsKey("model"))
                {
                    // The path is not trimmed, so "/user/bookmark/" ends in an empty segment and
                    // no case matches. Any other last segment also skips the model check.
                    var route = filterContext.HttpContext.Request.Path.Split('/');
                    var method = route[route.Length - 1];

                    switch (method)
                    {
                        case "bookmark":
                            // Each cast requires the bound model to be of the type that matches
                            // the route name.
                            var bookmark = (UserLink) filterContext.ActionParameters["model"];
                            AuthorizeUserHasClaim(user, new Claim("userid", bookmark.UserID.ToString()), filterContext);
                            break;
                        case "status":
                            var status = (UserStatus) filterContext.ActionParameters["model"];
                            AuthorizeUserHasClaim(user, new Claim("userid", status.UserID.ToString()), filterContext);
                            break;
                        case "view":
                            var view = (UserStoryView) filterContext.ActionParameters["model"];
                            AuthorizeUserHasClaim(user, new Claim("userid", view.UserID.ToString()), filterContext);
                            break;
                    }
                }
            }
        }

        protected void AuthorizeUserHasClaim(ClaimsPrincipal user, Claim claim, ActionExecutingContext filterContext)
        {
            if (!user.HasClaim(c => c.Type == claim.Type && c.Value == claim.Value))
            {
                var result = new APIResult();
                var error = new AuthorizationError();
                error.Message = $"Unauthorized. Request user id does not match authorized user id.";
                result.Data = error;
                result.ContentType = "application/json";
                // Setting Result stops the action; when both checks fail, the result from the
                // model check is the one kept.
                filterContext.Result = result;
            }
        }
    }
}
