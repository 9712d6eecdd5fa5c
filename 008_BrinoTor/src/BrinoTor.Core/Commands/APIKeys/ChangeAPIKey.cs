/*
 * Overwrites ClientName, Credential and Reserved of the API key with the given ID and returns the
 * row as it stands after the update. All three columns are always set, so a caller changing one of
 * them must pass the current values of the other two.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.APIKeys
{
    public class ChangeAPIKey : BaseCoreCommand
    {
        protected int ID;
        protected string ClientName;
        protected Guid Credential;
        protected bool Reserved;

        public ChangeAPIKey(ICoreRepository Repository, int ID, string ClientName, Guid Credential, bool Reserved)
        {
            this.Repository = Repository;

            this.ClientName = ClientName;
            this.Credential = Credential;
            this.Reserved = Reserved;

            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { 
                new SqlParameter("@ClientName", ClientName), 
                new SqlParameter("@Credential", Credential), 
                new SqlParameter("@Reserved", Reserved), 
                new SqlParameter("@ID", ID) 
            };
        }

        public override string getQuery()
        {
            // OUTPUT INSERTED.* in an UPDATE gives the new column values. When no row has the ID,
            // no row comes back.
            return @"Update APIKey                     
                     SET
                        ClientName=@ClientName,
                        Credential=@Credential,
                        Reserved=@Reserved
                    OUTPUT INSERTED.*
                    WHERE
                        ID=@ID";
        }

        //----------------------------------------
        // Results
        public APIKey Result()
        {
            // With no row returned this still gives an empty APIKey, not null, so a missing ID
            // cannot be told apart from the result alone.
            APIKey Key = new APIKey();
            foreach (int index in this.results())
            {
                Key.From(this);
                break;
            }
            return Key;
        }
    }
}
