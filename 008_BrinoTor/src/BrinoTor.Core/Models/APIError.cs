/*
 * Three error types that each hold a settable Message string, one for each of the IErrors,
 * IAuthorizationError and IOperationError interfaces; their constructors do nothing.
 */
namespace BrinoTor.Core.Models
{
    public class APIRequestError: IErrors
    {
        public string Message { get; set; }

        public APIRequestError()
        {
            
        }
    }

    public class AuthorizationError : IAuthorizationError
    {
        public string Message { get; set; }

        public AuthorizationError()
        {

        }
    }

    public class OperationError: IOperationError
    {
        public string Message { get; set; }

        public OperationError()
        {

        }
    }
}
