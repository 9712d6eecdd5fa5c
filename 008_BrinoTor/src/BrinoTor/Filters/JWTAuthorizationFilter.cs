/*
 * Authenticates each request from an Authorization "Bearer" header. ISecurityService validates the
 * token and, on success, the resulting principal replaces the request's. A missing or malformed
 * header, or a validation error, sets a JSON APIRequestError result instead.
 */
using Serilog;
using BrinoTor.Areas.api_v1.Models;
using BrinoTor.Core;
using BrinoTor.Core.ActionResults;
using BrinoTor.Core.Models;
using System;
using System.Security.Claims;
using System.Web.Mvc;
using System.Web.Mvc.Filters;

namespace BrinoTor.Filters
{
    public class JWTAuthorizationFilter : ActionFilterAttribute, IAuthenticationFilter
    {
        public ISecurityService Service { get; set; }

        public void OnAuthentication(AuthenticationContext filterContext)
        {
            var headerToken = filterContext.HttpContext.Request.Headers.Get("Authorization");

            // A request header is required to process a valid JWT token
            if (!string.IsNullOrEmpty(headerToken) && headerToken.StartsWith("Bearer "))
            {
                // For "Bearer abc.def" this yields "abc.def". The prefix check is case-sensitive,
                // so "bearer abc.def" goes to the missing-token branch.
                string jwtToken = headerToken.Substring("Bearer ".Length);

                // validates and sets token if valid
                if (!string.IsNullOrWhiteSpace(jwtToken))
                {
                    try
                    {
                        // Throws for an expired token, a missing or unknown client, or a bad
                        // signature, and the catch below turns each of these into an error result
                        // carrying the exception message.
                        var payload = Service.PayloadFromJWTToken(jwtToken);

                        // Successful authentication only occurs when the valid token is set on the request object
                        if (payload != null)
                        {
                            // MVC carries this principal into HttpContext.User, which the
                            // claims-based filters read later.
                            filterContext.Principal = Service.PrincipleFromJWTPayload(payload);
                        }
                    }
                    catch (System.Exception e)
                    {
                        var result = new APIResult();
                        var error = new APIRequestError();
                        error.Message = e.Message;
                        result.Data = error;
                        result.ContentType = "application/json";
                        filterContext.Result = result;
                    }
                }
            }
            else
            {
                var result = new APIResult();
                var error = new APIRequestError();
                error.Message = "Authorization token missing or malformed!";
                result.Data = error;
                result.ContentType = "application/json";
                filterContext.Result = result;
            }
        }

        /// <summary>
        /// No challenge is added; failures are reported only through the Result set above.
        /// </summary>
        public void OnAuthenticationChallenge(AuthenticationChallengeContext filterContext)
        {
           
        }
    }
}
