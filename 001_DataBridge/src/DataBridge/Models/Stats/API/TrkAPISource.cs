/*
 * Stats source record. Unlike APIConfig, its APIKey is a Guid; CreatedDate is required, and
 * UpdatedDate may be null.
 */
using System;

namespace MivoTor.DataBridge.Models.Stats.API
{
    public class Source
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ClientName { get; set; }
        public string Config { get; set; }
        public Guid APIKey { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public bool Enabled { get; set; }
    }
}
