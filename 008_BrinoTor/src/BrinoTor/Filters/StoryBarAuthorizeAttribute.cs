/*
 * Guards story bar edits so that only the user recorded on a story bar may change it. For DELETE
 * requests with an id, and for model-bound requests routed to manage, reorder or story, it loads
 * the story bar and requires the caller's userid claim to equal its UserID. A failed check
 * short-circuits the action with an OperationError naming that user; the manage route can first
 * hand the story bar to the requesting user.
 */
using BrinoTor.Areas.api_v1.Models;
using BrinoTor.Core;
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;
using System.Security.Claims;
using System.Web.Mvc;

namespace BrinoTor.Filters
{
    public class StoryBarAuthorizeAttribute : ActionFilterAttribute
    {
        public IStoryBarService StoryBarService { get; set; }
        public IPersonService PersonService { get; set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var user = filterContext.HttpContext.User as ClaimsPrincipal;
            var httpMethod = filterContext.HttpContext.Request.HttpMethod;

            if (user != null)
            {
                if (filterContext.ActionParameters.ContainsKey("id") && httpMethod == "DELETE")
                {
                    // The unboxing cast requires the bound id to be a boxed int.
                    int id = (int) filterContext.ActionParameters["id"];
                    var model = StoryBarService.FindStoryBar(id);
                    var claim = new Claim("userid", model.UserID.ToString());
                    AuthorizeUserHasClaim(user, claim, filterContext);
                }

                if (filterContext.ActionParameters.ContainsKey("model"))
                {
                    // Trailing slashes are trimmed first, so "/storybar/manage/" and
                    // "/storybar/manage" both give "manage".
                    var route = filterContext.HttpContext.Request.Path.TrimEnd('/').Split('/');
                    var method = route[route.Length - 1];

                    switch (method)
                    {
                        case "manage":
                            var model = (ManageStoryBar) filterContext.ActionParameters["model"];
                            var storyBar = StoryBarService.FindStoryBar(model.ID);
                            // With Override set, the story bar is reassigned to model.UserID and
                            // stamped with the current UTC time before the check runs. The check
                            // then passes only when that id matches the caller's claim.
                            if (model.Override)
                            {
                                storyBar = StoryBarService.ChangeStoryBar(storyBar.ID, storyBar.Display, storyBar.Rows, model.UserID, System.DateTime.UtcNow);
                            }
                            AuthorizeUserHasClaim(user, new Claim("userid", storyBar.UserID.ToString()), filterContext);
                            break;
                        case "reorder":
                            var reorder = (ReorderStoryBarStories) filterContext.ActionParameters["model"];
                            storyBar = StoryBarService.FindStoryBar(reorder.ID);
                            AuthorizeUserHasClaim(user, new Claim("userid", storyBar.UserID.ToString()), filterContext);
                            break;
                        case "story":
                            // When it is an HTTP POST it is an 'Add Story'
                            if (httpMethod == "POST")
                            {
                                // POST and PUT bind different model types; any other method on
                                // this route performs no check.
                                var storyAdd = (AddStoryValidation) filterContext.ActionParameters["model"];
                                var storyBarAdd = StoryBarService.FindStoryBar(storyAdd.StoryBarID);
                                AuthorizeUserHasClaim(user, new Claim("userid", storyBarAdd.UserID.ToString()), filterContext);
                            }
                            // When it is an HTTP PUT it is an 'Change Story'
                            else if (httpMethod == "PUT")
                            {
                                var storyChange = (ChangeStoryValidation) filterContext.ActionParameters["model"];
                                var storyBarChange = StoryBarService.FindStoryBar(storyChange.StoryBarID);
                                AuthorizeUserHasClaim(user, new Claim("userid", storyBarChange.UserID.ToString()), filterContext);
                            }
                            break;
                    }
                }
            }
        }

        protected void AuthorizeUserHasClaim(ClaimsPrincipal user, Claim claim, ActionExecutingContext filterContext)
        {
            if (!user.HasClaim(c => c.Type == claim.Type && c.Value == claim.Value))
            {
                // The message names the story bar's owner, so FindPersonByUser throws when no
                // Person exists for that id.
                var person = PersonService.FindPersonByUser(int.Parse(claim.Value));
                var result = new APIResult();
                var error = new OperationError();
                error.Message = $"{person.FullName} is currently editing the Storyboard. Do you want to take it over?";
                result.Data = error;
                result.ContentType = "application/json";
                // When both the id branch and the model branch run, a later failure overwrites the
                // earlier result.
                filterContext.Result = result;
            }
        }
    }
}
