/*
 * Checks which story, if any, holds a given Ordinal in a story bar, returning that StoryOrder row,
 * or null when the slot is free.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.StoryOrdering
{
    public class FindStoryOrderByStoryBarAndOrdinal : BaseCoreCommand
    {
        protected int StoryBarID;
        protected int Ordinal;

        public FindStoryOrderByStoryBarAndOrdinal(ICoreRepository Repository, int StoryBarID, int Ordinal)
        {
            this.Repository = Repository;

            this.StoryBarID = StoryBarID;
            this.Ordinal = Ordinal;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@Ordinal", Ordinal),
            };
        }

        public override string getQuery()
        {
            // The query does not assume the pair is unique. If several rows share the bar and
            // ordinal, they all come back in no set order.
            return @"SELECT *
                    FROM StoryOrder
                    WHERE
                        StoryBarID=@StoryBarID
                    AND
                        Ordinal=@Ordinal;";
        }

        //----------------------------------------
        // Results

        public StoryOrder Result()
        {
            StoryOrder order = new StoryOrder();
            // Only the first row is used; with duplicates, which one is used is not fixed.
            foreach (int index in this.results())
            {
                order.From(this);
                return order;
            }
            return null;
        }
    }
}
