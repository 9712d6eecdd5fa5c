/*
 * Exposes endpoints that change the log level and report the log location, passing each request to
 * the injected service and wrapping its result with APIResponse.
 */
using BrinoTor.Core.Controllers;
using BrinoTor.Filters;
using BrinoTor.Areas.api_v1.Models;
using IConfigService = BrinoTor.Core.IProductService;
using System.Web.Mvc;

namespace BribeRix.API.Areas.api_v1.Controllers
{
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "admin")]
    public class ConfigController : BaseController
    {
        protected IConfigService Service;

        public ConfigController(IConfigService Service)
        {
            this.Service = Service;
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult ChangeLogLevel(ChangeAppSettingValidation model)
        {
            // Invalid input never reaches the service; the model-state errors are returned through
            // the same APIResponse wrapper instead.
            if (ModelState.IsValid)
            {
                return APIResponse(Service.ChangeLogLevel(model));
            }

            return APIResponse(ModelStateException());
        }
        public ActionResult FindLogLocation()
        {
            return APIResponse(Service.FindLogLocation());
        }
    }
}
