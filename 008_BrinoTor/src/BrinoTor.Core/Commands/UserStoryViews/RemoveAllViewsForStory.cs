/*
 * Deletes every UserStoryView row for one StoryID across all users. A story with no recorded views
 * deletes nothing, and the command returns no model.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStoryViews
{
    public class RemoveAllViewsForStory : BaseCoreNonQueryCommand
    {
        protected int StoryID;

        public RemoveAllViewsForStory(ICoreRepository Repository, int StoryID)
        {
            this.Repository = Repository;
            this.StoryID = StoryID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@StoryID", StoryID)
            };
        }

        public override string getQuery()
        {
            // Matching on StoryID alone, without UserID, is what clears the views of all users at
            // once.
            return @"DELETE FROM 
                        UserStoryView
                    WHERE
                        StoryID=@StoryID;";
        }
    }
}
