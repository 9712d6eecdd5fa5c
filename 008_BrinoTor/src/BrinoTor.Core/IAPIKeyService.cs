using BrinoTor.Core.Models;

namespace BrinoTor.Core
{
    /// <summary>
    /// Looks up an API key record by the client's name.
    /// </summary>
    public interface IAPIKeyService
    {
        APIKey FindAPIKeyByClientName(string ClientName);
    }
}
