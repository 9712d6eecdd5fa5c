/*
 * Lists the published stories of one story bar together with one user's view date, mapping each
 * item into a UserStory. The constructor keeps the bar and user IDs, getParamters binds them, and
 * Result yields models lazily as the caller enumerates.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.UserStories
{
    public class ListUserStoriesForStoryBarAndUser : BaseCoreCommand
    {
        protected int StoryBarID;
        protected int UserID;

        public ListUserStoriesForStoryBarAndUser(ICoreRepository Repository, int StoryBarID, int UserID)
        {
            this.Repository = Repository;
            this.StoryBarID = StoryBarID;
            this.UserID = UserID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@UserID", UserID)
            };
        }

        public override string getQuery()
        {
            // A story appears only if it has a StoryOrder row for its own bar and a status named
            // 'Published'. The LEFT JOIN keeps stories the user has not viewed, with ViewDate
            // NULL. If the user has two UserStoryView rows for one story, that story is returned
            // twice. Ordinal is selected but not used for sorting, so ordering is left to the
            // caller.
            return @"SELECT 
                        s.ID,
                        s.StoryBarID,
                        s.StoryTypeID,
                        s.StoryStatusID,
                        s.UserID,
                        s.LastModified,
                        s.Title,
                        s.Image,
                        s.AlternateText,
                        s.MetaDescription,
                        s.Link,
                        s.Target,
                        s.ClickTotal,
                        s.Video,
                        so.Ordinal,
	                    usv.ViewDate
                    FROM
                        Story s
                    INNER JOIN
                        StoryOrder so ON so.StoryBarID = s.StoryBarID AND so.StoryID = s.ID
                    INNER JOIN
                        StoryStatus ss ON ss.ID = s.StoryStatusID AND ss.Name = 'Published'
                    LEFT JOIN
                        UserStoryView usv ON usv.StoryID = s.ID AND usv.UserID = @UserID
                    WHERE
                        s.StoryBarID = @StoryBarID";
        }

        public IEnumerable<UserStory> Result()
        {
            
            foreach (int index in this.results())
            {
                var model = new UserStory();
                model.From(this);
                yield return model;
            }
        }
    }
}
