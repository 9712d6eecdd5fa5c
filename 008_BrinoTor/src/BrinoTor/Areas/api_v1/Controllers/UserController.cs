using System;
using System.Web;
using System.Web.Mvc;
using BrinoTor.Core;
using BrinoTor.Filters;
using BrinoTor.Core.Models;
using BrinoTor.Core.Controllers;
using BrinoTor.Areas.api_v1.Models;

namespace BrinoTor.Areas.api_v1.Controllers
{
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [UserAuthorize]
    public class UserController : BaseController
    {
        protected IUserService Service;
        protected IStoryBarService StoryBarService;

        public UserController(IUserService Service, IStoryBarService StoryBarService)
        {
            this.Service = Service;
            this.StoryBarService = StoryBarService;
        }

        public ActionResult AddUserBookmark(AddUserLinkValidation model)
        {
            // Validation comes from the attributes on AddUserLinkValidation. An invalid model is
            // reported through ModelStateException, and no bookmark is stored.
            if (ModelState.IsValid)
            {
                return APIResponse(Service.AddUserBookmark(model.UserID, model.LinkDesc, model.Link, model.LinkTarget));
            }

            return APIResponse(ModelStateException());
        }

        public ActionResult ListUserBookmarks(int id)
        {
            return APIResponse<UserLink>(Service.ListUserBookmarks(id));
        }

        public ActionResult FindUserStatus(int id)
        {
            // When the user has no status, the service returns null rather than throwing, and that
            // null is passed to APIResponse.
            return APIResponse(Service.FindUserStatus(id));
        }

        public ActionResult AddUserStatus(AddUserStatusValidation model)
        {
            if (ModelState.IsValid)
            {
                return APIResponse(Service.AddUserStatus(model.IconID, model.UserID, model.Comments, model.Start, model.End));
            }

            return APIResponse(ModelStateException());
        }

        public ActionResult RemoveUserStatus(int id, int sid)
        {
            // UserAuthorize checks the user id only: the status must be that user's
            var status = Service.FindUserStatus(id);
            // Null means the user has no status at all, and that request is rejected the same way
            // as a status ID that does not match.
            if (status == null || status.ID != sid)
            {
                return APIResponse(new AuthorizationError { Message = "Unauthorized. Request status id does not belong to the user." });
            }

            return APIResponse(Service.RemoveUserStatus(sid));
        }

        public ActionResult ListUserStories(int storybarid, int id, int page = 1, int perpage = 40)
        {
            // ModelState covers binding of the route and query values. If page or perpage is
            // omitted, 1 and 40 are used.
            if (ModelState.IsValid)
            {
                var pgr = new PagedModels<UserStory>(page, perpage);

                return APIResponse<UserStory>(StoryBarService.ListUserStoriesForStoryBarAndUser<PagedModels<UserStory>>(storybarid, id, pgr));
            }

            return APIResponse(ModelStateException());
        }

        // The route's {id} is the story bar's: only the model is bound, so UserAuthorize checks its UserID
        public ActionResult AddUserStoryView(UserStoryViewValidation model)
        {
            if (ModelState.IsValid)
            {
                var view = StoryBarService.AddUserStoryView(model.StoryID, model.UserID, DateTime.UtcNow);
                // The view is recorded before the click total is incremented, so a failing
                // AddUserStoryView leaves the total unchanged.
                StoryBarService.IncrementStoryClickTotal(model.StoryID);
                return APIResponse(view);
            }

            return APIResponse(ModelStateException());
        }

        public ActionResult ChangeUserStoryView(UserStoryViewValidation model)
        {
            if (ModelState.IsValid)
            {
                var view = StoryBarService.ChangeUserStoryView(model.StoryID, model.UserID, DateTime.UtcNow);
                // Changing an existing view still increments the click total, so every call to
                // this action counts as a click.
                StoryBarService.IncrementStoryClickTotal(model.StoryID);
                return APIResponse(view);
            }

            return APIResponse(ModelStateException());
        }
    }
}
