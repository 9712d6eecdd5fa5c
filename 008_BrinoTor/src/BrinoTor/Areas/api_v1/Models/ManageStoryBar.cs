using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// This is the ViewModel for the Endpoint to Manage a StoryBar.  Manage
    /// is defined as Overriding any User Stories with the Overridden
    /// Stories, or simply hiding/displaying the StoryBar.
    /// </summary>
    public class ManageStoryBar {
        /// <summary>
        /// The Unique Identifier for the StoryBar.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// The Unique Identifier of the Recipient User.
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// Whether or not to override the User's stories with the Overridden
        /// stories.  NOTE: this will override all.
        /// </summary>
        public bool Override { get; set; }
    }

    /// <summary>
    /// A Simple class for holding metadata validations for Manage from 
    /// the API Controller
    /// </summary>
    public class ManageStoryBarMetaData {
        /// <summary>
        /// The Unique Identifier for the StoryBar.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int ID { get; set; }
        
        /// <summary>
        /// The Unique Identifier of the Recipient User.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int UserID { get; set; }
        /// <summary>
        /// Whether or not to override the User's stories with the Overridden
        /// stories.  NOTE: this will override all.
        /// </summary>
        [Required]
        public bool Override { get; set; }
    }

    /// <summary>
    /// A validation model class for ManageStoryBar from
    /// the API Controller
    /// </summary>
    [MetadataType(typeof(ManageStoryBarMetaData))]
    public class ManageStoryBarValidation : ManageStoryBar { }
}
