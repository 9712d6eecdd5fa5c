using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using MivoTor.Database.Command;

namespace BrinoTor.Core.Commands.Stories {
    /// <summary>
    /// A MS Sql Command Class for Updating a Story record within the MivoTor
    /// database.
    /// </summary>
    public class ChangeStory : BaseCoreCommand {
        /// <summary>
        /// The Unique Identifier of a Story record in the database.
        /// </summary>
        protected int ID;

        /// <summary>
        /// The StoryBarID of a Story record in the database.
        /// </summary>
        protected int StoryBarID;

        /// <summary>
        /// The StoryTypeID of a Story record in the database.
        /// </summary>
        protected int StoryTypeID;

        /// <summary>
        /// The StoryStatus of a Story record in the database.
        /// </summary>
        protected int StoryStatusID;

        /// <summary>
        /// The UserID of a Story record in the database.
        /// </summary>
        protected int UserID;

        /// <summary>
        /// The LastModified value of a Story record in the database.
        /// </summary>
        protected DateTime LastModified;

        /// <summary>
        /// The Title of a Story record in the database.
        /// </summary>
        protected string Title;
        /// <summary>
        /// The Image of a Story record in the database.
        /// </summary>
        protected string Image;

        /// <summary>
        /// The Video of a Story record in the database.
        /// </summary>
        protected string Video;

        /// <summary>
        /// The AlternateText of a Story record in the database.
        /// </summary>
        protected string AlternateText;

        /// <summary>
        /// The MetaDescription of a Story record in the database.
        /// </summary>
        protected string MetaDescription;

        /// <summary>
        /// The Link of a Story record in the database.
        /// </summary>
        protected string Link;

        /// <summary>
        /// The Target of a Story record in the database.
        /// </summary>
        protected string Target;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Repository">
        /// An MIVOTOR Database Repository instance.
        /// </param>
        /// <param name="ID">
        /// The Unique Identifier of a Story record in the database.
        /// </param>
        /// <param name="StoryBarID">
        /// The StoryBarID of a Story record in the database.
        /// </param>
        /// <param name="Title">
        /// The Title of a Story record in the database.
        /// </param>
        /// <param name="Image">
        /// The Image of a Story record in the database.
        /// </param>
        /// <param name="AlternateText">
        /// The AlternateText of a Story record in the database.
        /// </param>
        /// <param name="MetaDescription">
        /// The MetaDescription of a Story record in the database.
        /// </param>
        /// <param name="Link">
        /// The Link of a Story record in the database.
        /// </param>
        /// <param name="Target">
        /// The Target of a Story record in the database.
        /// </param>
        /// <param name="LastModified">
        /// The LastModified value of a Story record in the database.
        /// </param>
        /// <param name="StoryTypeID">
        /// The StoryTypeID of a Story record in the database.
        /// </param>
        /// <param name="StoryStatusID">
        /// The StoryStatus of a Story record in the database.
        /// </param>
        /// <param name="UserID">
        /// The UserID of a Story record in the database.
        /// </param>
        public ChangeStory(
            ICoreRepository Repository, 
            int ID,
            int StoryBarID,
            int StoryTypeID,
            int StoryStatusID,
            int UserID,
            DateTime LastModified,
            string Title, 
            string Image,
            string Video,
            string AlternateText,
            string MetaDescription, 
            string Link, 
            string Target
        ) {
            // ID only picks the row in the WHERE clause. It is never written, so a story cannot be
            // moved to another ID with this command.
            this.Repository = Repository;
            this.ID = ID;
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

        /// <summary>
        /// Retrieves the parameters for the MS Sql Command.
        /// </summary>
        /// <returns>
        /// An Array of SQLParameter instances for the Command.
        /// </returns>
        public override SqlParameter[] getParamters() {
            // Nullable parameters
            SqlParameter iParam         = Image != null ? new SqlParameter("@Image", Image) : new SqlParameter("@Image", DBNull.Value);
            SqlParameter vParam         = Video != null ? new SqlParameter("@Video", Video) : new SqlParameter("@Video", DBNull.Value);
            SqlParameter atParam        = AlternateText != null ? new SqlParameter("@AlternateText", AlternateText) : new SqlParameter("@AlternateText", DBNull.Value);
            SqlParameter mdParam        = MetaDescription != null ? new SqlParameter("@MetaDescription", MetaDescription) : new SqlParameter("@MetaDescription", DBNull.Value);
            SqlParameter lParam         = Link != null ? new SqlParameter("@Link", Link) : new SqlParameter("@Link", DBNull.Value);

            // Parameters bind to the query by their @names, not by their place in this array.
            // Every name here must appear in getQuery, and the other way round.
            return new SqlParameter[] {
                new SqlParameter("@ID", ID),
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@StoryTypeID", StoryTypeID),
                new SqlParameter("@StoryStatusID", StoryStatusID),
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@LastModified", LastModified),
                new SqlParameter("@Title", Title),
                iParam, vParam, atParam, mdParam, lParam,
                new SqlParameter("@Target", Target)
            };
        }

        /// <summary>
        /// Retrieves the MS Sql Command text
        /// </summary>
        /// <returns>Command Text.</returns>
        public override string getQuery() {
            // Every column is overwritten on each call, so an optional field passed as null is
            // cleared to NULL. To change one field, pass the current values of all the others.
            // OUTPUT INSERTED.* on an UPDATE gives the values after the change.
            return @"UPDATE Story
                    SET 
                        StoryBarID=@StoryBarID,
                        StoryTypeID=@StoryTypeID,
                        StoryStatusID=@StoryStatusID,
                        UserID=@UserID,
                        LastModified=@LastModified,
                        Title=@Title,
                        Image=@Image,
                        Video=@Video,
                        AlternateText=@AlternateText,
                        MetaDescription=@MetaDescription,
                        Link=@Link,
                        Target=@Target
                    OUTPUT INSERTED.*
                    WHERE
                        ID=@ID ;";
        }

        /// <summary>
        /// Runs the Command and creates a Story model with the results, if any.
        /// </summary>
        /// <returns>
        /// A BrinoTor.Core.Models.Story model with the results of the
        /// command, if any, or instantiated model.
        /// </returns>
        public Story Result() {
            // Unlike FindStory, a missing ID is not reported as null, because the model exists
            // before any row is read.
            Story story = new Story();

            foreach (int index in results()) {
                story.From(this);

                // ID matches at most one row in practice, so only the first is copied.
                break;
            }

            return story;
        }
    }

