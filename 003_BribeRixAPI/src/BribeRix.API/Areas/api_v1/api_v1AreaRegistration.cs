/*
 * Maps the version-one HTTP API onto four MVC controllers. An Index controller handles GET
 * indexing and DELETE removal per entity type, a Search controller handles POST searches, a
 * Suggest controller handles GET suggestions, and a Config controller handles two logging
 * settings. RegisterArea adds one named route per MapRoute call to the shared route table, in the
 * order written. Every route has an HttpMethodConstraint, so one URL pattern can be mapped twice
 * and the request verb decides the action, for example GET versus DELETE on
 * api/v1/index/site/{id}. Incoming requests are tested in registration order, and the first route
 * whose segments, literals and verb all fit wins.
 */
using System.Web.Mvc;

namespace BribeRix.API.Areas.api_v1 {
    /// <summary>
    /// MVC finds this class by reflection because it derives from AreaRegistration. When
    /// AreaRegistration.RegisterAllAreas runs, it creates an instance, builds a context whose
    /// namespace list holds this class's namespace followed by ".*", and calls RegisterArea.
    /// Controllers for these routes are therefore looked up in BribeRix.API.Areas.api_v1 and its
    /// sub-namespaces.
    /// </summary>
    public class api_v1AreaRegistration : AreaRegistration
    {
        /// <summary>
        /// The returned name becomes the "area" data token on every route mapped below. MVC uses
        /// that token to look for views under the matching area folder and to generate URLs that
        /// carry an area route value, so changing the string changes both.
        /// </summary>
        public override string AreaName
        {
            get
            {
                return "api_v1";
            }
        }

