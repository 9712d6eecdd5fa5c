/*
 * Plain data record for an API key entry: an int ID, a client name, a Guid credential and a
 * Reserved flag, with no behaviour.
 */
namespace BrinoTor.Core.Models
{
    public class APIKey
    {
        public int ID
        {
            get;
            set;
        }

        public string ClientName
        {
            get;
            set;
        }

        public System.Guid Credential
        {
            get;
            set;
        }

        public bool Reserved
        {
            get;
            set;
        }
    }
}
