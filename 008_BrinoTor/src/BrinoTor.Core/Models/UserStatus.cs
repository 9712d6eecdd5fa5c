/*
 * Plain record of one status entry for a user: an optional icon id, optional Start and End times
 * and free-text comments.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class UserStatus
    {

        public int ID
        {
            get;
            set;
        }

        public int? IconID
        {
            get;
            set;
        }

        public DateTime? Start
        {
            get;
            set;
        }

        /// <summary>
        /// Start and End are separate nullable values; nothing here relates them.
        /// </summary>
        public DateTime? End
        {
            get;
            set;
        }

        public string Comments
        {
            get;
            set;
        }

        public int UserID
        {
            get;
            set;
        }

    }
}
