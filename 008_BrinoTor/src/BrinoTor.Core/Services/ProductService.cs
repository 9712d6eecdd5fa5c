/*
 * Reads product update entries from an RSS-style XML file under the Drive setting and keeps only
 * those newer than the installed Version setting. It also changes the Serilog minimum level by
 * saving a log-level setting and mapping it onto a shared switch, and reports the configured log
 * location. ListUpdates depends on IsValidUpdate, which reads the Version setting again on every
 * call.
 */
using Autofac.Extras.DynamicProxy;
using Serilog.Core;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using System.IO;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(InvocationLogger))]
    public class ProductService : IProductService
    {
        // Proxied Services
        protected IAppSettingService AppSettingService;

        // Serilog Switch utilized to set logging levels
        protected LoggingLevelSwitch LogLevelSwitch;


        /// <summary>
        /// The switch is the instance passed in, so ChangeLogLevel affects every Serilog logger
        /// configured with that same switch.
        /// </summary>
        public ProductService(IAppSettingService AppSettingService, LoggingLevelSwitch LogLevelSwitch)
        {
            this.AppSettingService = AppSettingService;

            // Serilog specific objects
            this.LogLevelSwitch = LogLevelSwitch;
        }


        /*=================================================================================================
         * PUBLIC METHODS
         ==================================================================================================*/
        public IEnumerable<ProductUpdate> ListUpdates()
        {
            // Because the method uses yield, neither this lookup nor the file read happens until
            // the result is enumerated, and an absent file yields an empty sequence.
            var drive = AppSettingService.FindAppSetting("Drive");

            var xmlDocument = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            xmlDocument.XmlResolver = null;
            var xmlPath = drive.Value + "\\Updates\\updates.xml";
            if (File.Exists(xmlPath))
            {
                xmlDocument.Load(xmlPath);
                var items = xmlDocument.SelectNodes("//rss/channel/item");
                foreach (XmlNode item in items)
                {
                    // SelectSingleNode returns null for a missing child, so an item lacking
                    // version, type or any other required element throws here or below; only
                    // minRailoVersion falls back to an empty string.
                    var version = item.SelectSingleNode("version").InnerText;
                    var type = item.SelectSingleNode("type").InnerText;

                    // This method only returns valid updates
                    if (IsValidUpdate(version, type))
                    {
                        var update = new ProductUpdate();
                        update.Title = item.SelectSingleNode("title").InnerText;
                        update.Link = item.SelectSingleNode("link").InnerText;
                        update.Description = item.SelectSingleNode("description").InnerText;
                        update.Type = type;
                        update.PubDate = item.SelectSingleNode("pubDate").InnerText;
                        update.Version = version;
                        update.DownloadFile = item.SelectSingleNode("downloadFile").InnerText;
                        update.MinCFVersion = item.SelectSingleNode("minCFVersion").InnerText;
                        update.MinRailoVersion = item.SelectSingleNode("minRailoVersion") != null ?
                            item.SelectSingleNode("minRailoVersion").InnerText : "";
                        update.MinSQLVersion = item.SelectSingleNode("minSQLVersion").InnerText;

                        yield return update;
                    }
                }
            }
        }

        public bool ChangeLogLevel(AppSetting logLevel)
        {
            // The setting is saved before the switch is changed, and the switch is updated
            // whatever value the save returns.
            var appSetting = AppSettingService.ChangeAppSetting(logLevel);

            switch (logLevel.Value)
            {
                case "5":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Verbose;
                    break;

                case "4":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Debug;
                    break;

                case "3":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Information;
                    break;

                case "2":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Warning;
                    break;

                case "1":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Error;
                    break;

                case "0":
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Fatal;
                    break;

                // Otherwise set to warning
                default:
                    // Any other value, such as "9", an empty string or "Warning", lands here.
                    LogLevelSwitch.MinimumLevel = Serilog.Events.LogEventLevel.Warning;
                    break;
            }


            // Boolean Check. Failure to modify configuration will result in the original parameter to be returned.
            return logLevel.Value == appSetting.Value;
        }

        public object FindLogLocation()
        {
            // ConfigurationManager.AppSettings yields null for a missing logLocation key, giving
            // an object whose location is null.
            return new
            {
                location = ConfigurationManager.AppSettings["logLocation"]
            };
        }

        /*=================================================================================================
         * HELPER METHODS
         ==================================================================================================*/
        public bool IsValidUpdate(string version, string type)
        {
            var chars = new char[] { '.' };
            // Both strings are split on dots and compared part by part as integers. int.Parse
            // throws on a non-numeric part, and the third part is read only when the first two
            // match, so a shorter string fails only in that case.
            var versions = AppSettingService.FindAppSetting("Version").Value.Split(chars);
            var slices = version.Split(chars);

            // Major Update
            if (int.Parse(versions[0]) < int.Parse(slices[0]) && type == "Upgrade")
            {
                return true;
            }

            // Feature
            if (int.Parse(versions[0]) == int.Parse(slices[0]) && int.Parse(versions[1]) < int.Parse(slices[1])
                && type == "Upgrade")
            {
                // With installed "2.3.1", a candidate "3.0.0" passes the major check and "2.4.0"
                // passes the feature check, but only when its type is "Upgrade".
                return true;
            }

            // Patch
            if (int.Parse(versions[0]) == int.Parse(slices[0]) && int.Parse(versions[1]) == int.Parse(slices[1])
                && int.Parse(versions[2]) < int.Parse(slices[2]))
            {
                // The patch case ignores type, so "2.3.4" against installed "2.3.1" passes for any
                // type, while an equal or lower version such as "2.3.1" falls through to false.
                return true;
            }

            return false;
        }
    }
}
