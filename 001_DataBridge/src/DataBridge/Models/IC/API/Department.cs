/*
 * Department record whose ParentID is its own ID.
 */
namespace MivoTor.DataBridge.Models.IC.API
{
    public class Department : IAPIModel
    {
        public int ID { get; set; }
        public string Name { get; set; }

        public int ParentID
        {
            get
            {
                return ID;
            }
        }
    }
}
