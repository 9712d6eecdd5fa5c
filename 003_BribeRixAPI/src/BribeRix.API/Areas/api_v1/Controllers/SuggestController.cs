/*
 * Serves type-ahead suggestion lookups over HTTP, with one action per content area such as
 * applications, blog posts, employees, forums or tickets. Each action takes the query text q,
 * checks the bound model state, awaits the matching suggestion service method and passes the
 * result to the base controller's APIResponse helper. When the model state is invalid, the service
 * is not called, and APIResponse gets the result of ModelStateException instead. The service set
 * once by the constructor is the only state the actions share.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrinoTor.Core.Controllers;
using BrinoTor.Filters;
using BribeRix.Models;
using BribeRix.Services;

namespace BribeRix.API.Areas.api_v1.Controllers
{
    /// <summary>
    /// These three attributes are on the class, so they cover every action below, and no action
    /// adds its own. A request must pass the JWT filter and carry a "role" claim of "user" before
    /// any lookup runs.
    /// </summary>
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "user")]
    public class SuggestController : BaseController
    {
        /// <summary>
        /// Set only by the constructor and read by every Suggest action; protected, so derived
        /// controllers can reach the same service.
        /// </summary>
        protected ISuggestService Service;

        /// <summary>
        /// Receives the service from whatever creates the controller. There is no null check, so a
        /// null service fails only when an action first calls it.
        /// </summary>
        public SuggestController(ISuggestService Service)
        {
            this.Service = Service;
        }
        
        /// <summary>
        /// Returns the view that MVC's naming convention finds for an action named Index, with no
        /// model. Unlike the other actions, it does not go through APIResponse.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }
        
        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestAll(string q = "")
        {
            // Checking ModelState first keeps a failed binding from reaching the service. When q
            // is left out of the request, the default "" is passed, so the service gets an empty
            // string rather than null in that case.
            if (ModelState.IsValid)
            {
                // Every action below repeats this awaited call; only the service method changes
                // from action to action.
                return APIResponse(await Service.SuggestAllAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestAppBuilder(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestAppBuilderAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestApplication(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestApplicationAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestBlogPost(string q = "")
        {
            if (ModelState.IsValid)
            {
        return APIResponse(await Service.SuggestBlogPostAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestCompanyStore(string q = "")
        {
            if (ModelState.IsValid)
            {
        return APIResponse(await Service.SuggestCompanyStoreAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestEmployee(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestEmployeeAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestEvent(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestEventAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestForm(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestFormAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestForum(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestForumAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestGraphicApp(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestGraphicAppAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestJob(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestJobAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }
        
        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestLibrary(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestLibraryAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestMarketplace(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestMarketplaceAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestPage(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestPageAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestSite(string q = "")
        {
            if (ModelState.IsValid)
            {
                return APIResponse(await Service.SuggestSiteAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestTicket(string q = "")
        {
            if (ModelState.IsValid)
            {
                // The action is named for tickets but calls SuggestSupportDeskAsync, so ticket
                // suggestions come from the support desk lookup. Renaming either side must keep
                // this pairing.
                return APIResponse(await Service.SuggestSupportDeskAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }

        // GET: api_v1/Suggest
        public async Task<ActionResult> SuggestTrainingCalendar(string q = "")
        {
            if (ModelState.IsValid)
            {
                // As in the other actions, the service result goes to APIResponse unchanged, so
                // any shaping of the reply happens in the service or in the base controller.
                return APIResponse(await Service.SuggestTrainingCalendarAsync(q));
            }
            else
                return APIResponse(ModelStateException());
        }
    }
}
