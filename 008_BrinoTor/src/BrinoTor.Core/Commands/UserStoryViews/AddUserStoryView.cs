/*
 * Records that a user viewed a story at a given time by inserting a UserStoryView row. It returns
 * the stored row as a UserStoryView model through OUTPUT INSERTED.*.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.UserStoryViews
{
    public class AddUserStoryView : BaseCoreCommand
    {
        protected int StoryID;
        protected int UserID;
        protected DateTime ViewDate;

        public AddUserStoryView(ICoreRepository Repository, int StoryID, int UserID, DateTime ViewDate)
        {
            this.Repository = Repository;
            this.StoryID = StoryID;
            this.UserID = UserID;
            this.ViewDate = ViewDate;
        }

        public override SqlParameter[] getParamters()
        {
            // ViewDate is the caller's value, not the database clock. Nothing here checks whether
            // a row for the same story and user already exists.
            return new[]
            {
                new SqlParameter("@StoryID", StoryID),
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@ViewDate", ViewDate)
            };
        }

        public override string getQuery()
        {
            return @"INSERT UserStoryView (StoryID, UserID, ViewDate) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@StoryID, @UserID, @ViewDate);";
        }

        /// <summary>
        /// Uses only the first output item and returns an unfilled model if there is none.
        /// </summary>
        public UserStoryView Result()
        {


            var model = new UserStoryView();


            foreach (int index in this.results())
            {

                model.From(this);

                break;

            }

            return model;
        }

    }
}
