/*
 * Inserts one story row from twelve caller-supplied values and returns the stored row as a Story.
 * The constructor only copies its arguments into fields. getParamters turns them into SQL
 * parameters, swapping null strings for DBNull, and Result reads back the row sent by OUTPUT
 * INSERTED.*.
 */
using System;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.Stories
{
    public class AddStory : BaseCoreCommand
    {
        protected int StoryBarID;
        protected int StoryTypeID;
        protected int StoryStatusID;
        protected int UserID;
        protected DateTime LastModified;
        protected string Title;
        protected string Image;
        protected string Video;
        protected string AlternateText;
        protected string MetaDescription;
        protected string Link;
        protected string Target;

        public AddStory(ICoreRepository Repository, int StoryBarID, int StoryTypeID, int StoryStatusID, int UserID, DateTime LastModified, string Title,
            string Image, string Video, string AlternateText, string MetaDescription, string Link, string Target)
        {
            this.Repository = Repository;

            this.StoryBarID = StoryBarID;
            this.StoryTypeID = StoryTypeID;
            this.StoryStatusID = StoryStatusID;
            this.UserID = UserID;
            this.LastModified = LastModified;
            this.Title = Title;
            this.Image = Image;
            this.Video = Video;
            this.AlternateText = AlternateText;
            this.MetaDescription = MetaDescription;
            this.Link = Link;
            this.Target = Target;
        }

        public override SqlParameter[] getParamters()
        {
            // A SqlParameter whose value is null counts as not supplied, and the command then
            // fails. So Image, Video, AlternateText, MetaDescription and Link are sent as
            // DBNull.Value, which stores SQL NULL. For example, Video = null becomes a NULL Video
            // column.
            SqlParameter imageParam = (Image != null) ? new SqlParameter("@Image", Image) : new SqlParameter("@Image", DBNull.Value);
            SqlParameter videoParam = (Video != null) ? new SqlParameter("@Video", Video) : new SqlParameter("@Video", DBNull.Value);
            SqlParameter altParam = (AlternateText != null) ? new SqlParameter("@AlternateText", AlternateText) : new SqlParameter("@AlternateText", DBNull.Value);
            SqlParameter metaParam = (MetaDescription != null) ? new SqlParameter("@MetaDescription", MetaDescription) : new SqlParameter("@MetaDescription", DBNull.Value);
            SqlParameter linkParam = (Link != null) ? new SqlParameter("@Link", Link) : new SqlParameter("@Link", DBNull.Value);

            // Order in this array does not matter, since SqlClient binds parameters by name, but
            // each name must match a placeholder in getQuery.
            return new SqlParameter[] { 
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@StoryTypeID", StoryTypeID),
                new SqlParameter("@StoryStatusID", StoryStatusID),
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@LastModified", LastModified),
                new SqlParameter("@Title", Title),
                imageParam,
                videoParam,
                altParam,
                metaParam,
                linkParam,
                new SqlParameter("@Target", Target) 
            };
        }

        public override string getQuery()
        {
            // The column list and the VALUES list must stay in the same order, because SQL pairs
            // them by position: the sixth column, Title, takes @Title. OUTPUT INSERTED.* returns
            // the whole new row, including columns not listed here, such as ID.
            return @"INSERT INTO Story (StoryBarID, StoryTypeID, StoryStatusID, UserID, LastModified, Title, Image, Video, AlternateText, MetaDescription, Link, Target)
                    OUTPUT INSERTED.*
                    VALUES (@StoryBarID, @StoryTypeID, @StoryStatusID, @UserID, @LastModified, @Title, @Image, @Video, @AlternateText, @MetaDescription, @Link, @Target);";
        }

        //----------------------------------------
        // Results
        public Story Result()
        {
            // If no row comes back, this unfilled Story is returned, not null.
            Story Story = new Story();
            foreach (int index in this.results())
            {
                Story.From(this);
                break;
            }
            return Story;
        }
    }
}