    /// <summary>
    /// A MS Sql Command Class for retrieving a Story record within the MivoTor
    /// database.
    /// </summary>
    public class FindStory : BaseCoreCommand {
        /// <summary>
        /// The Unique Identifier of a Story record in the database.
        /// </summary>
        protected int ID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Repository">
        /// An MIVOTOR Database Repository instance.
        /// </param>
        /// <param name="ID">
        /// The Unique Identifier of a Story record in the database.
        /// </param>
        public FindStory(ICoreRepository Repository, int ID) {
            this.Repository = Repository;
            this.ID = ID;
        }

        /// <summary>
        /// Retrieves the parameters for the MS Sql Command.
        /// </summary>
        /// <returns>
        /// An Array of SQLParameter instances for the Command.
        /// </returns>
        public override SqlParameter[] getParamters() {
            return new SqlParameter[] { new SqlParameter("@ID", ID) };
        }

        /// <summary>
        /// Retrieves the MS Sql Command text
        /// </summary>
        /// <returns>Command Text.</returns>
        public override string getQuery() {
            // SELECT * returns every Story column, so a column added to Story shows up here
            // without changing this query. The list commands name their columns instead.
            return @"SELECT *
                    FROM Story
                    WHERE
                        ID=@ID;";
        }

        /// <summary>
        /// Runs the Command and creates a Story model with the results, if any.
        /// </summary>
        /// <returns>
        /// A BrinoTor.Core.Models.Story model with the results of the
        /// command, if any, or NULL.
        /// </returns>
        public Story Result() {
            Story story = new Story();

            foreach (int index in results()) {
                story.From(this);

                return story;
            }

            return null;
        }
    }

    /// <summary>
    /// A MS Sql Command Class for finding all Story records related to a
    /// MivoTor StoryBar.
    /// </summary>
    public class ListStoriesForStoryBar : BaseCoreCommand {
        
