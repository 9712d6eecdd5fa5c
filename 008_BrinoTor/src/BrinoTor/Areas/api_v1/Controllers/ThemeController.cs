/*
 * Serves API actions to read and change a simple theme, under error-handling, JWT and role-claim
 * filter attributes. Each action hands work to the injected theme service and wraps the result
 * with APIResponse.
 */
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
    [ClaimsAuthorize("role", "sitedesigner")]
    public class ThemeController : BaseController
    {
        protected IThemeService Service;

        public ThemeController(IThemeService Service)
        {
            this.Service = Service;
        }

        public ActionResult CurrentSimpleTheme()
        {
            return APIResponse(Service.CurrentSimpleTheme());
        }

        public ActionResult ChangeSimpleTheme(ChangeSimpleThemeValidation model)
        {
            if (ModelState.IsValid)
            {
                // Uploaded files go to the service before ChangeSimpleTheme, with the same model,
                // so uploads are handled first.
                if (Request.Files.Count > 0)
                {
                    Service.FileUploads(Request.Files, model);
                }

                return APIResponse(Service.ChangeSimpleTheme(model));
            }

            // An invalid model skips both the upload and the change.
            return APIResponse(ModelStateException());
        }
    }
}
