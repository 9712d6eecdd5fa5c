/*
 * A lookup pair of a numeric status ID and its name.
 */
namespace BrinoTor.Core.Models
{
    public class StoryStatus
    {
        public int ID { get; set; }
        public string Name { get; set; }
  
    }
}
