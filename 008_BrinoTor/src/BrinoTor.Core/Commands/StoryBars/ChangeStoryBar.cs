/*
 * Rewrites Display, Rows, UserID and LastModified on the StoryBar row with the given ID, and
 * returns the updated row. The ID only selects the row; it is bound but not changed. Result maps
 * the OUTPUT INSERTED.* row into a StoryBar.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.StoryBars
{
    public class ChangeStoryBar : BaseCoreCommand
    {
        protected int ID;
        protected bool Display;
        protected byte Rows;
        protected int UserID;
        protected DateTime LastModified;

        public ChangeStoryBar(ICoreRepository Repository, int ID, bool Display, byte Rows, int UserID, DateTime LastModified)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.Display = Display;
            this.Rows = Rows;
            this.UserID = UserID;
            this.LastModified = LastModified;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@ID", ID),
                new SqlParameter("@Display", Display),
                new SqlParameter("@Rows", Rows),
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@LastModified", LastModified)
            };
        }

        public override string getQuery()
        {
            // Every listed column is overwritten, so a caller changing one setting must pass the
            // current values of the others. LastModified comes from the caller and is not set by
            // the database.
            return @"UPDATE StoryBar 
                    SET 
                        Display=@Display,
                        Rows=@Rows,
                        UserID=@UserID,
                        LastModified=@LastModified
                    OUTPUT INSERTED.*
                    WHERE
                        ID=@ID ;";
        }

        /// <summary>
        /// If no row has that ID, nothing is output and an unfilled StoryBar is returned instead of
        /// null.
        /// </summary>
        public StoryBar Result()
        {


            var model = new StoryBar();


            foreach (int index in this.results())
            {

                model.From(this);

                break;

            }

            return model;

        }
    }
}
