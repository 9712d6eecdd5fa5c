/*
 * Deletes the StoryBar row with the given ID. The class defines only the query and its single
 * parameter, with no Result method, and an unknown ID deletes nothing.
 */
using MivoTor.Database.Command;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.StoryBars
{
    public class RemoveStoryBar : BaseCoreCommand
    {
        protected int ID;

        public RemoveStoryBar(ICoreRepository Repository, int ID)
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
            return @"DELETE FROM 
                        StoryBar
                    WHERE
                        ID=@ID;";
        }
    }
}
