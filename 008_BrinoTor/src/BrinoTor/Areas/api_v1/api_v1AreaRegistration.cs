/*
 * Registers the HTTP routes of the api_v1 area, binding each URL pattern and HTTP verb to a
 * controller action. Several patterns are registered more than once, and only their
 * HttpMethodConstraint tells them apart, so one URL can reach different actions by verb. Route
 * segments such as {id}, {sid} and {storyid} reach the action as parameters of the same name.
 * Routes are matched in the order they are added, and the first route whose pattern and constraint
 * both fit the request wins.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace BrinoTor.Areas.api_v1 {
    /// <summary>
    /// Area registration for the versioned API; every route it adds is tied to the area named
    /// below.
    /// </summary>
    public class api_v1AreaRegistration : AreaRegistration {
        public override string AreaName {
            get {
                // MVC stores this name as the area token of each route mapped through the context,
                // so it must stay in step with the area's folder and namespace.
                return "api_v1";
            }
        }

        /// <summary>
        /// Each route name passed to MapRoute must be unique across the route table, because adding
        /// a second route under an existing name throws an ArgumentException.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context) {
            #region User Controller Endpoints

            // The {id} segment here, and in every route of this region, is the user identifier
            // passed to the User controller action.
            context.MapRoute(
                "api_v1_user_bookmarks_add",
                "api/v1/user/{id}/bookmark",
                new { controller = "User", action = "AddUserBookmark" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            context.MapRoute(
                "api_v1_user_bookmarks_list",
                "api/v1/user/{id}/bookmarks",
                new { controller = "User", action = "ListUserBookmarks" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            context.MapRoute(
                "api_v1_user_status_find",
                "api/v1/user/{id}/status",
                new { controller = "User", action = "FindUserStatus" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            // Shares its URL with the GET status route above; POST requests fall through that
            // route's constraint and land here.
            context.MapRoute(
                "api_v1_user_status_add",
                "api/v1/user/{id}/status",
                new { controller = "User", action = "AddUserStatus" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            // {sid} picks the single status entry to delete for the user given by {id}.
            context.MapRoute(
                "api_v1_user_status_remove",
                "api/v1/user/{id}/status/{sid}",
                new { controller = "User", action = "RemoveUserStatus" },
                new { httpMethod = new HttpMethodConstraint("DELETE") }
            );

            #endregion

            #region Product Controller Endpoints

            context.MapRoute(
                "api_v1_product_updates",
                "api/v1/product/updates",
                new { controller = "Product", action = "ListUpdates" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            context.MapRoute(
                "api_v1_product_loglocation",
                "api/v1/product/loglocation",
                new { controller = "Product", action = "FindLogLocation" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            // POST only; the action binds its ChangeAppSettingValidation model from the request,
            // so the URL carries no values.
            context.MapRoute(
                "api_v1_product_loglevel",
                "api/v1/product/loglevel",
                new { controller = "Product", action = "ChangeLogLevel" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            #endregion

            #region Theme Controller Endpoints

            context.MapRoute(
                "api_v1_current_theme_simple",
                "api/v1/theme/simple",
                new { controller = "Theme", action = "CurrentSimpleTheme" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            // Same URL as the GET route above; PUT sends the request to the change action instead
            // of the read action.
            context.MapRoute(
                "api_v1_change_theme_simple",
                "api/v1/theme/simple",
                new { controller = "Theme", action = "ChangeSimpleTheme" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            );

            #endregion

            #region StoryBar Controller Endpoints

            context.MapRoute(
                "api_v1_storybar_add",
                "api/v1/storybar",
                new { controller = "StoryBar", action = "AddStoryBar" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            // No {id} in the path, so the StoryBar to change must be identified by the request
            // body.
            context.MapRoute(
                "api_v1_storybar_change",
                "api/v1/storybar",
                new { controller = "StoryBar", action = "ChangeStoryBar" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            );

            context.MapRoute(
                "api_v1_storybar_find",
                "api/v1/storybar/{id}",
                new { controller = "StoryBar", action = "FindStoryBar" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            context.MapRoute(
                "api_v1_storybar_remove",
                "api/v1/storybar/{id}",
                new { controller = "StoryBar", action = "RemoveStoryBar" },
                new { httpMethod = new HttpMethodConstraint("DELETE") }
            );

            // A literal "manage" segment after {id} keeps this from clashing with the two-segment
            // find and remove routes.
            context.MapRoute(
                "api_v1_storybar_manage",
                "api/v1/storybar/{id}/manage",
                new { controller = "StoryBar", action = "ManageStoryBar" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            );

            #endregion

            #region Story Controller Endpoints

            // Story endpoints are served by the StoryBar controller; {id} here is the StoryBar,
            // not the story.
            context.MapRoute(
                "api_v1_storybar_add_story",
                "api/v1/storybar/{id}/story",
                new { controller = "StoryBar", action = "AddStory" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            context.MapRoute(
                "api_v1_storybar_change_story",
                "api/v1/storybar/{id}/story",
                new { controller = "StoryBar", action = "ChangeStory" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            );

            // A GET on /storybar/5/story/12 sets id to 5 and storyid to 12.
            context.MapRoute(
                "api_v1_storybar_find_story",
                "api/v1/storybar/{id}/story/{storyid}",
                new { controller = "StoryBar", action = "FindStory" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            // page, last and items are not segments of the pattern, so these Optional defaults
            // only keep them from being required; their values have to arrive through the query
            // string.
            context.MapRoute(
                "api_v1_storybar_list_stories",
                "api/v1/storybar/{id}/stories",
                new { controller = "StoryBar", action = "ListStories", page = UrlParameter.Optional, last = UrlParameter.Optional, items = UrlParameter.Optional },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            // Here {storybarid} names the StoryBar and {id} the user, which is the reverse of the
            // story routes, and the User controller handles the request.
            context.MapRoute(
                "api_v1_storybar_list_user_stories",
                "api/v1/storybar/{storybarid}/user/{id}/stories",
                new { controller = "User", action = "ListUserStories", page = UrlParameter.Optional, items = UrlParameter.Optional },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            context.MapRoute(
                "api_v1_storybar_remove_story",
                "api/v1/storybar/{id}/story/{storyid}",
                new { controller = "StoryBar", action = "RemoveStory" },
                new { httpMethod = new HttpMethodConstraint("DELETE") }
            );

            // POST and PUT on the same view URL are sent to the add and change actions of the User
            // controller.
            context.MapRoute(
                "api_v1_storybar_story_add_view",
                "api/v1/storybar/{id}/story/{storyid}/view",
                new { controller = "User", action = "AddUserStoryView" },
                new { httpMethod = new HttpMethodConstraint("POST") }
            );

            context.MapRoute(
                "api_v1_storybar_story_change_view",
                "api/v1/storybar/{id}/story/{storyid}/view",
                new { controller = "User", action = "ChangeUserStoryView" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            ); 

            #endregion

            #region StoryStatus Controller Endpoints

            // The literal "list" segment means a plain GET on api/v1/storystatus does not match
            // this route.
            context.MapRoute(
                "api_v1_storystatus_list",
                "api/v1/storystatus/list",
                new { controller = "StoryBar", action = "ListStoryStatus" },
                new { httpMethod = new HttpMethodConstraint("GET") }
            );

            #endregion

            // Sits outside every region, but its literal "reorder" segment keeps it apart from the
            // other storybar routes whatever its position.
            context.MapRoute(
                "api_v1_storybar_reorder",
                "api/v1/storybar/{id}/reorder",
                new { controller = "StoryBar", action = "ReorderStoryBarStories" },
                new { httpMethod = new HttpMethodConstraint("PUT") }
            );
        }
    }
}
