/*
 * Turns a controller's Data object into a JSON HTTP response, and picks the status code from
 * Data's runtime type. ExecuteResult first sets the content type and encoding, then hands off to
 * one private writer. IErrors and string arrays give 400, IAuthorizationError gives 401,
 * IOperationError gives 403, null gives 204, and anything else goes to Success. Success adds an
 * optional Link header built from pagination, then writes camel-cased JSON with UTC dates, and
 * marks POST responses as 201.
 */
using BribeRix.API.ActionResults;
using BrinoTor.Core;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BribeRix.API.ActionResults
{
    public class APIResult : JsonResult
    {
        /// <summary>
        /// Optional; when set, Success turns it into a Link header, and when null no Link header is
        /// added.
        /// </summary>
        public PaginationLinks pagination { get; set; }

        private void Empty(HttpRequestBase request, HttpResponseBase response)
        {
            // Used whenever Data is null, so a null result always means 204 with an empty body.
            response.StatusCode = 204;
            response.StatusDescription = "No Content";
            response.Write("");
        }

        private void Error(HttpResponseBase response, IErrors model)
        {
            response.StatusCode = 400;
            response.StatusDescription = "Bad Request";
            // Error bodies use the default serializer settings, so unlike Success their property
            // names keep their declared casing.
            response.Write(JsonConvert.SerializeObject(model));
        }

        private void ErrorArray(HttpResponseBase response, string[] errors)
        {
            response.StatusCode = 400;
            response.StatusDescription = "Bad Request";
            response.Write(JsonConvert.SerializeObject(errors));
        }

        private void Unauthorized(HttpResponseBase response, IAuthorizationError model)
        {
            response.StatusCode = 401;
            response.StatusDescription = "Unauthorized";
            response.Write(JsonConvert.SerializeObject(model));
        }

        private void Forbidden(HttpResponseBase response, IOperationError model)
        {
            response.StatusCode = 403;
            response.StatusDescription = "Forbidden";
            response.Write(JsonConvert.SerializeObject(model));
        }

        private void Success(HttpRequestBase request, HttpResponseBase response, object model)
        {
            // The Link header is added here, before the body is written below.
            if (pagination != null)
                Paginate(response);

            JsonSerializerSettings settings = new JsonSerializerSettings();
            // Only POST changes the status; any other method keeps whatever status the response
            // already has.
            if (request.HttpMethod == "POST")
            {
                response.StatusCode = 201;
                response.StatusDescription = "Created";
            }
            settings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            settings.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();
            // Serializes the Data property; model carries the same object, as passed in from
            // ExecuteResult.
            response.Write(JsonConvert.SerializeObject(Data, settings));
        }

        // Overrides the standard controller result execution function
        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // Get information about the HTTP response: HTTP Code, etc
            HttpResponseBase response = context.HttpContext.Response;

            // Get information about the HTTP request : HTTP Method
            HttpRequestBase request = context.HttpContext.Request;


            // Set the content type to JSON
            if (!string.IsNullOrEmpty(ContentType))
                response.ContentType = ContentType;
            else
                response.ContentType = "application/json";

            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;

            // Custom behaviour based on the Data object
            if (Data != null)
            {
                // The checks run in this order, so an object implementing several of these
                // interfaces takes the first match: one that is both IErrors and
                // IAuthorizationError gets 400, not 401. A string[] is always written as a 400
                // error list, never as a success payload.
                if (Data is IErrors)
                    Error(response, ((IErrors)Data));
                else if (Data is string[])
                    ErrorArray(response, ((string[])Data));
                else if (Data is IAuthorizationError)
                    Unauthorized(response, ((IAuthorizationError)Data));
                else if (Data is IOperationError)
                    Forbidden(response, ((IOperationError)Data));
                else
                    Success(request, response, Data);
            }
            else
            {
                Empty(request, response);
            }
        }

        /// <summary>
        /// Builds one Link header in the fixed order first, previous, current, next, last, skips
        /// null entries and joins the rest with commas and no spaces. For example, First
        /// "/x?page=1" and Next "/x?page=3" give &lt;/x?page=1&gt;; rel="first",&lt;/x?page=3&gt;;
        /// rel="next".
        /// </summary>
        protected void Paginate(HttpResponseBase response)
        {
            List<string> links = new List<string>();
            if (pagination.First != null)
                links.Add(String.Format("<{0}>; rel=\"first\"", pagination.First));
            if (pagination.Previous != null)
                links.Add(String.Format("<{0}>; rel=\"previous\"", pagination.Previous));
            if (pagination.Current != null)
                links.Add(String.Format("<{0}>; rel=\"current\"", pagination.Current));
            if (pagination.Next != null)
                links.Add(String.Format("<{0}>; rel=\"next\"", pagination.Next));
            if (pagination.Last != null)
                links.Add(String.Format("<{0}>; rel=\"last\"", pagination.Last));
            // If every link is null, no Link header is sent at all.
            if (links.Count > 0)
                response.Headers.Add("Link", String.Join(",", links));
        }
    }

    /// <summary>
    /// Holds the URLs that Paginate writes; each non-null value is placed verbatim between angle
    /// brackets.
    /// </summary>
    public class PaginationLinks
    {
        public string First;
        public string Next;
        public string Previous;
        public string Last;
        public string Current;
    }
}
