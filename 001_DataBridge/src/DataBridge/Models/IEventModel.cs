/*
 * Contract for event records, each of which carries a settable PersonID.
 */
namespace MivoTor.DataBridge.Models
{
    public interface IEventModel
    {
        int PersonID { get; set; }
    }
}
