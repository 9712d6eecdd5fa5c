/*
 * Returns a story's order row looked up by StoryID alone, or null when the story has none.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class FindStoryOrderForStory : BaseCoreCommand
    {
        protected int StoryID;

        public FindStoryOrderForStory(ICoreRepository Repository, int StoryID)
        {
            this.Repository = Repository;

            this.StoryID = StoryID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@StoryID", StoryID)
            };
        }

        public override string getQuery()
        {
            // No StoryBarID is given, so if the story has order rows in more than one bar, all of
            // them match. The row used is whichever comes first, with no ORDER BY to fix it.
            return @"SELECT *
                    FROM StoryOrder
                    WHERE
                        StoryID=@StoryID;";
        }

        //----------------------------------------
        // Results

        public StoryOrder Result()
        {
            StoryOrder order = new StoryOrder();
            // Null marks a story with no ordering row.
            foreach (int index in this.results())
            {
                order.From(this);
                return order;
            }
            return null;
        }


    }
}
