/*
 * IC location record carrying only a name.
 */
namespace MivoTor.DataBridge.Models.IC.API
{
    public class Location
    {
        public string Name { get; set; }
    }
}
