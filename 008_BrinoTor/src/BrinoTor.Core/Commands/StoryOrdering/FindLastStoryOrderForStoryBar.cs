/*
 * Finds the order row with the highest Ordinal in a story bar, or returns null when the bar has
 * none.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class FindLastStoryOrderForStoryBar : BaseCoreCommand
    {
        protected int StoryBarID;

        public FindLastStoryOrderForStoryBar(ICoreRepository Repository, int StoryBarID)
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
            // TOP 1 with ORDER BY Ordinal DESC picks the largest value: ordinals 3, 1 and 7 give
            // the row with 7. If two rows share the top value, which one comes back is not fixed.
            return @"SELECT TOP 1 *
                    FROM StoryOrder
                    WHERE
                        StoryBarID=@StoryBarID
                    ORDER BY Ordinal DESC;";
        }

        //----------------------------------------
        // Results

        public StoryOrder Result()
        {
            StoryOrder order = new StoryOrder();
            // No row means the bar has no ordering, so null is returned.
            foreach (int index in this.results())
            {
                order.From(this);
                return order;
            }
            return null;
        }
    }
}
