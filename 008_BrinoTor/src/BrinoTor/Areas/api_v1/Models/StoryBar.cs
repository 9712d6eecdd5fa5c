using System;
using System.Linq;
using BrinoTor.Core.Models;
using System.ComponentModel.DataAnnotations;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple class for holding metadata validations for StoryBar from the
    /// API Controller
    /// </summary>
    public class StoryBarMetaData {
        /// <summary>
        /// The Unique Identifier of a StoryBar record in the database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int ID { get; set; }
        /// <summary>
        /// Represents whether or not to display the StoryBar to the User..
        /// </summary>
        [Required]
        public bool Display { get; set; }
        /// <summary>
        /// The Number of Rows to display on the StoryBar Page.
        /// </summary>
        [Required]
        public byte Rows { get; set; }
        /// <summary>
        /// The Unique Identifier of a User record in the MivoTor Database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int UserID { get; set; }
    }

    /// <summary>
    /// A validation model class for StoryBar from the
    /// API Controller
    /// </summary>
    [MetadataType(typeof(StoryBarMetaData))]
    public class StoryBarValidation : StoryBar { }
}
