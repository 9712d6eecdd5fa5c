/*
 * Gives API controllers helpers that wrap results in APIResult. Plain data is wrapped as is, and
 * an empty sequence becomes null so it is sent as 204. Paged models get current, next, last,
 * previous and first URLs built from the request URL. OutputCache switches off caching for every
 * action, and ModelStateException flattens validation messages into one error list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Serilog;
using System.Web;
using System.Web.Mvc;
using System.Collections.Specialized;

using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Controllers
{
    [OutputCache(NoStore = true, Duration = 0)]
    public abstract class BaseController : Controller
    {
        public APIResult APIResponse(object Data)
        {
            return new APIResult
            {
                Data = Data,
                ContentType = "application/json",
            };
        }

        /// <summary>
        /// Looks at only the first element. A lazy sequence is therefore started here and
        /// enumerated again in full when it is serialized.
        /// </summary>
        public APIResult APIResponse<T>(IEnumerable<T> Data)  // if this is empty, it still return an empty array, so we need a place to take out empties
        {
            bool isEmpty = true;
            foreach (var v in Data)
            {
                isEmpty = false;
                break;
            }

            return new APIResult
            {
                Data = isEmpty ? null : Data,
                ContentType = "application/json",
            };
        }

        /// <summary>
        /// Each link re-parses the original query string, so earlier page values don't carry over
        /// and other parameters are kept. Example: Total 45, Page 2, PerPage 10 gives Next page 3,
        /// Last page 5 (the ceiling of 4.5), Previous page 1 and First page 1. An empty page
        /// becomes null Data, so no Link header is sent, since Paginate runs only in Success.
        /// </summary>
        public APIResult APIResponse<T>(IPaged<T> model)
        {
            var result = APIResponse(model.Models);
            // render pagination data
            result.pagination = new PaginationLinks();

            var uri = new UriBuilder(Request.Url.AbsoluteUri);
            var q = uri.Query;
            NameValueCollection qs;

            qs = HttpUtility.ParseQueryString(q);
            qs.Set("page", model.Page.ToString());
            qs.Set("perPage", model.PerPage.ToString());
            uri.Query = qs.ToString();
            result.pagination.Current = uri.ToString();

            // next and last
            if (model.Total > (model.Page * model.PerPage))
            {
                qs = HttpUtility.ParseQueryString(q);
                qs.Set("page", (model.Page + 1).ToString());
                qs.Set("perPage", model.PerPage.ToString());
                uri.Query = qs.ToString();
                result.pagination.Next = uri.ToString();

                qs = HttpUtility.ParseQueryString(q);
                qs.Set("page", Math.Ceiling((double)model.Total / model.PerPage).ToString());
                qs.Set("perPage", model.PerPage.ToString());
                uri.Query = qs.ToString();
                result.pagination.Last = uri.ToString();
            }
            // if we're past one, show now previous and first
            if (model.Page > 1)
            {
                qs = HttpUtility.ParseQueryString(q);
                qs.Set("page", (model.Page - 1).ToString());
                qs.Set("perPage", model.PerPage.ToString());
                uri.Query = qs.ToString();
                result.pagination.Previous = uri.ToString();

                qs = HttpUtility.ParseQueryString(q);
                qs.Set("page", (1).ToString());
                qs.Set("perPage", model.PerPage.ToString());
                uri.Query = qs.ToString();
                result.pagination.First = uri.ToString();
            }

            return result;
        }

        public object ModelStateException()
        {
            // Collects the error messages from all model state entries into one flat list, in
            // entry order.
            var messages = (from v in ModelState.Values.SelectMany(v => v.Errors) select v.ErrorMessage).ToList(); // flatten the mixed data structure
            var errors = new ModelStateErrors<string>();
            errors.AddRange(messages);
            return errors;
        }
    }
}
