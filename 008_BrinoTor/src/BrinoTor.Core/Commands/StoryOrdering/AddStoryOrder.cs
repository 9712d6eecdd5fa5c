/*
 * Records a story's position, Ordinal, within a story bar and returns the inserted StoryOrder row.
 * The Ordinal is written as given. FindLastStoryOrderForStoryBar returns the highest ordinal
 * already in a bar, for example 5 for ordinals 1, 2 and 5, so a next position of 6 can be derived
 * from it.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class AddStoryOrder : BaseCoreCommand
    {
        protected int StoryBarID;
        protected int StoryID;
        protected int Ordinal;

        public AddStoryOrder(ICoreRepository Repository, int StoryBarID, int StoryID, int Ordinal)
        {
            this.Repository = Repository;

            this.StoryBarID = StoryBarID;
            this.StoryID = StoryID;
            this.Ordinal = Ordinal;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@StoryID", StoryID),
                new SqlParameter("@Ordinal", Ordinal)
            };
        }

        public override string getQuery()
        {
            return @"INSERT StoryOrder (StoryBarID, StoryID, Ordinal) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@StoryBarID, @StoryID, @Ordinal);";
        }

        //----------------------------------------
        // Results
        public StoryOrder Result()
        {
            // If no row is output, this unfilled StoryOrder is returned instead of null. Only the
            // first item is read.
            StoryOrder order = new StoryOrder();
            foreach (int index in this.results())
            {
                order.From(this);
                break;
            }
            return order;
        }
    }
}
