/*
 * Plain record for a user link: a description, link text and target as strings, plus optional
 * user, type, subtype, menu, item and content ids and a creation time.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class UserLink
    {
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a link can exist with no user id; null stays distinct from 0.
        /// </summary>
        public int? UserID
        {
            get;
            set;
        }

        public string LinkDesc
        {
            get;
            set;
        }

        public string Link
        {
            get;
            set;
        }

        public string LinkTarget
        {
            get;
            set;
        }

        public int? LinkTypeID
        {
            get;
            set;
        }

        public int? LinkSubTypeId
        {
            get;
            set;
        }

        public int? MenuId
        {
            get;
            set;
        }

        public int? ItemId
        {
            get;
            set;
        }

        public int? ContentId
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a missing creation time reads as null, not DateTime.MinValue.
        /// </summary>
        public DateTime? DateCreated
        {
            get;
            set;
        }
    }
}
