/*
 * Turns a controller's data into a JSON HTTP response whose status code depends on the data's
 * type. ExecuteResult sets the content headers, then sends null data to an empty 204, IErrors and
 * string arrays to 400, IAuthorizationError to 401, IOperationError to 403, and anything else to
 * Success. Success adds a Link header when the pagination property has been set, uses 201 for POST
 * requests, and serializes with camel-case names and UTC dates. PaginationLinks holds the URLs
 * that Paginate turns into that header.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using System.Linq;

using Newtonsoft.Json.Serialization;

namespace BrinoTor.Core.ActionResults
{
    public class APIResult : JsonResult
    {
        public PaginationLinks pagination { get; set; }

        /// <summary>
        /// Sends 204 with an empty body; the JSON content type set earlier is still sent.
        /// </summary>
        private void Empty(HttpRequestBase request, HttpResponseBase response)
        {
            response.StatusCode = 204;
            response.StatusDescription = "No Content";
            response.Write("");
        }

        /// <summary>
        /// The error writers serialize with default settings, so unlike Success their property
        /// names keep their declared casing.
        /// </summary>
        private void Error(HttpResponseBase response, IErrors model)
        {
            response.StatusCode = 400;
            response.StatusDescription = "Bad Request";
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

        /// <summary>
        /// The model argument is the same object as Data; the body is serialized from Data. The
        /// status is left unchanged for every method other than POST, so a PUT or DELETE that
        /// returns data does not get 201.
        /// </summary>
        private void Success(HttpRequestBase request, HttpResponseBase response, object model)
        {
            if (this.pagination != null)
            {
                // Runs before the body is written, because headers can no longer be added once
                // output has been sent.
                Paginate(response);
            }

            var settings = new JsonSerializerSettings();

            if (request.HttpMethod == "POST")
            {
                response.StatusCode = 201;
                response.StatusDescription = "Created";
            }

            // any time we put something on the output, must clean it up for JS
            settings.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            var json = JsonConvert.SerializeObject(this.Data, settings);
            response.Write(json);
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            HttpResponseBase response = context.HttpContext.Response;
            HttpRequestBase request = context.HttpContext.Request;

            if (!String.IsNullOrEmpty(ContentType))
            {
                response.ContentType = ContentType;
            }
            else
            {
                response.ContentType = "application/json";
            }

            if (ContentEncoding != null)
            {
                response.ContentEncoding = ContentEncoding;
            }

            // The checks run in this order, so data that implements more than one of these
            // interfaces gets the first matching status. Any string array, whatever it holds, is
            // treated as a list of errors.
            if (Data == null)
            {
                Empty(request, response);
            }
            else
            {
                if (Data is IErrors) { Error(response, (IErrors)Data); }
                else if (Data is string[]) { ErrorArray(response, (string[])Data); }
                else if (Data is IAuthorizationError) { Unauthorized(response, (IAuthorizationError)Data); }
                else if (Data is IOperationError) { Forbidden(response, (IOperationError)Data); }
                else { Success(request, response, Data); }
            }
        }

        /// <summary>
        /// Builds one Link header with entries in the order first, previous, current, next, last,
        /// skipping null links and joining with commas. For example, with only Current and Next set
        /// it holds two entries. No header is added when all five are null.
        /// </summary>
        protected void Paginate(HttpResponseBase response)
        {
            var links = new List<string>();

            // first, previous, current, next, last;

            if (this.pagination.First != null){
                links.Add(string.Format("<{0}>; rel=\"first\"", this.pagination.First));
            }

            if (this.pagination.Previous != null)
            {
                links.Add(string.Format("<{0}>; rel=\"previous\"", this.pagination.Previous));
            }

            if (this.pagination.Current != null)
            {
                links.Add(string.Format("<{0}>; rel=\"current\"", this.pagination.Current));
            }

            if (this.pagination.Next != null)
            {
                links.Add(string.Format("<{0}>; rel=\"next\"", this.pagination.Next));
            }

            if (this.pagination.Last != null)
            {
                links.Add(string.Format("<{0}>; rel=\"last\"", this.pagination.Last));
            }

            if (links.Count > 0){
                response.Headers.Add("Link", string.Join(",", links));
            }
        }
    }

    public class PaginationLinks
    {
        public string First;
        public string Next;
        public string Previous;
        public string Last;
        public string Current;
    }
}
