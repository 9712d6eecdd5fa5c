/*
 * Plain record naming a link type, with an int ID and an optional LinkOrder.
 */
namespace BrinoTor.Core.Models
{
    public class UserLinkType
    {
        public int ID
        {
            get;
            set;
        }

        public string LinkType
        {
            get;
            set;
        }

        public int? LinkOrder
        {
            get;
            set;
        }
    }
}
