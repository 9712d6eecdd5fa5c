/*
 * Pairs two API settings objects, one for IC and one for Stats.
 */
namespace MivoTor.DataBridge
{
    public class DataBridgeConfig
    {
        public APIConfig IC { get; set; }
        public APIConfig Stats { get; set; }
    }
}
