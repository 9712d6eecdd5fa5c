/*
 * Records that one user viewed one story, and when.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class UserStoryView
    {
        public int StoryID { get; set; }
        public int UserID { get; set; }
        public DateTime ViewDate { get; set; }
    }
}
