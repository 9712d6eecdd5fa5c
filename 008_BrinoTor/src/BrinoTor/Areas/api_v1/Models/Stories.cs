using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using BrinoTor.Core.Models;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple class for holding metadata validations for AddUserStoryView
    /// from the API Controller
    /// </summary>
    public class UserStoryViewMetadata {
        /// <summary>
        /// The Unique Identifier of a Story record in the MivoTor database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int StoryID { get; set; }
        /// <summary>
        /// The Unique Identifier of a User record in the MivoTor database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int UserID { get; set; }
    }

    /// <summary>
    /// A validation model class for UserStoryView from
    /// the API Controller
    /// </summary>
    [MetadataType(typeof(UserStoryViewMetadata))]
    public class UserStoryViewValidation : UserStoryView { }
}
