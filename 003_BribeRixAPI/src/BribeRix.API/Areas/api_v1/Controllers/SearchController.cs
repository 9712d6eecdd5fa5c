/*
 * Exposes search endpoints that check the bound input and then hand off to ISearchService,
 * choosing between a text search and a match-all query. Every search action follows one pattern:
 * if ModelState is invalid, the result of ModelStateException() is returned through APIResponse.
 * Otherwise a non-null q selects the Search* service method and a null q selects the matching
 * MatchAll* method, and both get the same filter and paging values. Actions ending in ByApp also
 * pass id first, which picks the service overload that takes it. The class-level attributes apply
 * to every action here, including Index and ClusterHealth.
 */
using System;
using BrinoTor.Core.Controllers;
using System.Web.Mvc;
using BrinoTor.Filters;
using BribeRix.Services;
using Serilog;
using BribeRix.Models;
using Nest;

namespace BribeRix.API.Areas.api_v1.Controllers
{
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "user")]
    public class SearchController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action; the controller keeps no other
        /// state.
        /// </summary>
        protected ISearchService Service;

        /// <summary>
        /// The service is supplied from outside, so whatever creates the controller must provide an
        /// ISearchService.
        /// </summary>
        public SearchController(ISearchService Service)
        {
            this.Service = Service;
        }
        
        public ActionResult Index()
        {
            // Returns the default view instead of going through APIResponse like the other
            // actions.
            return View();
        }
        
        // GET: api_v1/Search
        public ActionResult ClusterHealth()
        {
            // Takes no input, so no ModelState check is made before the service is called.
            return APIResponse(Service.ClusterHealth());
        }

        // GET: api_v1/Search
        public ActionResult SearchAll(SearchFilter model, string q = "", int page = 1, int perPage = 10)
        {
            // An invalid ModelState returns the error result at once, and the service is not
            // called at all.
            if (ModelState.IsValid)
            {
                // Here q defaults to an empty string and IsNullOrEmpty is used, so both a missing
                // q and q="" go to MatchAll. The other actions test only for null.
                if (!string.IsNullOrEmpty(q))
                    return APIResponse(Service.SearchAll(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAll(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchAppBuilderByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            // id and the filter are taken from the request and passed on as they are; this action
            // makes no check on id's value.
            if (ModelState.IsValid)
            {
                // Any non-null q, even an empty one, goes to SearchAppBuilder rather than the
                // match-all method.
                if (q != null)
                    return APIResponse(Service.SearchAppBuilder(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllAppBuilder(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchApplication(string q, int page = 1, int perPage = 10)
        {
            // No SearchFilter is bound here, so ModelState reflects only the q, page and perPage
            // parameters.
            if (ModelState.IsValid)
            {
                // Both service calls take just q and paging, with no filter argument.
                if (q != null)
                    return APIResponse(Service.SearchApplication(q, page, perPage));
                else
                    return APIResponse(Service.MatchAllApplication(page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchBlogPostByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            // Same flow as SearchAppBuilderByApp, with id passed first to the blog post methods.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchBlogPost(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllBlogPost(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchCompanyStoreByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            // Same flow as the other ByApp actions; only the company store service methods differ.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchCompanyStore(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllCompanyStore(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchDocument(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            // SearchDocument and SearchDocumentByApp call service methods of the same names; this
            // action uses the overloads without id.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchDocument(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllDocument(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchDocumentByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Passing id first selects the id-taking overloads of SearchDocument and
                // MatchAllDocument.
                if (q != null)
                    return APIResponse(Service.SearchDocument(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllDocument(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchEmployee(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // page and perPage default to 1 and 10 and are passed on unchanged. This
                // controller checks no range, so values such as 0 or negatives reach the service
                // as given.
                if (q != null)
                    return APIResponse(Service.SearchEmployee(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllEmployee(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchEvent(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // The overloads without id are used; SearchEventByApp below calls the same names
                // with id.
                if (q != null)
                    return APIResponse(Service.SearchEvent(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllEvent(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchEventByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Here id goes first, which selects the id-taking SearchEvent and MatchAllEvent
                // overloads.
                if (q != null)
                    return APIResponse(Service.SearchEvent(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllEvent(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search 
        public ActionResult SearchForm(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            // Same flow as SearchDocument: the filter is bound, but no id is passed.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchForm(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllForm(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchForumByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // The null test on q decides between SearchForum and MatchAllForum; model and
                // paging go to both unchanged.
                if (q != null)
                    return APIResponse(Service.SearchForum(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllForum(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchGraphicAppByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Same ByApp flow, sending id, filter and paging to the graphic app service
                // methods.
                if (q != null)
                    return APIResponse(Service.SearchGraphicApp(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllGraphicApp(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchJob(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            // Same flow as SearchEmployee, sending the filter and paging to the job service
            // methods.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchJob(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllJob(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchLibraryByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Same ByApp flow; the library methods get id first, then q when present.
                if (q != null)
                    return APIResponse(Service.SearchLibrary(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllLibrary(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchMarketplace(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // The overloads without id are used, and the filter and paging go straight
                // through.
                if (q != null)
                    return APIResponse(Service.SearchMarketplace(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllMarketplace(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchPage(SearchFilter model, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // A non-null q searches pages; a null q lists them through MatchAllPage with the
                // same filter and paging.
                if (q != null)
                    return APIResponse(Service.SearchPage(q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllPage(model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchSite(string q, int page = 1, int perPage = 10)
        {
            // Like SearchApplication, no filter is bound here, so only q and paging reach the
            // service.
            if (ModelState.IsValid)
            {
                if (q != null)
                    return APIResponse(Service.SearchSite(q, page, perPage));
                else
                    return APIResponse(Service.MatchAllSite(page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchTicketByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Same ByApp flow, routed to the ticket service methods.
                if (q != null)
                    return APIResponse(Service.SearchTicket(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllTicket(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Search
        public ActionResult SearchTrainingCalendarByApp(SearchFilter model, int id, string q, int page = 1, int perPage = 10)
        {
            if (ModelState.IsValid)
            {
                // Same ByApp flow as the rest; SearchTrainingCalendar gets q only when q is
                // non-null, otherwise MatchAllTrainingCalendar runs.
                if (q != null)
                    return APIResponse(Service.SearchTrainingCalendar(id, q, model, page, perPage));
                else
                    return APIResponse(Service.MatchAllTrainingCalendar(id, model, page, perPage));
            }
            else
                return APIResponse(ModelStateException());
        }
    }
}
