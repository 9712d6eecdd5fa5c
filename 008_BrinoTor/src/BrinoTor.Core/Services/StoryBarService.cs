using Autofac.Extras.DynamicProxy;
using MivoTor.Database.Command;
using BrinoTor.Core.Adapter;
using BrinoTor.Core.Commands.Stories;
using BrinoTor.Core.Commands.StoryBars;
using BrinoTor.Core.Commands.StoryOrdering;
using BrinoTor.Core.Commands.StoryStatuses;
using BrinoTor.Core.Commands.UserStories;
using BrinoTor.Core.Commands.UserStoryViews;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace BrinoTor.Core.Services
{
    /// <summary>
    /// Manages stories, their bar, per-user views and per-bar ordering. Ordinals run from 0 at the
    /// top to the last one with no gaps, and the add, remove and reorder paths keep it that way.
    /// Every command failure becomes a plain Exception.
    /// </summary>
    [Intercept(typeof(InvocationLogger))]
    public class StoryBarService : IStoryBarService
    {
        #region "Properties"

        protected ICoreRepository Repository;
        protected IImageService ImageService;
        protected IAppSettingService AppSettingService;
        protected IPersonService PersonService;
        /// <summary>
        /// This is the status given to stories that ReorderAllStoriesForStoryBar had to place
        /// without an existing order.
        /// </summary>
        private const int DRAFTSTATUSID = 1;

        /// <summary>
        /// This is the "original" value for an invalid Ordinal position used by ReorderAllStoriesForStoryBar()
        /// </summary>
        private const int INVALIDSTORYORDINAL = -1;

        #endregion "Properties"

        #region "Constructor"

        public StoryBarService(ICoreRepository Repository, IImageService ImageService, IAppSettingService AppSettingService, IPersonService PersonService)
        {
            this.Repository = Repository;
            this.ImageService = ImageService;
            this.AppSettingService = AppSettingService;
            this.PersonService = PersonService;
        }

        #endregion "Constructor"

        #region "StoryBars"

        /// <summary>
        /// Inserts a new StoryBar object in the db.
        /// <summary>
        /// <param name="ID">The ID of this StoryBar<para>int</para></param>
        /// <param name="Display">Whether this StoryBar is being displayed or not<para>bool</para></param>
        /// <param name="Rows">How many rows this bar is to display<para>byte</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="LastModified">The date of the last modified action taken on this StoryBar<para>DateTime</para></param>
        /// <returns><see cref="StoryBar">StoryBar</see></returns>
        public StoryBar AddStoryBar(
            int ID,
            bool Display,
            byte Rows,
            int UserID,
            DateTime LastModified
            )
        {
            var addcmd = new AddStoryBar(Repository, ID, Display, Rows, UserID, LastModified);
            // execute returning false is the only failure signal checked; the command's result is
            // not read in that case.
            if (!addcmd.execute()) { throw new Exception($"Unable to Add StoryBar with ID {ID}!"); }

            return addcmd.Result();
        } //AddStoryBar()

        /// <summary>
        /// Updates a StoryBar object in the db.
        /// <summary>
        /// <param name="ID">The ID of this StoryBar<para>int</para></param>
        /// <param name="Display">Whether this StoryBar is being displayed or not<para>bool</para></param>
        /// <param name="Rows">How many rows this bar is to display<para>byte</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="LastModified">The date of the last modified action taken on this StoryBar<para>DateTime</para></param>
        /// <returns><see cref="StoryBar">StoryBar</see></returns>
        public StoryBar ChangeStoryBar(
            int ID,
            bool Display,
            byte Rows,
            int UserID,
            DateTime LastModified
            )
        {
            var changecmd = new ChangeStoryBar(Repository, ID, Display, Rows, UserID, LastModified);
            if (!changecmd.execute()) { throw new Exception($"Unable to modify StoryBar with ID {ID}!"); }

            return changecmd.Result();
        } //ChangeStoryBar()

        /// <summary>
        /// Searches for a specific StoryBar object.
        /// <summary>
        /// <param name="ID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="StoryBar">StoryBar</see></returns>
        public StoryBar FindStoryBar(
            int ID
            )
        {
            var cmd = new FindStoryBar(Repository, ID);
            if (!cmd.execute()) { throw new Exception($"Unable to find StoryBar for ID {ID}!"); }

            var resultModel = cmd.Result();

            // A missing bar comes back as null rather than throwing; only a failed execution
            // throws.
            if (resultModel != null)
                resultModel.LastModifiedBy = PersonService.FindPersonByUser(resultModel.UserID);

            return resultModel;
        } //FindStoryBar()

        /// <summary>
        /// Removes a specific StoryBar object from the db.
        /// <summary>
        /// <param name="ID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool RemoveStoryBar(
            int ID
            )
        {
            // Stories go first, each with its order, views and files, and the bar row is removed
            // only afterwards. If a story removal throws, the bar stays.
            RemoveStoriesForStoryBar(ID);

            var removeCommand = new RemoveStoryBar(Repository, ID);
            if (!removeCommand.execute()) { throw new Exception($"Unable to remove StoryBar with ID {ID}!"); }

            return removeCommand.isSuccess();
        } //RemoveStoryBar()

        #endregion "StoryBar"

        #region "Stories"

        /// <summary>
        /// Inserts a new Story object in the db.
        /// <summary>
        /// <param name="StoryBarID">ID combined with the ID to create the primary key <para>int</para></param>
        /// <param name="StoryTypeID">Whether this is an image or a video<para>int</para></param>
        /// <param name="StoryStatusID">ID indicating the current status of this Story<para>int</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="LastModified">The date of the last modified action taken on this Story<para>DateTime</para></param>
        /// <param name="Title">Title of this Story<para>string</para></param>
        /// <param name="Image">The image filename that accompanies this Story<para>string</para></param>
        /// <param name="Video">The video filename that accompanies this Story<para>string</para></param>
        /// <param name="AlternateText">HTML alt attribute<para>string</para></param>
        /// <param name="MetaDescription">HTML description attribute<para>string</para></param>
        /// <param name="Link">URL for the Story to link to<para>string</para></param>
        /// <param name="Target">HTML attribute for the above URL<para>string</para></param>
        /// <returns><see cref="Story">Story</see></returns>
        public Story AddStory(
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
            )
        {
            var addcmd = new AddStory(Repository,
              StoryBarID,
              StoryTypeID,
              StoryStatusID,
              UserID,
              LastModified,
              Title,
              Image,
              Video,
              AlternateText,
              MetaDescription,
              Link,
              Target);
            if (!addcmd.execute()) { throw new Exception("Unable to Add Story!"); }

            var resultStory = addcmd.Result();
            // The new story is appended at last+1, or at 0 in an empty bar. For example, in a bar
            // with ordinals 0..2 it lands at 3.
            var newStoryOrder = AddNewStoryOrder(StoryBarID, resultStory.ID); //Add it to the end of the list of stories for this storyBar
            // Moving it from there to 0 shifts the others down by one; 0..2 become 1..3. When it
            // is the only story, From and To are both 0 and only ordinal 0 is rewritten.
            ReorderStoryBarStories(StoryBarID, newStoryOrder.Ordinal, 0); //Move it to the top

            return resultStory;
        } //AddStory()

        /// <summary>
        /// Updates a Story object in the db.
        /// <summary>
        /// <param name="ID">The ID of this Story<para>int</para></param>
        /// <param name="StoryBarID">ID combined with the ID to create the primary key<para>int</para></param>
        /// <param name="StoryTypeID">Whether this is an image or a video<para>int</para></param>
        /// <param name="StoryStatusID">ID indicating the current status of this Story<para>int</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="LastModified">The date of the last modified action taken on this Story<para>DateTime</para></param>
        /// <param name="Title">Title of this Story<para>string</para></param>
        /// <param name="Image">The Image filename that accompanies this Story<para>string</para></param>
        /// <param name="Video">The Video filename that accompanies this Story<para>string</para></param>
        /// <param name="AlternateText">HTML alt attribute<para>string</para></param>
        /// <param name="MetaDescription">HTML description attribute<para>string</para></param>
        /// <param name="Link">URL for the Story to link to<para>string</para></param>
        /// <param name="Target">HTML attribute for the above URL<para>string</para></param>
        /// <returns><see cref="Story">Story</see></returns>
        public Story ChangeStory(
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
          string Target,
          bool FileUpload
          )
        {
            //Find and delete the original Video
            var story = FindStory(ID);
            // FindStory returns null for a missing story; here that becomes an exception before
            // any file is touched.
            if (story == null) { throw new Exception($"Unable to find Story with ID {ID}!"); }

            // Old files are removed only on the upload path. SetStoryAsDraft passes false so that
            // a status change leaves files alone.
            if (FileUpload)
            {
                //Delete the original video
                if (StoryTypeID == 3)
                {
                    if (story.Video != null && story.Video != Video)
                    {
                        var appsetting = AppSettingService.FindAppSetting("Drive");
                        string dir = appsetting.Value + @"\Graphics\Stories\Videos";

                        // Runs only when the stored name differs from the new one, so a same-named
                        // upload keeps its file. File.Delete does nothing if the file is already
                        // gone, and CombineWithinDirectory throws if the stored name leads outside
                        // the videos folder.
                        System.IO.File.Delete(CombineWithinDirectory(dir, story.Video));
                    }
                }
            }

            // This runs after the file deletion, so a failing update here leaves the old video
            // already deleted.
            var changecmd = new ChangeStory(Repository,
              ID,
              StoryBarID,
              StoryTypeID,
              StoryStatusID,
              UserID,
              LastModified,
              Title,
              Image,
              Video,
              AlternateText,
              MetaDescription,
              Link,
              Target);
            if (!changecmd.execute()) { throw new Exception($"Unable to modify Story with ID {ID}!"); }

            return changecmd.Result();
        } //ChangeStory()

        /// <summary>
        /// Searches for a specific Story object.
        /// <summary>
        /// <param name="ID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="Story">Story</see></returns>
        public Story FindStory(
            int ID
            )
        {
            var cmd = new FindStory(Repository, ID);
            if (!cmd.execute()) { throw new Exception($"Unable to find Story for ID {ID}!"); }

            var resultModel = cmd.Result();
            if (resultModel != null)
                resultModel.LastModifiedBy = PersonService.FindPersonByUser(resultModel.UserID);

            return resultModel;
        } //FindStory()

        /// <summary>
        /// Returns a range of Story objects for specific StoryBar.
        /// <summary>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <param name="First">point in the results to start from<para>int</para></param>
        /// <param name="Last">point in the results to stop looking at<para>int</para></param>
        /// <returns><see cref="IEnumerable{Story}">IEnumerable&lt;Story&gt;</see></returns>
        public IEnumerable<Story> ListRangedStoriesForStoryBar(
          int StoryBarID,
          int First,
          int Last
            )
        {
            // ReorderStoryBarStories uses this list only for its length, passing ordinal bounds as
            // First and Last.
            var cmd = new ListStoriesForStoryBar(Repository, StoryBarID, First, Last);
            if (!cmd.execute()) { throw new Exception($"Unable to find Stories for StoryBar with ID {StoryBarID}!"); }

            return cmd.Result();
        } //ListRangedStoriesForStoryBar()

        /// <summary>
        /// Returns all Story objects for specific StoryBar.
        /// <summary>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <returns><see cref="IEnumerable{Story}">IEnumerable&lt;Story&gt;</see></returns>
        public IEnumerable<Story> ListAllStoriesForStoryBar(
          int StoryBarID
            )
        {
            var cmd = new ListAllStoriesForStoryBar(Repository, StoryBarID);
            if (!cmd.execute()) { throw new Exception($"Unable to find Stories for StoryBar with ID {StoryBarID}!"); }

            return cmd.Result();
        } //ListAllStoriesForStoryBar()

        /// <summary>
        /// Returns a PAGED list of ALL the Story objects for a specific StoryBar.
        /// <summary>
        /// <typeparam name="T">Anything that is nothing or a PagedParameter<para>T</para></typeparam>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <param name="page"><see cref="IPaged{Story}">IPaged&lt;Story&gt;</see></param>
        /// <returns><see cref="IPaged{Story}">IPaged&lt;Story&gt;</see></returns>
        public IPaged<Story> ListAllStoriesForStoryBar<T>(
          int StoryBarID,
          IPaged<Story> page
            )
        {
            // The adapter is run through Repository.execute rather than its own execute, so
            // success is read afterwards with isSuccess. Paging comes from the caller's Page and
            // PerPage.
            var cmd = new PagedByOrdinalAdapter<ListAllStoriesForStoryBar>(new ListAllStoriesForStoryBar(Repository, StoryBarID), page.Page, page.PerPage);
            Repository.execute(cmd);
            if (!cmd.isSuccess()) { throw new Exception($"Tried listing Stories for Story Bar with ID {StoryBarID}"); }

            // Models come from the inner command as limited by the adapter, and Total from the
            // adapter's count. The same page object is filled in and returned.
            page.Models = cmd.InnerCommand().Result();
            page.Total = cmd.GetTotal();

            return page;
        } //ListAllStoriesForStoryBar()

        /// <summary>
        /// Returns all Story objects for specific StoryBar.
        /// <summary>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <returns><see cref="IEnumerable{Story}">IEnumerable&lt;Story&gt;</see></returns>
        public IEnumerable<Story> ListAllPublishedStoriesForStoryBar(
          int StoryBarID
            )
        {
            var cmd = new ListAllPublishedStoriesForStoryBar(Repository, StoryBarID);
            if (!cmd.execute()) { throw new Exception($"Unable to find Stories for StoryBar with ID {StoryBarID}!"); }

            return cmd.Result();
        } //ListAllPublishedStoriesForStoryBar()

        /// <summary>
        /// Returns a PAGED list of ALL the Story objects for a specific StoryBar.
        /// <summary>
        /// <typeparam name="T">Anything that is nothing or a PagedParameter<para>T</para></typeparam>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <param name="page"><see cref="IPaged{Story}">IPaged&lt;Story&gt;</see></param>
        /// <returns><see cref="IPaged{Story}">IPaged&lt;Story&gt;</see></returns>
        public IPaged<Story> ListAllPublishedStoriesForStoryBar<T>(
          int StoryBarID,
          IPaged<Story> page
            )
        {
            var cmd = new PagedByOrdinalAdapter<ListAllPublishedStoriesForStoryBar>(new ListAllPublishedStoriesForStoryBar(Repository, StoryBarID), page.Page, page.PerPage);
            Repository.execute(cmd);
            if (!cmd.isSuccess()) { throw new Exception($"Tried listing Stories for Story Bar with ID {StoryBarID}"); }

            page.Models = cmd.InnerCommand().Result();
            page.Total = cmd.GetTotal();

            return page;
        } //ListAllPublishedStoriesForStoryBar()

        /// <summary>
        /// Returns all UserStory objects for a specific StoryBar and User.
        /// <summary>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <param name="UserID">ID of the user the stories are listed for<para>int</para></param>
        /// <returns><see cref="IEnumerable{UserStory}">IEnumerable&lt;UserStory&gt;</see></returns>
        public IEnumerable<UserStory> ListUserStoriesForStoryBarAndUser(
          int StoryBarID,
          int UserID
            )
        {
            var cmd = new ListUserStoriesForStoryBarAndUser(Repository, StoryBarID, UserID);
            if (!cmd.execute()) { throw new Exception($"Unable to find Stories for StoryBar with ID {StoryBarID}!"); }

            return cmd.Result();
        } //ListUserStoriesForStoryBarAndUser()

        /// <summary>
        /// Returns a PAGED list of the UserStory objects for a specific StoryBar and User.
        /// <summary>
        /// <typeparam name="T">Anything that is nothing or a PagedParameter<para>T</para></typeparam>
        /// <param name="StoryBarID"><see cref="StoryBar">StoryBar</see> ID<para>int</para></param>
        /// <param name="UserID">ID of the user the stories are listed for<para>int</para></param>
        /// <param name="page"><see cref="IPaged{UserStory}">IPaged&lt;UserStory&gt;</see></param>
        /// <returns><see cref="IPaged{UserStory}">IPaged&lt;UserStory&gt;</see></returns>
        public IPaged<UserStory> ListUserStoriesForStoryBarAndUser<T>(
          int StoryBarID,
          int UserID,
          IPaged<UserStory> page
            )
        {
            var cmd = new PagedByOrdinalAdapter<ListUserStoriesForStoryBarAndUser>(new ListUserStoriesForStoryBarAndUser(Repository, StoryBarID, UserID), page.Page, page.PerPage);
            Repository.execute(cmd);
            if (!cmd.isSuccess()) { throw new Exception($"Tried listing Stories for Story Bar with ID {StoryBarID}"); }

            page.Models = cmd.InnerCommand().Result();
            page.Total = cmd.GetTotal();

            return page;
        } //ListUserStoriesForStoryBarAndUser()

        /// <summary>
        /// Removes all stories for a storybar
        /// </summary>
        /// <param name="StoryBarID">The ID of the StoryBar we are talking about</param>
        /// <returns>Bool indiciating success or failure</returns>
        public bool RemoveStoriesForStoryBar(
            int StoryBarID
            )
        {
            // A false result from one removal marks the whole call false, but the remaining
            // stories are still attempted; a thrown exception stops the loop.
            bool success = true; //Innocent until proven guilty
            var stories = ListAllStoriesForStoryBar(StoryBarID);
            foreach (var story in stories)
            {
                // RemoveStory throws on an execution failure, so false here only comes from
                // isSuccess.
                if (RemoveStory(story.ID)==false) { success = false; }
            }

            return success;
        }

        /// <summary>
        /// Removes a specific Story object from the db.
        /// <summary>
        /// <param name="ID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool RemoveStory(
            int ID
            )
        {
            //Find & remove both the image & video files
            var story = FindStory(ID);
            if (story == null) { throw new Exception($"Unable to remove Story with ID {ID}!"); }

            //Get the current order and the last story order
            var storyOrdering = FindStoryOrderForStory(ID);
            // The story is moved to the last ordinal first so that the others close its gap, and
            // removing its order then leaves 0..last-1 contiguous. For example, removing ordinal 1
            // of 0..3 moves 2 and 3 to 1 and 2, and the story lands at 3. A story with no order
            // skips this step.
            if (storyOrdering != null)
            {
                // This cannot be null here, since the bar holds at least this story's order.
                var lastStoryOrdering = FindLastStoryOrderForStoryBar(storyOrdering.StoryBarID);

                //Move story to end of list before moving it
                ReorderStoryBarStories(storyOrdering.StoryBarID, storyOrdering.Ordinal, lastStoryOrdering.Ordinal);
            }

            //Remove the story from storyordering table.
            RemoveStoryOrderForStory(ID);

            //Remove all dependents in UserStoryView for each user
            RemoveAllViewsForStory(ID);

            //Delete graphical assests
            if (story.Image != null)
            {
                // Files are deleted before the row; a missing file is not an error. A stored name
                // that leads outside the folder throws, and the row then remains without its order
                // and views.
                var appsetting = AppSettingService.FindAppSetting("Drive");
                string dir = appsetting.Value + @"\Graphics\Stories";

                System.IO.File.Delete(CombineWithinDirectory(dir, story.Image));
            }

            if (story.Video != null)
            {
                var appsetting = AppSettingService.FindAppSetting("Drive");
                string dir = appsetting.Value + @"\Graphics\Stories\Videos";

                System.IO.File.Delete(CombineWithinDirectory(dir, story.Video));
            }

            // The row goes last, after its order, views and files are gone.
            var removeCommand = new RemoveStory(Repository, ID);
            if (!removeCommand.execute()) { throw new Exception($"Unable to remove Story with ID {ID}!"); }

            return removeCommand.isSuccess();
        } //RemoveStory()

        /// <summary>
        /// Increments the ClickTotal for a given Story
        /// <summary>
        /// <param name="StoryID">The unique ID of this Story<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool IncrementStoryClickTotal(
            int StoryID
            )
        {
            var incrementCommand = new IncrementStoryClickTotal(Repository, StoryID);
            if (!incrementCommand.execute()) { throw new Exception($"Unable to increment ClickTotal for Story with ID {StoryID}!"); }

            return incrementCommand.isSuccess();
        } //IncrementStoryClickTotal()

        #endregion "Stories"

        #region "User StoryViews"

        /// <summary>
        /// Inserts a new UserStoryView object in the db.
        /// <summary>
        /// <param name="StoryID">The ID of the Story being viewed <para>int</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="ViewDate">The date the user viewed the story<para>DateTime</para></param>
        /// <returns><see cref="UserStoryView">UserStoryView</see></returns>
        public UserStoryView AddUserStoryView(
              int StoryID, int UserID, DateTime ViewDate
            )
        {
            var addcmd = new AddUserStoryView(Repository, StoryID, UserID, ViewDate);
            if (!addcmd.execute()) { throw new Exception($"Unable to add View for Story with ID {StoryID} and User with ID {UserID}!"); }

            return addcmd.Result();
        } //AddUserStoryView()

        /// <summary>
        /// Updates a UserStoryView object in the db.
        /// <summary>
        /// <param name="StoryID">The ID of the Story being viewed <para>int</para></param>
        /// <param name="UserID">ID of the user that is making these changes<para>int</para></param>
        /// <param name="ViewDate">The date the user viewed the story<para>DateTime</para></param>
        /// <returns><see cref="UserStoryView">UserStoryView</see></returns>
        public UserStoryView ChangeUserStoryView(
            int StoryID, int UserID, DateTime ViewDate
            )
        {
            var changecmd = new ChangeUserStoryView(Repository, StoryID, UserID, ViewDate);
            if (!changecmd.execute()) { throw new Exception($"Unable to change View for Story with ID {StoryID} and User with ID {UserID}!"); }

            return changecmd.Result();
        } //ChangeUserStoryView()

        /// Removes all User Story views for a specific story object from the db.
        /// <summary>
        /// <param name="StoryID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool RemoveAllViewsForStory(
            int StoryID
            )
        {
            var removeCommand = new RemoveAllViewsForStory(Repository, StoryID);
            if (!removeCommand.execute()) { throw new Exception($"Unable to remove Views for Story with ID {StoryID}!"); }

            return removeCommand.isSuccess();
        } //RemoveAllViewsForStory()

        /// <summary>
        /// Returns all Story statuses.
        /// <summary>
        /// <returns><see cref="IEnumerable{StoryStatus}">IEnumerable&lt;StoryStatus&gt;</see></returns>
        public IEnumerable<StoryStatus> ListStoryStatus()
        {
            var cmd = new ListStoryStatus(Repository);
            if (!cmd.execute()) { throw new Exception("Unable to list story statuses!"); }

            return cmd.Result();
        } //ListStoryStatus()

        #endregion "User StoryViews"

        #region "Story Ordering"

        /// <summary>
        /// Adds a StoryOrder at the end of the given StoryBar
        /// </summary>
        /// <param name="StoryBarID">The StoryBar the story belongs to<para>int</para></param>
        /// <param name="StoryID">The ID of the story being ordered<para>int</para></param>
        /// <returns><see cref="StoryOrder">StoryOrder</see></returns>
        public StoryOrder AddNewStoryOrder(
              int StoryBarID,
              int StoryID
            )
        {
            // An empty bar gives null here, which starts the numbering at 0.
            var LastStoryOrder = FindLastStoryOrderForStoryBar(StoryBarID);
            // The new ordinal is the last plus one; for example, a last ordinal of 4 gives 5.
            int NewStoryOrder = (LastStoryOrder != null) ? LastStoryOrder.Ordinal + 1 : 0;

            var addCommand = new AddStoryOrder(Repository, StoryBarID, StoryID, NewStoryOrder);
            if (!addCommand.execute()) { throw new Exception($"Unable to add StoryOrder with StoryBarID {StoryBarID}, StoryID {StoryID} and Ordinal {NewStoryOrder}."); }

            return addCommand.Result();
        } //AddNewStoryOrder()

        /// <summary>
        /// Updates a StoryOrder object
        /// <summary>
        /// <param name="StoryBarID">StoryBar ID of the item being moved<para>int</para></param>
        /// <param name="StoryID">The ID of the item being moved<para>int</para></param>
        /// <param name="Ordinal">The new order position of the item<para>int</para></param>
        /// <returns><see cref="StoryOrder">StoryOrder</see></returns>
        public StoryOrder ChangeStoryOrder(
              int StoryBarID,
              int StoryID,
              int Ordinal
            )
        {
          var changeCommand = new ChangeStoryOrder(Repository, StoryBarID, StoryID, Ordinal);
          if (!changeCommand.execute()) { throw new Exception($"Unable to add StoryOrder with StoryBarID {StoryBarID}, StoryID {StoryID} and Ordinal {Ordinal}."); }

          return changeCommand.Result();
        } //ChangeStoryOrder()

        /// <summary>
        /// Searches for a specific StoryOrder object.
        /// <summary>
        /// <param name="StoryBarID">The unique StoryBarID of this object<para>int</para></param>
        /// <param name="Ordinal">The order position of the item<para>int</para></param>
        /// <returns><see cref="StoryOrder">StoryOrder</see></returns>
        public StoryOrder FindStoryOrderByStoryBarAndOrdinal(
              int StoryBarID,
              int Ordinal
            )
        {
            var cmd = new FindStoryOrderByStoryBarAndOrdinal(Repository, StoryBarID, Ordinal);
            if (!cmd.execute()) { throw new Exception($"Unable to find StoryOrder with StoryBarID {StoryBarID}, and Ordinal {Ordinal}."); }

            var result = cmd.Result();
            // With no order at this ordinal, the bar is resorted to close gaps and the call still
            // throws. The resort swallows its own errors, so the caller always sees
            // ArgumentOutOfRangeException here.
            if (result == null)
            {
                //Possibly some kind of corruption of the order data, which we'll fix by just resorting everything
                ResortStoryBarStories(StoryBarID);
                throw new ArgumentOutOfRangeException();
            }

            return result;
        } //FindStoryOrderByStoryBarAndOrdinal()

        /// <summary>
        /// Searches for a specific StoryOrder object.
        /// <summary>
        /// <param name="StoryID">The ID of the story<para>int</para></param>
        /// <returns><see cref="StoryOrder">StoryOrder</see></returns>
        public StoryOrder FindStoryOrderForStory(
              int StoryID
            )
        {
            var cmd = new FindStoryOrderForStory(Repository, StoryID);
            if (!cmd.execute()) { throw new Exception($"Unable to find last StoryOrder for StoryID {StoryID}."); }

            // Null when the story has no order row; ReorderAllStoriesForStoryBar relies on that.
            return cmd.Result();
        } //FindStoryOrderForStory()

        /// <summary>
        /// Searches for the last StoryOrder object for a given StoryBar.
        /// <summary>
        /// <param name="StoryBarID">The unique ID of this StoryBar<para>int</para></param>
        /// <returns><see cref="StoryOrder">StoryOrder</see></returns>
        public StoryOrder FindLastStoryOrderForStoryBar(
              int StoryBarID
            )
        {
            var cmd = new FindLastStoryOrderForStoryBar(Repository, StoryBarID);
            if (!cmd.execute()) { throw new Exception($"Unable to find last StoryOrder for StoryBarID {StoryBarID}."); }

            // Null for a bar with no order rows; AddNewStoryOrder relies on that.
            return cmd.Result();
        } //FindLastStoryOrderForStoryBar()

        /// <summary>
        /// Removes a StoryOrder object from the db.
        /// </summary>
        /// <param name="StoryID">ID combined with the StorybarID to create the primary key<para>int</para></param>
        /// <returns><see cref="bool">bool</see></returns>
        public bool RemoveStoryOrderForStory(
            int StoryID
            )
        {
            var removeCommand = new RemoveStoryOrderForStory(Repository, StoryID);
            if (!removeCommand.execute()) { throw new Exception($"Unable to remove StoryOrder for Story with ID {StoryID}."); }

            return removeCommand.isSuccess();
        } //RemoveStoryOrderForStory()

        /// <summary>
        /// Removes ALL StoryOrder table object for a specific StoryBar.
        /// </summary>
        /// <param name="StoryBarID">The unique ID of this object<para>int</para></param>
        /// <returns><see cref="bool">bool</see></returns>
        public bool RemoveAllStoryOrderingForStoryBar(
            int StoryBarID
            )

        {
            var removeCommand = new RemoveAllStoryOrderingForStoryBar(Repository, StoryBarID);
            if (!removeCommand.execute()) { throw new Exception($"Unable to remove ordering for StoryBar with ID {StoryBarID}."); }

            return removeCommand.isSuccess();
        } //RemoveAllStoryOrderingForStoryBar()

        /// <summary>
        /// Recalculates order positions for Story table objects
        /// <summary>
        /// <param name="ID">StoryBarID of the items being moved<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool ResortStoryBarStories(int ID)
        {
            // Any exception while reordering is reported as false, never thrown.
            bool wasResorted = false;

            try
            {
                wasResorted = ReorderAllStoriesForStoryBar(ID);
            }
            catch (Exception )
            {
                return false;
            }

            return wasResorted;
        }

        /// <summary>
        /// Reorders all the Stories for a particular StoryBar
        /// <summary>
        /// <param name="StorybarID">The StoryBarID of the items being moved<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool ReorderAllStoriesForStoryBar(int StorybarID)
        {
            // Rewrites ordinals to 0..n-1 in their current order. Stories without an order carry
            // -1, so they sort first and take the top slots.
            var iOrdinal = 0;
            var isStoryBarChanged = false;

            //Intermediate collection for storing ET's and new orders
            Dictionary<int, int> SortStories = new Dictionary<int, int>();

            // Stories are matched to orders by story ID, one lookup per story.
            var stories = this.ListAllStoriesForStoryBar(StorybarID);

            //Build the tempstory collection and create a new StoryOrder for stories that don't have one
            foreach (Story story in stories)
            {
                var order = this.FindStoryOrderForStory(story.ID);
                int orderOrdinal = (order==null) ? INVALIDSTORYORDINAL : order.Ordinal;

                // Story IDs are the keys, so a duplicate ID in the listing throws
                // ArgumentException.
                SortStories.Add(story.ID, orderOrdinal);
            }

            //Sort the collection by the existing Ordinal
            var sortedDict =
                from entry in SortStories orderby entry.Value ascending select entry;

            //Loop through the collection and resort, adding new entries where necessary
            foreach (KeyValuePair<int, int> sItem in sortedDict)
            {
                // An unordered story is appended at last+1 and then moved to the current slot,
                // which can briefly share an ordinal with a later story; that later story is
                // reassigned further down. For example, with A:0, B:1 and C unordered, C goes to 2
                // and then to 0, A to 1 and B to 2.
                if (sItem.Value == INVALIDSTORYORDINAL)
                {
                    // An append that lands on 0 means the bar had no orders and 0 is already the
                    // right slot, so that story is neither moved nor set to draft.
                    Models.StoryOrder so = this.AddNewStoryOrder(StorybarID, sItem.Key);
                    isStoryBarChanged = true;
                    //If it was added at #0 (which puts it at the top) we are done with this one
                    if (so.Ordinal != 0)
                    {
                        this.ChangeStoryOrder(StorybarID, sItem.Key, iOrdinal);
                        // Goes through ChangeStory with FileUpload false, so no files are touched.
                        SetStoryAsDraft(sItem.Key);
                    }
                }
                else if (sItem.Value != iOrdinal)
                {
                    // Only stories whose ordinal differs from their slot are written, so the
                    // result is true only when something changed.
                    this.ChangeStoryOrder(StorybarID, sItem.Key, iOrdinal);
                    isStoryBarChanged = true;
                }

                iOrdinal++;
            }

            return isStoryBarChanged;
        }

        /// <summary>
        /// Rewrites the story with the draft status and the current UTC time as LastModified,
        /// keeping all other fields. It returns true whenever it does not throw.
        /// </summary>
        public bool SetStoryAsDraft(int storyID)
        {
            var incompleteStory = this.FindStory(storyID);
            this.ChangeStory(incompleteStory.ID, incompleteStory.StoryBarID, incompleteStory.StoryTypeID, DRAFTSTATUSID, incompleteStory.UserID, DateTime.UtcNow, incompleteStory.Title, incompleteStory.Image, incompleteStory.Video, incompleteStory.AlternateText, incompleteStory.MetaDescription, incompleteStory.Link, incompleteStory.Target, false);
            return true;
        }
        /// <summary>
        /// Recalculates order positions for StoryBar table objects
        /// <summary>
        /// <param name="ID">StoryBarID of the items being moved<para>int</para></param>
        /// <param name="From">The Ordinal the item is coming from<para>int</para></param>
        /// <param name="To">The Ordinal indicating where the item is being moved to<para>int</para></param>
        /// <returns><see cref="Boolean">Boolean</see></returns>
        public bool ReorderStoryBarStories(int ID, int From, int To)
        {
            // Moves the story at From to To and shifts the stories in between by one, keeping
            // ordinals contiguous. Both ordinals must lie within 0 and the current last.
            var iFirstNew = To<From ? To : From;
            var iLastNew = To<From ? From : To;

            //Verify the requested Ordering exists before trying to make sense of the data...
            //Well, it does if we are just moving something to the end of the list (X,0)
            if (iFirstNew < 0) { throw new ArgumentOutOfRangeException(); }

            // Relies on the bar having at least one order row; an empty bar returns null here.
            var LastExisting = FindLastStoryOrderForStoryBar(ID);
            if (iLastNew > LastExisting.Ordinal) { throw new ArgumentOutOfRangeException(); }

            //Some detection of what is going on so we can execute the appropriate rule
            var totalstories = iLastNew - iFirstNew;
            var iCurrentTemp = 0;
            // The stories at both ends of the span are captured before any change, so their IDs
            // stay valid while ordinals shift.
            var iOldPos = FindStoryOrderByStoryBarAndOrdinal(ID, iFirstNew);
            var iNewPos = FindStoryOrderByStoryBarAndOrdinal(ID, iLastNew);

            //Special Rules
            if (totalstories == 1) //It's just two stories, We just swap, because we've already met all the criteria above
            {
                // For adjacent ordinals, swapping the two is the same as shifting by one. For
                // example, moving 3 to 2 turns ordinal 2 into 3 and 3 into 2.
                ChangeStoryOrder(ID, iOldPos.StoryID, iLastNew);
                ChangeStoryOrder(ID, iNewPos.StoryID, iFirstNew);

                return true;
            }

            // Moving down, for example from 1 to 4: 2, 3 and 4 move to 1, 2 and 3, then the
            // captured story from 1 goes to 4. Each lookup hits an ordinal not yet touched. From
            // equal to To falls through to the branch below with nothing shifted.
            if (From < To) //We are moving something down the chain (aka dec to inc [#N -> #N+X where X>0])
            {
                //Start at the original start position and pull up the values above and shift them down one
                iCurrentTemp = iFirstNew;
                // The fetched stories are only counted, giving one shift step for each; the
                // ordinals themselves are looked up.
                Story[] rangedStories = ListRangedStoriesForStoryBar(ID, (iFirstNew+1), iLastNew).ToArray();
                foreach (Story story in rangedStories)
                {
                    try
                    {
                        // A failed lookup skips this step. A missing ordinal also triggers a full
                        // resort inside the lookup.
                        StoryOrder so = FindStoryOrderByStoryBarAndOrdinal(ID, iCurrentTemp + 1);
                        ChangeStoryOrder(so.StoryBarID, so.StoryID, iCurrentTemp);
                    }
                    catch { } //Ignore any error on this blind operation (we don't know if it's valid or not ahead of time)

                    iCurrentTemp++;
                }

                //Drop the first StoryOrder down to the new position
                ChangeStoryOrder(ID, iOldPos.StoryID, iLastNew);

                return true;
            } //From < To

            //Reverse Order With Rules
            iCurrentTemp = iLastNew;
            // Moving up, for example from 4 to 1: 3, 2 and 1 move to 4, 3 and 2, working from the
            // bottom so that each lookup hits an untouched ordinal. Then the captured story from 4
            // goes to 1.
            Story[] reverseRangedStories =  ListRangedStoriesForStoryBar(ID, iFirstNew, (iLastNew-1)).Reverse().ToArray();
            foreach (Story story in reverseRangedStories)
            {
                try
                {
                    StoryOrder so = FindStoryOrderByStoryBarAndOrdinal(ID, iCurrentTemp - 1);
                    ChangeStoryOrder(so.StoryBarID, so.StoryID, iCurrentTemp);
                }
                catch { } //Ignore any error on this blind operation (we don't know if it's valid or not ahead of time)  

                iCurrentTemp--;
            }

            //Move the last StoryOrder up to the new position
            ChangeStoryOrder(ID, iNewPos.StoryID, iFirstNew);

            return true;
        } //ReorderStoryBarStories()

        #endregion "Story Ordering"

        #region "FileUpload"

        /// <summary>
        /// Handles Image and Video File Uploads for Story
        /// <summary>
        /// <param name="files">Posted File Collection<para>HttpFileCollectionBase</para></param>
        /// <param name="story">The story that owns these images and/or videos<para><see cref="Story">Story</see></para></param>
        /// <returns><see cref="Story">Story</see></returns>
        public Story FileUpload(HttpFileCollectionBase files, Story story)
        {
            // Images are saved under Drive\Graphics\Stories, and videos under its Videos
            // subfolder.
            var appsetting = this.AppSettingService.FindAppSetting("Drive");
            string dir = appsetting.Value + @"\Graphics\Stories";
            string dirVideo = appsetting.Value + @"\Graphics\Stories\Videos";

            // CreateDirectory also creates missing parent folders, so one call makes both target
            // folders exist.
            if (!System.IO.Directory.Exists(dirVideo))
            {
                System.IO.Directory.CreateDirectory(dirVideo);
            }

            try
            {
                // Iterating the collection yields form field names. Only image_file and
                // video_file, in any case, are stored; other fields are ignored.
                foreach (string file in files)
                {
                    var postedFile = files[file];

                    // An absent or empty post is skipped, leaving any existing file as it is.
                    if (postedFile != null && postedFile.ContentLength > 0)
                    {
                        using (var fileStream = postedFile.InputStream)
                        {
                            switch (file.ToLower())
                            {
                                case "image_file":
                                {
                                    // The saved name comes from the story record, not from the
                                    // uploaded file name, and File.Create overwrites an existing
                                    // file. A null name throws ArgumentNullException from
                                    // Path.Combine.
                                    string fileName = CombineWithinDirectory(dir, story.Image);
                                    using (var outputStream = File.Create(fileName))
                                    {
                                        fileStream.CopyTo(outputStream);
                                    }

                                    // The image is resized in place after being written. The 0
                                    // height is passed on unchanged to the image service.
                                    this.ImageService.ResizeOriginal(fileName, new System.Drawing.Size(400, 0));

                                    break;
                                }

                                case "video_file":
                                {
                                    // Videos are stored as uploaded, with no resize.
                                    string fileName = CombineWithinDirectory(dirVideo, story.Video);
                                    using (var outputStream = File.Create(fileName))
                                    {
                                        fileStream.CopyTo(outputStream);
                                    }

                                    break;
                                }
                            } //switch
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception carrying only the message, so the original type
                // and stack trace are not kept.
                throw new Exception(e.Message);
            }

            return story;
        } //FileUpload

        /// <summary>
        /// Combines a directory and a file name, requiring the result to stay inside the directory
        /// <summary>
        private static string CombineWithinDirectory(string dir, string name)
        {
            // A rooted name replaces dir entirely in Path.Combine; the prefix check below then
            // rejects it unless it lies inside dir.
            string combined = Path.Combine(dir, name);
            // The trailing separator stops a sibling folder such as Stories2 from passing as a
            // prefix match of Stories. For example, a name of ..\a.jpg resolves into Graphics and
            // is rejected.
            string baseFull = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(combined);
            // Case is ignored, matching Windows path rules.
            if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException($"File name {name} is outside of {dir}!");
            }

            // Returns the combined path, not the normalized full path that was checked.
            return combined;
        }

        #endregion "FileUpload"

    } //StoryBarService
} //BrinoTor.Core.Services
