/*
 * Settings for one story bar: whether it is displayed, its row count (a byte, so 0 to 255), and
 * who last changed it and when.
 */
using System;

namespace BrinoTor.Core.Models
{
    public class StoryBar
    {
        public int ID { get; set; }
        public bool Display { get; set; }
        public byte Rows { get; set; }
        public int UserID { get; set; }
        public DateTime LastModified { get; set; }
        public Person LastModifiedBy { get; set; }
    }
}
