/*
 * Common shape for records with a settable ID and a derived, read-only ParentID.
 */
namespace MivoTor.DataBridge.Models
{
    internal interface IAPIModel
    {
        int ID { get; set; }
        int ParentID { get; }
    }
}
