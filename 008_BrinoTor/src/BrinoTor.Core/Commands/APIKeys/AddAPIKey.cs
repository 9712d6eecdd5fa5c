/*
 * Inserts an API key row and returns it as an APIKey. The caller gives only ClientName and
 * Reserved; the database makes the Credential with NEWID(), so it is never passed in. Result reads
 * the row that OUTPUT INSERTED.* sends back.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.APIKeys
{
    public class AddAPIKey : BaseCoreCommand
    {
        protected string ClientName;
        protected bool Reserved;

        public AddAPIKey(ICoreRepository Repository, string ClientName, bool Reserved)
        {
            this.Repository = Repository;

            this.ClientName = ClientName;
            this.Reserved = Reserved;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { 
                new SqlParameter("@ClientName", ClientName), 
                new SqlParameter("@Reserved", Reserved) 
            };
        }

        public override string getQuery()
        {
            return @"INSERT APIKey (ClientName, Credential, Reserved) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@ClientName, NEWID(), @Reserved);";
        }

        //----------------------------------------
        // Results
        public APIKey Result()
        {
            // Created before the loop, so if results() yields nothing, an unfilled APIKey is
            // returned instead of null. The break keeps only the first item.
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
