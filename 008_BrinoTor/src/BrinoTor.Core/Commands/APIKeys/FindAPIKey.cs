/*
 * Looks up an API key that matches both a client name and a credential GUID, and returns it or
 * null. Both values must match in the same row, so a right name with a wrong credential finds
 * nothing, just as an unknown name does.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.APIKeys
{
    public class FindAPIKey : BaseCoreCommand
    {
        protected string ClientName;
        protected Guid Credential;

        public FindAPIKey(ICoreRepository Repository, string ClientName, Guid Credential)
        {
            this.Repository = Repository;

            this.ClientName = ClientName;
            this.Credential = Credential;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { 
                new SqlParameter("@ClientName", ClientName), 
                new SqlParameter("@Credential", Credential) 
            };
        }

        public override string getQuery()
        {
            return @"SELECT 
                        ID, ClientName, Credential, Reserved
                    FROM 
                        APIKey
                    WHERE
                        ClientName=@ClientName AND
                        Credential=@Credential";
        }

        //----------------------------------------
        // Results
        public APIKey Result()
        {
            APIKey Key = new APIKey();
            // Returns on the first item, so a second matching row would be ignored. When results()
            // yields nothing, the method returns null rather than the unfilled Key.
            foreach (int index in this.results())
            {
                Key.From(this);
                return Key;
            }
            return null;
        }
    }
}
