/*
 * Places one story at an ordinal position within one story bar.
 */
namespace BrinoTor.Core.Models
{
    public class StoryOrder
    {
        public int StoryBarID { get; set; }
        public int StoryID { get; set; }
        public int Ordinal { get; set; }
    }
}
