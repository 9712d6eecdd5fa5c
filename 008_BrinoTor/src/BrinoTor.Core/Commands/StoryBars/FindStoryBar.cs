/*
 * Fetches one StoryBar by ID with SELECT *, so the model is filled from all the columns the table
 * has.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.StoryBars
{
    public class FindStoryBar : BaseCoreCommand
    {
        protected int ID;

        public FindStoryBar(ICoreRepository Repository, int ID)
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
            return @"SELECT *
                    FROM StoryBar
                    WHERE
                        ID=@ID;";

        }

        /// <summary>
        /// Returns the first matching row as a StoryBar, or null when no row has that ID.
        /// </summary>
        public StoryBar Result()
        {


            var model = new StoryBar();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }


}
