/*
 * Declares the operations on story bars, the stories in each bar, per-user story views, story
 * statuses and the ordinal positions of stories within a bar. It also declares a hook that takes
 * posted files for a story. Story and order lookups are keyed by bar ID, story ID or ordinal.
 */
using BrinoTor.Core.Models;
using System;
using System.Collections.Generic;
using System.Web;

namespace BrinoTor.Core
{
    public interface IStoryBarService
    {
        /// <summary>
        /// AddStoryBar and ChangeStoryBar take the same scalar fields and return the resulting
        /// StoryBar. Rows is a byte, so it holds 0 to 255.
        /// </summary>
        StoryBar AddStoryBar(int ID, bool Display, byte Rows, int UserID, System.DateTime LastModified);
        StoryBar ChangeStoryBar(int ID, bool Display, byte Rows, int UserID, System.DateTime LastModified);
        StoryBar FindStoryBar(int ID);
        bool RemoveStoryBar(int ID);

        Story AddStory(int StoryBarID, int StoryTypeID, int StoryStatusID, int UserID, System.DateTime LastModified, string Title, string Image, string Video, string AlternateText, string MetaDescription, string Link, string Target);
        /// <summary>
        /// Unlike AddStory, this also takes the story's own ID and a FileUpload flag.
        /// </summary>
        Story ChangeStory(int ID, int StoryBarID, int StoryTypeID, int StoryStatusID, int UserID, System.DateTime LastModified, string Title, string Image, string Video, string AlternateText, string MetaDescription, string Link, string Target, bool FileUpload);
        Story FindStory(int ID);
        /// <summary>
        /// first and last bound the range of stories listed for the bar.
        /// </summary>
        IEnumerable<Story> ListRangedStoriesForStoryBar(int StoryBarID, int first, int last);
        IEnumerable<Story> ListAllStoriesForStoryBar(int StoryBarID);
        /// <summary>
        /// The paged overloads take an IPaged page and return an IPaged of the same element type.
        /// </summary>
        IPaged<Story> ListAllStoriesForStoryBar<T>(int StoryBarID, IPaged<Story> page);
        IEnumerable<Story> ListAllPublishedStoriesForStoryBar(int StoryBarID);
        IPaged<Story> ListAllPublishedStoriesForStoryBar<T>(int StoryBarID, IPaged<Story> page);
        IEnumerable<UserStory> ListUserStoriesForStoryBarAndUser(int StoryBarID, int UserID);
        IPaged<UserStory> ListUserStoriesForStoryBarAndUser<T>(int StoryBarID, int UserID, IPaged<UserStory> page);
        bool RemoveStoriesForStoryBar(int StoryBarID);
        bool RemoveStory(int ID);
        bool IncrementStoryClickTotal(int StoryID);

        /// <summary>
        /// Views are addressed by the StoryID and UserID pair, with no view ID.
        /// </summary>
        UserStoryView AddUserStoryView(int StoryID, int UserID, System.DateTime ViewDate);
        UserStoryView ChangeUserStoryView(int StoryID, int UserID, System.DateTime ViewDate);
        bool RemoveAllViewsForStory(int StoryID);

        IEnumerable<StoryStatus> ListStoryStatus();

        /// <summary>
        /// Only ChangeStoryOrder takes an Ordinal. AddNewStoryOrder takes just the bar and the
        /// story.
        /// </summary>
        StoryOrder AddNewStoryOrder(int StoryBarID, int StoryID);
        StoryOrder ChangeStoryOrder(int StoryBarID, int StoryID, int Ordinal);
        StoryOrder FindStoryOrderByStoryBarAndOrdinal(int StoryBarID, int Ordinal);
        StoryOrder FindStoryOrderForStory(int StoryID);
        StoryOrder FindLastStoryOrderForStoryBar(int StoryBarID);
        bool RemoveStoryOrderForStory(int StoryID);
        bool RemoveAllStoryOrderingForStoryBar(int StoryBarID);
        /// <summary>
        /// From and To are ordinal positions within the bar given by ID.
        /// </summary>
        bool ReorderStoryBarStories(int ID, int From, int To);
        bool ResortStoryBarStories(int ID);
        bool ReorderAllStoriesForStoryBar(int StorybarID);

        bool SetStoryAsDraft(int StoryId);

        /// <summary>
        /// Takes the posted HttpFileCollectionBase together with a Story and returns a Story.
        /// </summary>
        Story FileUpload(HttpFileCollectionBase files, Story story);
    }


}
