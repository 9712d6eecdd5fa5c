/*
 * Name/value pair used for breadcrumb entries in Item and Page.
 */
namespace MivoTor.DataBridge.Models
{
    public class KeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
