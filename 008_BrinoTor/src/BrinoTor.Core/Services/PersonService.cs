/*
 * Looks up the Person linked to a user id by running a FindPersonByUser command against the
 * injected repository, and turns a failed command into an exception.
 */
using BrinoTor.Core.Commands.People;
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Interceptors;
using System;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(InvocationLogger))]
    public class PersonService : IPersonService
    {
        protected ICoreRepository Repository;

        public PersonService(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public Person FindPersonByUser(int UserID)
        {
            var command = new FindPersonByUser(Repository, UserID);
            // Result is read only after execute reports success; a false result throws instead of
            // returning null.
            if (!command.execute())
            {
                throw new Exception($"Unable to find Person for UserID {UserID}!.");
            }

            return command.Result();
        }
    }
}
