/*
 * Deletes every StoryOrder row of one story bar at once and returns no data; the Story rows
 * themselves are not touched. A bar with no ordering rows deletes nothing.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class RemoveAllStoryOrderingForStoryBar : BaseCoreNonQueryCommand
    {
        protected int StoryBarID;

        public RemoveAllStoryOrderingForStoryBar(ICoreRepository Repository, int StoryBarID)
        {
            this.Repository = Repository;

            this.StoryBarID = StoryBarID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@StoryBarID", StoryBarID)
            };
        }

        public override string getQuery()
        {
            // Filtered by StoryBarID only, so the ordinals of all the bar's stories are removed
            // together.
            return @"DELETE FROM 
                        StoryOrder
                    WHERE
                        StoryBarID=@StoryBarID;";
        }
    }
}
