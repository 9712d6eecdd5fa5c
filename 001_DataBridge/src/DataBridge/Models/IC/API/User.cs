/*
 * User account record nested in Person; DisabledDate is kept as a string, and ParentID returns its
 * own ID.
 */
namespace MivoTor.DataBridge.Models.IC.API
{
    public class User : IAPIModel
    {
        public int ID { get; set; }
        public bool Disabled { get; set; }
        public string DisabledDate { get; set; }
        public string Username { get; set; }

        public int ParentID
        {
            get
            {
                return ID;
            }
        }
    }
}
