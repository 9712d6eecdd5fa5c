using BrinoTor.Core.Models;
using System;

namespace BrinoTor.Core
{
    public interface IAPIKeyService
    {
        APIKey AddAPIKey(string ClientName, bool Reserved);
        APIKey ChangeAPIKey(APIKey model);
        APIKey FindAPIKey(string ClientName, Guid Credential);
        APIKey FindAPIKeyByClientName(string ClientName);
        bool RemoveAPIKey(int ID);
    }
}
