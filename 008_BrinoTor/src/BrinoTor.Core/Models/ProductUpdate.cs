/*
 * Plain record describing one product update. Every member, including PubDate and the minimum
 * version fields, is a string, so dates and versions are not parsed or compared here.
 */
using System;
using System.Web;

namespace BrinoTor.Core.Models
{
    public class ProductUpdate
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public string Description { get; set; }
        public string PubDate { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
        public string DownloadFile { get; set; }
        public string MinCFVersion { get; set; }
        public string MinRailoVersion { get; set; }
        public string MinSQLVersion { get; set; }
    }
}
