/*
 * Turns a bearer token into an authenticated principal in two steps. PayloadFromJWTToken checks
 * expiry and client, looks up that client's API key, verifies the token with it and returns the
 * payload JSON. PrincipleFromJWTPayload then maps that JSON to role, client and userid claims.
 */
using System;
using System.Text;
using Jose;
using Autofac.Extras.DynamicProxy;
using Newtonsoft.Json;
using BrinoTor.Core.Interceptors;
using System.Security.Claims;
using System.Security.Principal;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(InvocationLogger))]
    public class SecurityService : ISecurityService
    {
        protected IAPIKeyService APIKeyService;

        public SecurityService(IAPIKeyService APIKeyService)
        {
            this.APIKeyService = APIKeyService;
        }

        public IPrincipal PrincipleFromJWTPayload(string json)
        {
            // The id becomes the "userid" claim that UserAuthorizeAttribute and
            // StoryBarAuthorizeAttribute compare against route ids and story bar owners.
            var anon = new { role = new string[] { "" }, id = 0, client = "" };
            var payload = JsonConvert.DeserializeAnonymousType(json, anon);
            // A non-empty authentication type makes the identity report IsAuthenticated as true.
            var identity = new ClaimsIdentity("JWT");

            // Add Roles
            foreach (var role in payload.role)
                identity.AddClaim(new Claim("role", role));

            // Add client
            identity.AddClaim(new Claim("client", payload.client));

            // Add User
            identity.AddClaim(new Claim("userid", payload.id.ToString()));

            // Generate Principle
            return new ClaimsPrincipal(identity);
        }

        public string PayloadFromJWTToken(string token)
        {
            // The payload is read before any key is known so the client name can select the key;
            // the signature is checked only by the Decode below.
            var tokenPayload = Jose.JWT.Payload(token);

            var anon = new { role = new string[] { "" }, client = "", id = 0, expire = "" };
            var payload = JsonConvert.DeserializeAnonymousType(tokenPayload, anon);

            var client = payload.client;
            if (payload.expire == null)
            {
                throw new System.Exception("The token is missing the expiration.");
            }
            // An offset in the value is converted to UTC, and an expiry equal to the current
            // instant already counts as expired.
            var expire = DateTimeOffset.Parse(payload.expire).UtcDateTime;

            if (expire <= DateTime.UtcNow)
            {
                throw new System.Exception("The authorization token is expired " + expire.ToString());
            }
            else if (string.IsNullOrWhiteSpace(client))
            {
                throw new System.Exception("The token is missing the client.");
            }
            else
            {
                var key = APIKeyService.FindAPIKeyByClientName(client);
                // The key's credential, upper-cased and UTF-8 encoded, is the secret Decode
                // verifies against. Decode throws on a bad signature and otherwise returns the
                // payload JSON.
                return key == null ? throw new System.Exception($"The APIKey client name {client} does not exist.") :
                    Jose.JWT.Decode(token, Encoding.UTF8.GetBytes(key.Credential.ToString().ToUpper()));
            }
        }

    }
}
