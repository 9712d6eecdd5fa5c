using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using BrinoTor.Core;
using BrinoTor.Core.Models;
using BrinoTor.Core.Controllers;
using BrinoTor.Filters;
using BrinoTor.Areas.api_v1.Models;

namespace BrinoTor.Areas.api_v1.Controllers {
    /// <summary>
    /// This is the API endpoint controller for interacting with the Product.
    /// </summary>
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "admin")]
    public class ProductController : BaseController {
        /// <summary>
        /// The core Product Service.
        /// </summary>
        protected IProductService Service;

        /// <summary>
        /// A Constructor
        /// </summary>
        /// <param name="Service">
        /// The core Product Service.
        /// </param>
        public ProductController(IProductService Service) {
            this.Service = Service;
        }   

        /// <summary>
        /// /api/v1/product/updates
        /// </summary>
        /// <returns>
        /// WebAPIModel: A WebAPI compliant Model
        /// </returns>
        public ActionResult ListUpdates() {
            // The service result is wrapped as is, so an empty sequence still gives a normal
            // response.
            IEnumerable<ProductUpdate> Entities = Service.ListUpdates();

            return APIResponse(Entities);
        }

        /// <summary>
        /// /api/v1/product/loglevel
        /// </summary>
        /// <param name="model">
        /// An AppSetting Model class, and special metadata class for validations
        /// </param>
        /// <returns>
        /// WebAPIModel: A WebAPI compliant Model
        /// </returns>
        public ActionResult ChangeLogLevel(ChangeAppSettingValidation model) {
            // Validation comes from the attributes that ChangeAppSettingMetaData attaches to
            // AppSetting. An empty Value or a Name over 50 characters goes to ModelStateException
            // and never reaches the service.
            if (ModelState.IsValid) {
                return APIResponse(Service.ChangeLogLevel(model));
            }

            // Invalid input is reported through the same APIResponse wrapper, so clients get one
            // response shape for success and for validation errors.
            return APIResponse(ModelStateException());
        }

        /// <summary>
        /// /api/v1/product/loglocation
        /// </summary>
        /// <returns>
        /// WebAPIModel: A WebAPI compliant Model
        /// </returns>
        public ActionResult FindLogLocation() {
            // Unlike ChangeLogLevel, this takes no input and goes straight to the service.
            return APIResponse(Service.FindLogLocation());
        }
    }
}
