/*
 * Exposes story bar and story operations as API actions that hand all work to an injected
 * IStoryBarService and wrap each result in APIResponse. Each request passes the class-level
 * error-handling, JWT and StoryBarAuthorize filters, then a role claim check on the action, before
 * the action body runs. Actions that bind a validation model check ModelState first and return
 * APIResponse(ModelStateException()) without calling the service when it fails. Story writes pass
 * any posted files to FileUpload before the add or change call, then read data back so the caller
 * receives the resulting state.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BrinoTor.Core;
using BrinoTor.Filters;
using BrinoTor.Core.Models;
using BrinoTor.Core.Controllers;
using BrinoTor.Areas.api_v1.Models;

using Serilog;

namespace BrinoTor.Areas.api_v1.Controllers
{
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [StoryBarAuthorize]
    public class StoryBarController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and used by every action.
        /// </summary>
        protected IStoryBarService Service;

        public StoryBarController(IStoryBarService Service)
        {
            this.Service = Service;
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult AddStoryBar(StoryBarValidation model)
        {
            if (ModelState.IsValid)
            {
                // The service gets the server's current UTC time as the timestamp, not a value
                // taken from the request.
                return APIResponse(Service.AddStoryBar(model.ID, model.Display, model.Rows, model.UserID, DateTime.UtcNow));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult ChangeStoryBar(StoryBarValidation model)
        {
            if (ModelState.IsValid)
            {
                return APIResponse(Service.ChangeStoryBar(model.ID, model.Display, model.Rows, model.UserID, DateTime.UtcNow));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult FindStoryBar(int id)
        {
            return APIResponse(Service.FindStoryBar(id));
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult RemoveStoryBar(int id)
        {
            return APIResponse(Service.RemoveStoryBar(id));
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult AddStory(AddStoryValidation model, int page = 1, int perpage = 40)
        {
            if (ModelState.IsValid)
            {
                // FileUpload runs before AddStory and receives the same model instance that
                // AddStory then reads its fields from.
                if (Request.Files.Count > 0)
                {
                    Service.FileUpload(Request.Files, model);
                }

                Service.AddStory(
                    model.StoryBarID,
                    model.StoryTypeID, 
                    model.StoryStatusID, 
                    model.UserID, 
                    DateTime.UtcNow, 
                    model.Title,
                    model.Image,
                    model.Video,
                    model.AlternateText,
                    model.MetaDescription,
                    model.Link,
                    model.Target);

                // Paging comes from the query, defaulting to page 1 with 40 per page; page=2,
                // perpage=40 asks for the second block of 40.
                var pgr = new PagedModels<BrinoTor.Core.Models.Story>(page, perpage);

                // The response is the bar's whole story list, not just the added story, so the
                // caller can refresh the bar in one round trip.
                return APIResponse<BrinoTor.Core.Models.Story>(Service.ListAllStoriesForStoryBar<PagedModels<BrinoTor.Core.Models.Story>>(model.StoryBarID, pgr));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult ChangeStory(ChangeStoryValidation model)
        {
            // Stays false unless at least one file was posted; it is passed as the final
            // ChangeStory argument.
            bool copy = false;

            if (ModelState.IsValid)
            {
                if (Request.Files.Count > 0)
                {
                    Service.FileUpload(Request.Files, model);
                    copy = true;
                }

                Service.ChangeStory(
                    model.ID, 
                    model.StoryBarID,
                    model.StoryTypeID, 
                    model.StoryStatusID, 
                    model.UserID, 
                    DateTime.UtcNow,  
                    model.Title, 
                    model.Image,
                    model.Video,
                    model.AlternateText,
                    model.MetaDescription,
                    model.Link,
                    model.Target,
                    copy);

                // The story is read back by ID after the change so the response reflects what the
                // service now holds.
                return APIResponse(Service.FindStory(model.ID));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult FindStory(int id, int storyid)
        {
            return APIResponse(Service.FindStory(storyid));
        }        

        [ClaimsAuthorizeMany("role", "anon", "storyboardeditor")]
        public ActionResult ListStories(int id, int page = 1, int perpage = 40, bool published = false)
        {
            if (ModelState.IsValid)
            {
                var pgr = new PagedModels<BrinoTor.Core.Models.Story>(page, perpage);

                // The published-only list is returned when the caller asks for it or lacks the
                // storyboardeditor role claim; an anon caller sending published=false still gets
                // only published stories. The cast expects User to be a ClaimsPrincipal.
                if (published || !((System.Security.Claims.ClaimsPrincipal)User).HasClaim("role", "storyboardeditor"))
                {
                    return APIResponse<BrinoTor.Core.Models.Story>(Service.ListAllPublishedStoriesForStoryBar<PagedModels<BrinoTor.Core.Models.Story>>(id, pgr));
                }

                // Editors asking for the full list cause a resort of the bar's stories first, so
                // the listing below is read after that resort.
                Service.ResortStoryBarStories(id);

                return APIResponse<BrinoTor.Core.Models.Story>(Service.ListAllStoriesForStoryBar<PagedModels<BrinoTor.Core.Models.Story>>(id, pgr));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult RemoveStory(int id, int storyid)
        {
            return APIResponse(Service.RemoveStory(storyid));
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult ListStoryStatus()
        {
            return APIResponse<StoryStatus>(Service.ListStoryStatus());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult ManageStoryBar(ManageStoryBarValidation model)
        {
            if (ModelState.IsValid)
            {
                // After validation this returns the same result as FindStoryBar for the model's
                // ID.
                return APIResponse(Service.FindStoryBar(model.ID));
            }

            return APIResponse(ModelStateException());
        }

        [ClaimsAuthorize("role", "storyboardeditor")]
        public ActionResult ReorderStoryBarStories(ReorderStoryBarStoriesValidation model)
        {
            if (ModelState.IsValid)
            {
                // From and To are passed to the service unchanged; this action does no range
                // checking of its own.
                return APIResponse(Service.ReorderStoryBarStories(model.ID, model.From, model.To));
            }

            return APIResponse(ModelStateException());
        }        
    }
}
