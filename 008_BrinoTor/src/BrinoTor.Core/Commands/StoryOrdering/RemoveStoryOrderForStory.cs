/*
 * Deletes the ordering rows of one story and leaves the Story row in place. The filter is StoryID
 * alone, so that story's rows in every story bar are removed, and a story with none deletes
 * nothing.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class RemoveStoryOrderForStory : BaseCoreNonQueryCommand
    {
        protected int StoryID;

        public RemoveStoryOrderForStory(ICoreRepository Repository, int StoryID)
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
            return @"DELETE FROM 
                        StoryOrder
                    WHERE
                        StoryID=@StoryID;";
        }
    }
}
