using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using BrinoTor.Core.Models;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// A Simple class for holding metadata validations for AddUserLink from
    /// the API Controller
    /// </summary>
    public class AddUserLinkMetaData {
        /// <summary>
        /// The Unique Identifier of a UserProfile record within the MivoTor
        /// database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int UserID { get; set; }

        /// <summary>
        ///  The Description for the UserLink in the database.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string LinkDesc { get; set; }
        /// <summary>
        ///  The HREF for the UserLink in the database.
        /// </summary>
        [Required]
        public string Link { get; set; }
        /// <summary>
        ///  The Target (_blank,_self) for the UserLink in the database.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string LinkTarget { get; set; }
    }

    /// <summary>
    /// A validation model class for AddUserLink from the
    /// API Controller
    /// </summary>
    [MetadataType(typeof(AddUserLinkMetaData))]
    public class AddUserLinkValidation : UserLink { }

    /// <summary>
    /// A Simple class for holding metadata validations for AddUserStatus from
    /// the API Controller
    /// </summary>
    public class AddUserStatusMetaData {
        /// <summary>
        ///  The Unique Identifier of a UserProfile record within the MivoTor
        /// database.
        /// </summary>
        [Required]
        [Range(1, Int32.MaxValue)]
        public int UserID { get; set; }

        /// <summary>
        /// Any Comments defined for the Status.
        /// </summary>
        [Required]
        [StringLength(300)]
        public string Comments { get; set; }
        /// <summary>
        /// The Start DateTime for the Status
        /// </summary>
        [Required]
        public DateTime Start { get; set; }
    }

    /// <summary>
    /// A validation model class for AddUserStatus from the
    /// API Controller
    /// </summary>
    [MetadataType(typeof(AddUserStatusMetaData))]
    public class AddUserStatusValidation : UserStatus { }
}
