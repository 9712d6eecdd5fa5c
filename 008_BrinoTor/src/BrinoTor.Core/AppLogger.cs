using Serilog;
using Serilog.Core;
using Serilog.Exceptions;
using System.IO;

namespace BrinoTor.Core
{
    /// <summary>
    /// Creates the web app's Serilog logger: a rolling file in logLocation, its level controlled by the switch
    /// that ProductService.ChangeLogLevel changes.
    /// </summary>
    public static class AppLogger
    {
        public static Logger Create(string logLocation, string logFileName, LoggingLevelSwitch levelSwitch)
        {
            // ControlledBy checks the switch for each event, so a level change applies without
            // rebuilding the logger. The rolling file sink fills in {Date}.
            return new LoggerConfiguration()
                .MinimumLevel.ControlledBy(levelSwitch)
                .Enrich.WithExceptionDetails()
                .WriteTo.RollingFile(Path.Combine(logLocation, logFileName + "-{Date}.txt"))
                .CreateLogger();
        }
    }
}
