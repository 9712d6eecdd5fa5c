/*
 * Fetches the API key stored under a client name, ignoring the credential, and returns it or null.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.APIKeys
{
    public class FindAPIKeyByClientName : BaseCoreCommand
    {
        protected string ClientName;

        public FindAPIKeyByClientName(ICoreRepository Repository, string ClientName)
        {
            this.Repository = Repository;

            this.ClientName = ClientName;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { 
                new SqlParameter("@ClientName", ClientName) 
            };
        }

        public override string getQuery()
        {
            // Nothing here limits the match to one row. If several keys share the name, the query
            // returns them all in no set order.
            return @"SELECT 
                        ID, ClientName, Credential, Reserved
                    FROM 
                        APIKey
                    WHERE
                        ClientName=@ClientName";
        }

        //----------------------------------------
        // Results
        public APIKey Result()
        {
            APIKey Key = new APIKey();
            // Only the first item is used, so with duplicate names it is not fixed which key is
            // returned. With no match, null is returned.
            foreach (int index in this.results())
            {
                Key.From(this);
                return Key;
            }
            return null;
        }
    }
}
