using BrinoTor.Core.Models;

namespace BrinoTor.Core
{
    /// <summary>
    /// Looks up the Person tied to a user ID.
    /// </summary>
    public interface IPersonService
    {
        Person FindPersonByUser(int UserID);
    }
}
