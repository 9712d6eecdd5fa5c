/*
 * Adds one to the ClickTotal of the story identified by its Story ID, as a non-query command with
 * no Result.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStoryViews
{
    public class IncrementStoryClickTotal : BaseCoreNonQueryCommand
    {
        protected int ID;

        public IncrementStoryClickTotal(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;
            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@ID", ID)
            };
        }

        public override string getQuery()
        {
            // The increment happens in a single UPDATE on the server, so this code does not read
            // the value and write it back. A NULL ClickTotal stays NULL, since NULL + 1 is NULL.
            return @"UPDATE Story
                    SET ClickTotal = ClickTotal + 1
                    WHERE
                        ID=@ID;";
        }
    }
}