        /// <summary>
        /// Each MapRoute call needs a route name that is unique across the whole route table,
        /// because RouteCollection throws ArgumentException on a duplicate name; a new entry must
        /// use a name no other area or global registration already uses. When the context carries a
        /// namespace list, AreaRegistrationContext turns namespace fallback off. A controller
        /// outside the area namespaces is then not found for these routes, even if its name
        /// matches.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context)
        {
            // None of these URLs has a {controller} or {action} segment, so the anonymous defaults
            // object supplies both, and "Config" resolves to a class named ConfigController by MVC
            // convention. Only GET passes the constraint, so a POST to api/v1/config/loglocation
            // matches no route in this area.
            context.MapRoute
            (
                "api_v1_config_loglocation",
                "api/v1/config/loglocation",
                new { controller = "Config", action = "FindLogLocation" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // POST only, so a plain GET on api/v1/config/loglevel reaches no action here. The URL
            // has no parameter segment, so any new level cannot come from the path and must travel
            // in the query string or request body.
            context.MapRoute(
                "api_v1_config_loglevel",
                "api/v1/config/loglevel",
                new { controller = "Config", action = "ChangeLogLevel" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );

            // Literal segments are compared case-insensitively, so GET API/V1/Index/All also
            // reaches IndexAll. With no placeholders, the route matches exactly these four
            // segments and nothing longer.
            context.MapRoute(
                "api_v1_index_all",
                "api/v1/index/all",
                new { controller = "Index", action = "IndexAll" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // This route and the next share one URL pattern, and the HttpMethodConstraint is
            // checked after the URL fits. GET api/v1/index/all/site/12 runs IndexAllBySite with id
            // "12", while DELETE on the same path fails this constraint and moves on to
            // DeleteAllBySite. {id} has no default, so it is required, and api/v1/index/all/site
            // with no id matches neither route.
            context.MapRoute(
                "api_v1_index_all_site",
                "api/v1/index/all/site/{id}",
                new { controller = "Index", action = "IndexAllBySite" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // A PUT or POST on api/v1/index/all/site/12 fits both URL patterns but fails both verb
            // constraints, so it matches neither route. The same holds for every GET/DELETE pair
            // below.
            context.MapRoute(
                "api_v1_delete_all_site",
                "api/v1/index/all/site/{id}",
                new { controller = "Index", action = "DeleteAllBySite" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // The placeholder is named appid rather than id, so its value is stored in route data
            // under the key appid. An action parameter has to be named appid for model binding to
            // fill it from this segment.
            context.MapRoute(
                "api_v1_index_all_appbuilder",
                "api/v1/index/appbuilder/{appid}",
                new { controller = "Index", action = "IndexAllAppBuilder" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // archived is a literal trailing segment, so api/v1/index/appbuilder/7/archived (six
            // segments) cannot be mistaken for api/v1/index/appbuilder/{appid} (five segments). A
            // single placeholder never spans a slash, so segment count alone keeps these routes
            // apart.
            context.MapRoute(
                "api_v1_index_archived_appbuilder",
                "api/v1/index/appbuilder/{appid}/archived",
                new { controller = "Index", action = "IndexArchivedAppBuilder" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // Two placeholders: GET api/v1/index/appbuilder/7/item/42 binds appid="7" and id="42".
            // The literal item keeps this seven-segment pattern distinct from every other route
            // under appbuilder.
            context.MapRoute(
                "api_v1_index_appbuilder_item",
                "api/v1/index/appbuilder/{appid}/item/{id}",
                new { controller = "Index", action = "IndexAppBuilderItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // The DELETE routes come after their GET counterparts, but the two verbs never
            // overlap. Moving any DELETE route ahead of its GET twin would not change which action
            // a request reaches.
            context.MapRoute(
                "api_v1_delete_all_appbuilder",
                "api/v1/index/appbuilder/{appid}",
                new { controller = "Index", action = "DeleteAllAppBuilder" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_delete_archived_appbuilder",
                "api/v1/index/appbuilder/{appid}/archived",
                new { controller = "Index", action = "DeleteArchivedAppBuilder" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_delete_appbuilder_item",
                "api/v1/index/appbuilder/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteAppBuilderItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // No format constraint is placed on id. GET api/v1/index/application/abc passes "abc"
            // unchanged, so any check that the value is numeric or well-formed happens in model
            // binding or inside the action.
            context.MapRoute(
                "api_v1_index_application",
                "api/v1/index/application/{id}",
                new { controller = "Index", action = "IndexApplication" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_application",
                "api/v1/index/application/{id}",
                new { controller = "Index", action = "DeleteApplication" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // The segment after blog is bound as appid and the segment after post as id. The
            // literal post is the only thing that separates this seven-segment shape from the
            // blog/{appid}/blog/{id} route further down.
            context.MapRoute(
                "api_v1_index_blog_post",
                "api/v1/index/blog/{appid}/post/{id}",
                new { controller = "Index", action = "IndexBlogPost" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_blog_post",
                "api/v1/index/blog/{appid}/post/{id}",
                new { controller = "Index", action = "DeleteBlogPost" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Same shape as the post route above, but with the literal blog in the sixth position.
            // DELETE api/v1/index/blog/3/blog/9 reaches DeleteBlogPosts, while DELETE
            // api/v1/index/blog/3/post/9 reaches DeleteBlogPost. This pattern has no GET mapping,
            // so a GET on it matches nothing in this area.
            context.MapRoute(
                "api_v1_delete_blog_posts",
                "api/v1/index/blog/{appid}/blog/{id}",
                new { controller = "Index", action = "DeleteBlogPosts" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // The companystore, event, forum, graphicapp, library and trainingcalendar sections
            // share one layout: {appid}/item/{id} for a single entry and {id} alone for the
            // collection. Supportdesk uses ticket instead of item. Seven segments against five
            // keeps the two forms apart whatever order they are registered in.
            context.MapRoute(
                "api_v1_index_companystore_item",
                "api/v1/index/companystore/{appid}/item/{id}",
                new { controller = "Index", action = "IndexCompanyStoreItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_companystore_item",
                "api/v1/index/companystore/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteCompanyStoreItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Here the only placeholder is named id, even though it sits where the item routes put
            // appid. IndexAllCompanyStore therefore reads this value from route data as id, not
            // appid.
            context.MapRoute(
                "api_v1_index_companystore",
                "api/v1/index/companystore/{id}",
                new { controller = "Index", action = "IndexAllCompanyStore" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_companystore",
                "api/v1/index/companystore/{id}",
                new { controller = "Index", action = "DeleteAllCompanyStore" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Registered ahead of the department and division routes, but it cannot shadow real
            // lookups: api/v1/index/employee/department/5 has six segments and this pattern has
            // five. A GET on api/v1/index/employee/department with nothing after it does fit here,
            // binding id="department" and running IndexEmployee.
            context.MapRoute(
                "api_v1_index_employee",
                "api/v1/index/employee/{id}",
                new { controller = "Index", action = "IndexEmployee" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // Only six-segment URLs whose fifth segment is the literal department can match.
            // IndexEmployeesByDepartment receives the last segment as id, for example "5" from
            // api/v1/index/employee/department/5.
            context.MapRoute(
                "api_v1_index_employee_department",
                "api/v1/index/employee/department/{id}",
                new { controller = "Index", action = "IndexEmployeesByDepartment" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_index_employee_division",
                "api/v1/index/employee/division/{id}",
                new { controller = "Index", action = "IndexEmployeesByDivision" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // Employees have a single DELETE route. DELETE api/v1/index/employee/department/5
            // matches no route in this area, because neither the department nor the division
            // pattern has a DELETE mapping.
            context.MapRoute(
                "api_v1_delete_employee",
                "api/v1/index/employee/{id}",
                new { controller = "Index", action = "DeleteEmployee" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_event_item",
                "api/v1/index/event/{appid}/item/{id}",
                new { controller = "Index", action = "IndexEventItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_event_item",
                "api/v1/index/event/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteEventItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // The collection URL api/v1/index/event/{id} runs IndexAllEvent on GET and
            // DeleteAllEvent on DELETE. Only the verb separates the two actions.
            context.MapRoute(
                "api_v1_index_event",
                "api/v1/index/event/{id}",
                new { controller = "Index", action = "IndexAllEvent" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_event",
                "api/v1/index/event/{id}",
                new { controller = "Index", action = "DeleteAllEvent" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Forms have no item level: a single placeholder, with GET going to IndexForm and
            // DELETE to DeleteForm.
            context.MapRoute(
                "api_v1_index_form",
                "api/v1/index/form/{id}",
                new { controller = "Index", action = "IndexForm" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_form",
                "api/v1/index/form/{id}",
                new { controller = "Index", action = "DeleteForm" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_forum_item",
                "api/v1/index/forum/{appid}/item/{id}",
                new { controller = "Index", action = "IndexForumItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_forum_item",
                "api/v1/index/forum/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteForumItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_forum",
                "api/v1/index/forum/{id}",
                new { controller = "Index", action = "IndexAllForum" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_forum",
                "api/v1/index/forum/{id}",
                new { controller = "Index", action = "DeleteAllForum" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_graphicapp_item",
                "api/v1/index/graphicapp/{appid}/item/{id}",
                new { controller = "Index", action = "IndexGraphicAppItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_graphicapp_item",
                "api/v1/index/graphicapp/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteGraphicAppItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_graphicapp",
                "api/v1/index/graphicapp/{id}",
                new { controller = "Index", action = "IndexAllGraphicApp" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_graphicapp",
                "api/v1/index/graphicapp/{id}",
                new { controller = "Index", action = "DeleteAllGraphicApp" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Job routes are laid out differently from the sections above. The collection URL
            // api/v1/index/job has no placeholder, and the single-job URL adds {id}. GET
            // api/v1/index/job/8 runs IndexJob with id "8", while GET api/v1/index/job runs
            // IndexAllJob.
            context.MapRoute(
                "api_v1_index_job",
                "api/v1/index/job/{id}",
                new { controller = "Index", action = "IndexJob" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // Registered before both IndexAllJob and DeleteJob, but order does not matter here:
            // the four-segment api/v1/index/job and the five-segment api/v1/index/job/{id} never
            // fit the same URL. Because {id} has no default and is therefore required, DELETE
            // api/v1/index/job reaches DeleteAllJob and never DeleteJob.
            context.MapRoute(
                "api_v1_delete_jobs",
                "api/v1/index/job",
                new { controller = "Index", action = "DeleteAllJob" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_jobs",
                "api/v1/index/job",
                new { controller = "Index", action = "IndexAllJob" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_job",
                "api/v1/index/job/{id}",
                new { controller = "Index", action = "DeleteJob" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_library_item",
                "api/v1/index/library/{appid}/item/{id}",
                new { controller = "Index", action = "IndexLibraryItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_library_item",
                "api/v1/index/library/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteLibraryItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_library",
                "api/v1/index/library/{id}",
                new { controller = "Index", action = "IndexAllLibrary" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_library",
                "api/v1/index/library/{id}",
                new { controller = "Index", action = "DeleteAllLibrary" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Marketplace items take no appid. The literal item follows marketplace directly, and
            // id is the only placeholder, so api/v1/index/marketplace/item/5 binds id="5".
            // api/v1/index/marketplace/item without an id matches no route, since the collection
            // route below is exactly four segments.
            context.MapRoute(
                "api_v1_index_marketplace_item",
                "api/v1/index/marketplace/item/{id}",
                new { controller = "Index", action = "IndexMarketplaceItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_marketplace_item",
                "api/v1/index/marketplace/item/{id}",
                new { controller = "Index", action = "DeleteMarketplaceItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // Like the job collection, the marketplace collection has no placeholder. GET and
            // DELETE act on the whole marketplace, and no id reaches the action from the path.
            context.MapRoute(
                "api_v1_index_marketplace",
                "api/v1/index/marketplace",
                new { controller = "Index", action = "IndexAllMarketplace" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_marketplace",
                "api/v1/index/marketplace",
                new { controller = "Index", action = "DeleteAllMarketplace" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_page",
                "api/v1/index/page/{id}",
                new { controller = "Index", action = "IndexPage" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_page",
                "api/v1/index/page/{id}",
                new { controller = "Index", action = "DeletePage" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // site/{id} differs from all/site/{id} only by the all literal. GET
            // api/v1/index/site/4 runs IndexSite, whereas GET api/v1/index/all/site/4 runs
            // IndexAllBySite.
            context.MapRoute(
                "api_v1_index_site",
                "api/v1/index/site/{id}",
                new { controller = "Index", action = "IndexSite" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // DELETE api/v1/index/site/4 reaches DeleteSite, while DELETE api/v1/index/all/site/4
            // reaches DeleteAllBySite. The segment counts are four-plus-one and five-plus-one, so
            // neither pattern can match the other's URL.
            context.MapRoute(
                "api_v1_delete_site",
                "api/v1/index/site/{id}",
                new { controller = "Index", action = "DeleteSite" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            // The sixth segment is the literal ticket, not item. A URL such as
            // api/v1/index/supportdesk/2/item/9 matches no route in this area.
            context.MapRoute(
                "api_v1_index_supportdesk_ticket",
                "api/v1/index/supportdesk/{appid}/ticket/{id}",
                new { controller = "Index", action = "IndexSupportDeskTicket" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_supportdesk_ticket",
                "api/v1/index/supportdesk/{appid}/ticket/{id}",
                new { controller = "Index", action = "DeleteSupportDeskTicket" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_supportdesk",
                "api/v1/index/supportdesk/{id}",
                new { controller = "Index", action = "IndexAllSupportDesk" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_supportdesk",
                "api/v1/index/supportdesk/{id}",
                new { controller = "Index", action = "DeleteAllSupportDesk" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_trainingcalendar_item",
                "api/v1/index/trainingcalendar/{appid}/item/{id}",
                new { controller = "Index", action = "IndexTrainingCalendarItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_trainingcalendar_item",
                "api/v1/index/trainingcalendar/{appid}/item/{id}",
                new { controller = "Index", action = "DeleteTrainingCalendarItem" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );
            context.MapRoute(
                "api_v1_index_trainingcalendar",
                "api/v1/index/trainingcalendar/{id}",
                new { controller = "Index", action = "IndexAllTrainingCalendar" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_delete_trainingcalendar",
                "api/v1/index/trainingcalendar/{id}",
                new { controller = "Index", action = "DeleteAllTrainingCalendar" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "DELETE" }) }
            );

            // This is the only GET route on the Search controller. Every search route after it
            // accepts POST only, so a GET on any of those paths matches nothing here.
            context.MapRoute(
                "api_v1_search_clusterhealth",
                "api/v1/search/clusterhealth",
                new { controller = "Search", action = "ClusterHealth" },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // The search routes add startDate, endDate and pageNumber defaults set to
            // UrlParameter.Optional. These names are not URL segments, so they never come from the
            // path. Before the action runs, MVC removes route values still equal to
            // UrlParameter.Optional, so model binding can fill those action parameters from the
            // query string or posted form instead.
            context.MapRoute(
                "api_v1_search_all",
                "api/v1/search/all",
                new { controller = "Search", action = "SearchAll", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            // By-app search routes take their single placeholder as id, so POST
            // api/v1/search/appbuilder/7 passes id "7". Without the id segment the request matches
            // nothing, because there is no api/v1/search/appbuilder route.
            context.MapRoute(
                "api_v1_search_appbuilder_app",
                "api/v1/search/appbuilder/{id}",
                new { controller = "Search", action = "SearchAppBuilderByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            // This list fixes which search forms exist. Document and event have both a
            // collection-wide and a by-app search. Appbuilder, blog, companystore, forum,
            // graphicapp, library, supportdesk and trainingcalendar have only the by-app form.
            // Application, employee, form, job, marketplace, page and site have only the wide
            // form.
            context.MapRoute(
                "api_v1_search_application",
                "api/v1/search/application",
                new { controller = "Search", action = "SearchApplication", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_blog_app",
                "api/v1/search/blog/{id}",
                new { controller = "Search", action = "SearchBlogPostByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_companystore_app",
                "api/v1/search/companystore/{id}",
                new { controller = "Search", action = "SearchCompanyStoreByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_document",
                "api/v1/search/document/",
                new { controller = "Search", action = "SearchDocument", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            // POST api/v1/search/document/12 reaches SearchDocumentByApp with id "12". The route
            // above, with nothing after document, reaches SearchDocument.
            context.MapRoute(
                "api_v1_search_document_app",
                "api/v1/search/document/{id}",
                new { controller = "Search", action = "SearchDocumentByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            // Employee search has no by-app variant, so POST api/v1/search/employee/5 matches none
            // of these routes.
            context.MapRoute(
                "api_v1_search_employee",
                "api/v1/search/employee",
                new { controller = "Search", action = "SearchEmployee", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_event",
                "api/v1/search/event",
                new { controller = "Search", action = "SearchEvent", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_event_app",
                "api/v1/search/event/{id}",
                new { controller = "Search", action = "SearchEventByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_form",
                "api/v1/search/form",
                new { controller = "Search", action = "SearchForm", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_forum_app",
                "api/v1/search/forum/{id}",
                new { controller = "Search", action = "SearchForumByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_graphicapp_app",
                "api/v1/search/graphicapp/{id}",
                new { controller = "Search", action = "SearchGraphicAppByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_job",
                "api/v1/search/job",
                new { controller = "Search", action = "SearchJob", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_library_app",
                "api/v1/search/library/{id}",
                new { controller = "Search", action = "SearchLibraryByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_marketplace",
                "api/v1/search/marketplace",
                new { controller = "Search", action = "SearchMarketplace", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_page",
                "api/v1/search/page",
                new { controller = "Search", action = "SearchPage", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_site",
                "api/v1/search/site",
                new { controller = "Search", action = "SearchSite", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            // The path segment is supportdesk but the action is SearchTicketByApp. Clients only
            // ever see the path, so renaming the action means changing just this default, with no
            // change to the URL.
            context.MapRoute(
                "api_v1_search_supportdesk_app",
                "api/v1/search/supportdesk/{id}",
                new { controller = "Search", action = "SearchTicketByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );
            context.MapRoute(
                "api_v1_search_trainingcalendar_app",
                "api/v1/search/trainingcalendar/{id}",
                new { controller = "Search", action = "SearchTrainingCalendarByApp", startDate = UrlParameter.Optional, endDate = UrlParameter.Optional, pageNumber = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "POST" }) }
            );

            // The suggest routes accept GET only and declare searchTerm as an optional default
            // that is not a URL segment. The term therefore arrives from the query string: GET
            // api/v1/suggest/all?searchTerm=abc binds searchTerm="abc". Without the parameter the
            // route still matches, and routing leaves searchTerm unset.
            context.MapRoute(
                "api_v1_suggest_all",
                "api/v1/suggest/all",
                new { controller = "Suggest", action = "SuggestAll", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // Suggest URLs are flat, with no {id} or {appid}. Unlike the by-app search routes, a
            // suggestion cannot be scoped to one app through the path.
            context.MapRoute(
                "api_v1_suggest_appbuilder",
                "api/v1/suggest/appbuilder",
                new { controller = "Suggest", action = "SuggestAppBuilder", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_application",
                "api/v1/suggest/application",
                new { controller = "Suggest", action = "SuggestApplication", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // The suggest path uses the single word blogpost, while the index routes spell the
            // same data as blog/{appid}/post/{id}. Each route matches only its own literal.
            context.MapRoute(
                "api_v1_suggest_blogpost",
                "api/v1/suggest/blogpost",
                new { controller = "Suggest", action = "SuggestBlogPost", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_companystore",
                "api/v1/suggest/companystore",
                new { controller = "Suggest", action = "SuggestCompanyStore", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_employee",
                "api/v1/suggest/employee",
                new { controller = "Suggest", action = "SuggestEmployee", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_event",
                "api/v1/suggest/event",
                new { controller = "Suggest", action = "SuggestEvent", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_form",
                "api/v1/suggest/form",
                new { controller = "Suggest", action = "SuggestForm", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_forum",
                "api/v1/suggest/forum",
                new { controller = "Suggest", action = "SuggestForum", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_graphicapp",
                "api/v1/suggest/graphicapp",
                new { controller = "Suggest", action = "SuggestGraphicApp", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_job",
                "api/v1/suggest/job",
                new { controller = "Suggest", action = "SuggestJob", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_library",
                "api/v1/suggest/library",
                new { controller = "Suggest", action = "SuggestLibrary", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_marketplace",
                "api/v1/suggest/marketplace",
                new { controller = "Suggest", action = "SuggestMarketplace", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_page",
                "api/v1/suggest/page",
                new { controller = "Suggest", action = "SuggestPage", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            context.MapRoute(
                "api_v1_suggest_site",
                "api/v1/suggest/site",
                new { controller = "Suggest", action = "SuggestSite", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // The suggest path uses ticket, while the index and search routes use supportdesk.
            // Clients must send the exact literal each route declares.
            context.MapRoute(
                "api_v1_suggest_ticket",
                "api/v1/suggest/ticket",
                new { controller = "Suggest", action = "SuggestTicket", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
            // This is the last route this area registers. Routes mapped elsewhere after
            // RegisterArea returns are tried only for requests that none of the routes above
            // matched.
            context.MapRoute(
                "api_v1_suggest_trainingcalendar",
                "api/v1/suggest/trainingcalendar",
                new { controller = "Suggest", action = "SuggestTrainingCalendar", searchTerm = UrlParameter.Optional },
                new { httpMethod = new System.Web.Routing.HttpMethodConstraint(new string[] { "GET" }) }
            );
        }
    }
}
