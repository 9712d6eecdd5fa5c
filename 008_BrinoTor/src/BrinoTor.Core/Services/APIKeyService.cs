/*
 * Exposes API key operations by turning each call into a command object over the shared
 * repository: the method builds the command with its arguments, calls execute() and, on success,
 * reads Result(). Adding and removing throw a plain Exception when execute() fails, while changing
 * and finding return null instead, so callers must be ready for both styles.
 */
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Commands.APIKeys;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;

namespace BrinoTor.Core.Services
{
    /// <summary>
    /// Autofac's dynamic proxy routes calls through InvocationLogger when this type is registered
    /// with interception enabled.
    /// </summary>
    [Intercept(typeof(InvocationLogger))]
    public class APIKeyService : IAPIKeyService
    {
        protected ICoreRepository repository;

        public APIKeyService(ICoreRepository repository)
        {
            this.repository = repository;
        }

        public APIKey AddAPIKey(string ClientName, bool Reserved)
        {
            var addAPIKey = new AddAPIKey(repository, ClientName, Reserved);
            // A failed insert surfaces as an exception carrying the client name rather than as a
            // null key.
            if (!addAPIKey.execute())
            {
                throw new Exception(string.Format("Tried creating {0} APIKey but it was unsuccessful", ClientName));
            }
            return addAPIKey.Result();
        }

        public APIKey ChangeAPIKey(APIKey model)
        {
            // model is dereferenced without a check, so a null model throws before any command
            // runs.
            var changeAPIKey = new ChangeAPIKey(repository, model.ID, model.ClientName, model.Credential, model.Reserved);
            if (changeAPIKey.execute())
            {
                return changeAPIKey.Result();
            }
            return null;
        }

        public APIKey FindAPIKey(string ClientName, Guid Credential)
        {
            var findAPIKey = new FindAPIKey(repository, ClientName, Credential);
            if (findAPIKey.execute())
            {
                return findAPIKey.Result();
            }
            return null;
        }

        public APIKey FindAPIKeyByClientName(string ClientName)
        {
            var findAPIKeyByClientName = new FindAPIKeyByClientName(repository, ClientName);
            if (findAPIKeyByClientName.execute())
            {
                return findAPIKeyByClientName.Result();
            }
            return null;
        }

        public bool RemoveAPIKey(int ID)
        {
            var removeAPIKey = new RemoveAPIKey(repository, ID);
            if (!removeAPIKey.execute())
            {
                throw new Exception(string.Format("Tried deleteing by APIKey.ID {0}, but it was unsuccessful", ID));
            }

            // Reached only after execute() returned true; the returned flag comes from the
            // command's own isSuccess().
            return removeAPIKey.isSuccess();
        }
    }
}
