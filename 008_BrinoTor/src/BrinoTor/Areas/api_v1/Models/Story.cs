using System;
using System.Linq;
using BrinoTor.Core.Models;
using System.ComponentModel.DataAnnotations;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple class for holding metadata validations for AddStory from the
    /// API Controller
    /// </summary>
    public class AddStoryMetaData {
        /// <summary>
        /// The Unique Identifier of a StoryBar record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int StoryBarID { get; set; }
        /// <summary>
        /// The StoryTypeID of a Story record in the database.
        /// </summary>
        [Required]
        public int StoryTypeID { get; set; }
        /// <summary>
        /// The StoryStatus of a Story record in the database.
        /// </summary>
        [Required]
        public int StoryStatusID { get; set; }
        /// <summary>
        /// The UserID of a Story record in the database.
        /// </summary>
        [Required]
        public int UserID { get; set; }
        /// <summary>
        /// The Title of a Story record in the database.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Title { get; set; }
        /// <summary>
        /// The Link of a Story record in the database.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Link { get; set; }
        /// <summary>
        /// The Target of a Story record in the database.
        /// </summary>
        [Required]
        public string Target { get; set; }
    }

    /// <summary>
    /// A validation model class for AddStory from the
    /// API Controller
    /// </summary>
    [MetadataType(typeof(AddStoryMetaData))]
    public class AddStoryValidation : Story { }

    /// <summary>
    /// A Simple class for holding metadata validations for ChangeStory from
    /// the API Controller
    /// </summary>
    public class ChangeStoryMetaData {
        /// <summary>
        /// The Unique Identifier of a Story record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int ID { get; set; }

        /// <summary>
        /// The Unique Identifier of a StoryBar record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int StoryBarID { get; set; }
        /// <summary>
        /// The StoryTypeID of a Story record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int StoryTypeID { get; set; }
        /// <summary>
        /// The StoryStatus of a Story record in the database.
        /// </summary>
        [Required]
        public int StoryStatusID { get; set; }
        /// <summary>
        /// The UserID of a Story record in the database.
        /// </summary>
        [Required]
        public int UserID { get; set; }
        /// <summary>
        /// The Title of a Story record in the database.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Title { get; set; }
        /// <summary>
        /// The Link of a Story record in the database.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Link { get; set; }
        /// <summary>
        /// The Target of a Story record in the database.
        /// </summary>
        [Required]
        public string Target { get; set; }
    }

    /// <summary>
    /// A validation model class for ChangeStory from
    /// the API Controller
    /// </summary>
    [MetadataType(typeof(ChangeStoryMetaData))]
    public class ChangeStoryValidation : Story { }
}
