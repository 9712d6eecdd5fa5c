using System;
using System.ComponentModel.DataAnnotations;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple Class representing the order of Stories within a StoryBar.
    /// </summary>
    public class ReorderStoryBarStories {
        /// <summary>
        /// The rules live on ReorderMetaData and apply only through
        /// ReorderStoryBarStoriesValidation; binding this base class directly checks nothing.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// From and To are ordinal positions and carry no Range rule, so zero or negative ordinals
        /// pass these attributes.
        /// </summary>
        public int From { get; set; }
        public int To { get; set; }
    }

    /// <summary>
    /// This is a MetaData validation class for the Reorder function.
    /// </summary>
    public class ReorderMetaData {
        /// <summary>
        /// The Unique Identifier of a StoryBar record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int ID { get; set; }
        /// <summary>
        /// The Ordinal value of the Story being moved.
        /// </summary>
        [Required]
        public int From { get; set; }
        /// <summary>
        /// The Ordinal value for where the Story is being moved to.
        /// </summary>
        [Required]
        public int To { get; set; }
    }

    /// <summary>
    /// This is the Validation Model class for the reordering of Stories
    /// in a StoryBar
    /// </summary>
    [MetadataType(typeof(ReorderMetaData))]
    public class ReorderStoryBarStoriesValidation : ReorderStoryBarStories { }
}
