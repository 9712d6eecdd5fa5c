namespace BrinoTor.Core
{
    // Marker interfaces: APIResult answers an IErrors with 400, an IAuthorizationError with 401 and an IOperationError with 403.
    public interface IErrors { }

    /// <summary>
    /// These have no members. Only whether a result implements one matters.
    /// </summary>
    public interface IAuthorizationError { }

    public interface IOperationError { }
}
