/*
 * IC person record with nested Employee and User objects. CreatedDate stays a string, while
 * Timestamp is parsed as a nullable DateTime.
 */
using System;

namespace MivoTor.DataBridge.Models.IC.API
{
    public class Person : IAPIModel
    {
        public int ID { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CreatedDate { get; set; }
        public Employee Employee { get; set; }
        public User User { get; set; }
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// A person has no parent key, so ParentID returns its own ID.
        /// </summary>
        public int ParentID
        {
            get
            {
                return ID;
            }
        }
    }
}
