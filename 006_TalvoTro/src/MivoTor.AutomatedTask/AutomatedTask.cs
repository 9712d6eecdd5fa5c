using System;
using System.IO;
using Serilog;
using Serilog.Exceptions;
using Serilog.Formatting.Raw;
using Serilog.Sinks.RollingFile;

namespace MivoTor.AutomatedTask
{
    /// <summary>
    /// Derives from MarshalByRefObject so a host in another AppDomain calls the task through a
    /// proxy instead of getting a serialized copy.
    /// </summary>
    public abstract class AutomatedTask : MarshalByRefObject, IAutomatedTask
    {
        protected ILogger Logger;
        protected bool Active;

        /// <summary>
        /// Execue the automation task. To be implemented by Automated Tasks
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Indicate if the automation has instantiated it's self and can in fact be active on a schedule.
        /// </summary>
        /// <returns></returns>
        public abstract bool IsActive();

        /// <summary>
        /// Configuration string xml passed from the AutomationContainer to Support
        /// evaluations and Update
        /// </summary>
        public string Config { get; set; }


        /// <summary>
        /// Constructor to give the base class the config info necessary to set up the logging process.
        /// </summary>
        /// <param name="logLocation"></param>
        /// <param name="logFileName"></param>
        /// <param name="logLevel"></param>
        protected AutomatedTask(string logLocation, string logFileName, string logLevel)
        {
            // The logger is built here, so it is ready before any derived constructor body runs.
            Logger = CreateLogger(logLocation, logFileName, logLevel);
        }

        protected ILogger CreateLogger(string logLocation, string logFileName, string logLevel)
        {
            var log = new LoggerConfiguration();

            switch (logLevel)
            {
                case "Debug":
                    log = log.MinimumLevel.Debug();
                    break;
                case "Information":
                    log = log.MinimumLevel.Information();
                    break;
                case "Warning":
                    log = log.MinimumLevel.Warning();
                    break;
                case "Error":
                    log = log.MinimumLevel.Error();
                    break;
                // Any unmatched level string, including null or a different casing, falls back to
                // Debug.
                default:
                    log = log.MinimumLevel.Debug();
                    break;
            }

            // Required to overide the default log format.
            var rFormatter = new RawFormatter();

            // best alternative to set number of log files by size. 
            // The RollingInterval assumes that the file name is formated 
            // with the date string, which is a poor way to manage the number of logs
            var rFileSize = 1073741824;
            var rRetainCount = 31;
            // The {Date} token gives one file per day; each file is capped at 1 GiB (1024^3 bytes)
            // and only the newest 31 are kept, about 31 GiB at most.
            var rSink = new RollingFileSink(Path.Combine(logLocation, logFileName + "-{Date}.txt"), rFormatter, rFileSize, rRetainCount);

            return log.Enrich.WithExceptionDetails().WriteTo.Sink(rSink).CreateLogger();

        }
        /// <summary>
        /// Returning null gives an infinite remoting lease, so the cross-domain proxy stays valid
        /// as long as the domain lives.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }
    }
}
