namespace BrinoTor.Core
{
    /// <summary>
    /// Declares no members, so callers of this type can reach none of IntegrationService's methods
    /// through it.
    /// </summary>
    public interface IIntegrationService
    {
    }
}