        /// <summary>
        /// The Unique Identifier of a StoryBar record in the database.
        /// </summary>
        protected int StoryBarID;

        /// <summary>
        /// First and Last are inclusive bounds on a story's ordinal within the bar. A story with no
        /// StoryOrder row counts as ordinal 0.
        /// </summary>
        protected int First;
        protected int Last;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Repository">
        /// An MIVOTOR Database Repository instance.
        /// </param>
        /// <param name="StoryBarID">
        /// The Unique Identifier of a StoryBar record in the database.
        /// </param>
        public ListStoriesForStoryBar(ICoreRepository Repository, int StoryBarID, int First, int Last) {
            // No check is made on the bounds. First greater than Last matches nothing and gives an
            // empty result.
            this.Repository = Repository;
            this.StoryBarID = StoryBarID;
            this.First = First;
            this.Last = Last;
        }

        /// <summary>
        /// Retrieves the parameters for the MS Sql Command.
        /// </summary>
        /// <returns>
        /// An Array of SQLParameter instances for the Command.
        /// </returns>
        public override SqlParameter[] getParamters() {
            return new SqlParameter[] { 
                new SqlParameter("@StoryBarID", StoryBarID),
                new SqlParameter("@First", First),
                new SqlParameter("@Last", Last)
            };
        }

        /// <summary>
        /// Retrieves the MS Sql Command text
        /// </summary>
        /// <returns>Command Text.</returns>
        public override string getQuery() {
            // Example: with ordinals 1, 2 and 3 plus two unordered stories, First=1 and Last=2
            // return only ordinals 1 and 2. First=0 and Last=2 return the two unordered stories
            // first, newest LastModified first, and then 1 and 2. A story stored with Ordinal 0
            // sorts among the unordered ones. Ordinal itself is not selected here, unlike the
            // ListAll commands. A story with several matching StoryOrder rows can appear more than
            // once.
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
                        s.Video
                    FROM
                        Story s
                    LEFT JOIN
                        StoryOrder so ON so.StoryBarID = s.StoryBarID AND so.StoryID = s.ID
                    WHERE
                        s.StoryBarID = @StoryBarID
                    AND
                        ISNULL(so.Ordinal,0) BETWEEN @First AND @Last
                    ORDER BY 
                        ISNULL(so.Ordinal,0) ASC,
                        s.LastModified DESC";
        }

        /// <summary>
        /// Runs the Command and creates a list of Story models with the 
        /// results, if any.
        /// </summary>
        /// <returns>
        /// A list of BrinoTor.Core.Models.Story models with the results
        /// of the command, if any.
        /// </returns>
        public IEnumerable<Story> Result() {
            foreach (int index in results()) {
                // A new model per row keeps earlier yielded items intact.
                Story model = new Story();
                model.From(this);
                yield return model;
            }
        }
    }

    /// <summary>
    /// A MS Sql Command Class for removing a Story record within the MivoTor
    /// database.
    /// </summary>
    public class RemoveStory : BaseCoreNonQueryCommand {
        /// <summary>
        /// The Unique Identifier of a Story record in the database.
        /// </summary>
        protected int ID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Repository">
        /// An MIVOTOR Database Repository instance.
        /// </param>
        /// <param name="ID">
        /// The Unique Identifier of a Story record in the database.
        /// </param>
        public RemoveStory(ICoreRepository Repository, int ID) {
            // Deleting an ID that does not exist affects no rows and raises no error from this
            // statement.
            this.Repository = Repository;
            this.ID = ID;
        }

        /// <summary>
        /// Retrieves the parameters for the MS Sql Command.
        /// </summary>
        /// <returns>
        /// An Array of SQLParameter instances for the Command.
        /// </returns>
        public override SqlParameter[] getParamters() {
            return new SqlParameter[] {
                new SqlParameter("@ID", ID)
            };
        }

        /// <summary>
        /// Retrieves the MS Sql Command text
        /// </summary>
        /// <returns>Command Text.</returns>
        public override string getQuery() {
            // The statement deletes from Story only and does nothing to StoryOrder rows itself.
            return @"DELETE FROM 
                        Story
                    WHERE
                        ID=@ID;";
        }
    }
}
