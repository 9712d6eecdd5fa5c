/*
 * One story shown in a story bar: the IDs of its bar, type, status and owning user, who last
 * changed it and when, its title, image, video, text and link fields, and a running click count.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class Story
    {
        public int ID { get; set; }
        public int StoryBarID { get; set; }
        public int StoryTypeID { get; set; }
        public int StoryStatusID { get; set; }
        public int UserID { get; set; }
        public DateTime LastModified { get; set; }
        public Person LastModifiedBy { get; set; }

        public string Title { get; set; }
        public string Image { get; set; }
        public string Video { get; set; }
        public string AlternateText { get; set; }
        public string MetaDescription { get; set; }
        public string Link { get; set; }
        public string Target { get; set; }

        public int ClickTotal { get; set; }
    }
}
