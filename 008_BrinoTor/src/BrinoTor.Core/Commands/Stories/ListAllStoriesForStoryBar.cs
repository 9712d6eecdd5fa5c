/*
 * Lists every story of one story bar regardless of status, as a lazily built sequence of Story
 * objects. Each carries its Ordinal from StoryOrder where one exists.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.Stories
{
    public class ListAllStoriesForStoryBar : BaseCoreCommand
    {
        protected int StoryBarID;

        public ListAllStoriesForStoryBar(ICoreRepository Repository, int StoryBarID)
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
            // Uses the same columns and join as the status-filtered list, without the status
            // condition. A story with no StoryOrder row still appears, with a NULL Ordinal. The
            // join also requires the same StoryBarID, so only this bar's ordering is picked up.
            // Rows come in no set order.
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
                        so.Ordinal
                    FROM
                        Story s
                    LEFT JOIN
                        StoryOrder so ON so.StoryBarID = s.StoryBarID AND so.StoryID = s.ID
                    WHERE
                        s.StoryBarID = @StoryBarID";
        }

        //----------------------------------------
        // Results

        public IEnumerable<Story> Result()
        {
            // A fresh Story for each item keeps earlier yielded items unchanged as enumeration
            // continues.
            foreach (int index in this.results())
            {
                Story model = new Story();
                model.From(this);
                yield return model;
            }
        }
    }
}
