/*
 * Plain record for a status icon: an int ID, name, graphic and display texts, and an IconOrderNum
 * that is 0 when unset.
 */
namespace BrinoTor.Core.Models
{
    public class StatusIcon
    {
        public int ID
        {
            get;
            set;
        }

        public string IconName
        {
            get;
            set;
        }

        public string IconGraphic
        {
            get;
            set;
        }

        public string IconDisplay
        {
            get;
            set;
        }

        public int IconOrderNum
        {
            get;
            set;

        }

    }
}
