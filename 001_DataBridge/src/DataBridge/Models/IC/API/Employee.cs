/*
 * Employee details nested in Person; department and division IDs may be null, and ParentID returns
 * its own ID.
 */
namespace MivoTor.DataBridge.Models.IC.API
{
    public class Employee : IAPIModel
    {
        public int ID { get; set; }
        public int? DepartmentID { get; set; }
        public int? DivisionID { get; set; }
        public string Location { get; set; }
        public string Title { get; set; }

        public int ParentID
        {
            get
            {
                return ID;
            }
        }
    }
}
