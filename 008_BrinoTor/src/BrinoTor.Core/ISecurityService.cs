using System.Security.Principal;

namespace BrinoTor.Core
{
    /// <summary>
    /// Turns a token into its signature-checked payload, and a payload into a principal.
    /// </summary>
    public interface ISecurityService
    {
        IPrincipal PrincipleFromJWTPayload(string json);
        string PayloadFromJWTToken(string token);
    }
}
