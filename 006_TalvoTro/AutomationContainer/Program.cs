/*
 * Hosts one automated task in a separate AppDomain whose base directory is the task assembly's
 * folder. It calls LoadFrom on a SimpleAssemblyLoader created inside that domain, then creates the
 * named type there with logLocation, logFileName and logLevel as constructor arguments. It hands
 * the task the config file's text and calls Execute only when IsActive returns false. The domain
 * is unloaded on every path out of the try, including exceptions, which then propagate instead of
 * an exit code.
 */
using System;
using System.IO;
using System.Reflection;

namespace MivoTor.AutomatedTask
{
    /// <summary>
    /// The AutomationContainer: runs one automated task in its own AppDomain.
    /// Usage: AutomationContainer taskAssembly taskType configFile logLocation logFileName logLevel
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 6)
            {
                Console.Error.WriteLine("Usage: AutomationContainer taskAssembly taskType configFile logLocation logFileName logLevel");
                return 2;
            }
            string taskAssembly = Path.GetFullPath(args[0]);
            var domain = AppDomain.CreateDomain("AutomatedTask:" + args[1], null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(taskAssembly) });
            try
            {
                var loader = (SimpleAssemblyLoader)domain.CreateInstanceAndUnwrap(typeof(SimpleAssemblyLoader).Assembly.FullName, typeof(SimpleAssemblyLoader).FullName);
                loader.LoadFrom(taskAssembly);
                // The task type needs a public instance constructor taking three strings.
                var task = (IAutomatedTask)domain.CreateInstanceFromAndUnwrap(taskAssembly, args[1], false, BindingFlags.Public | BindingFlags.Instance, null,
                    new object[] { args[3], args[4], args[5] }, null, null);
                task.Config = File.ReadAllText(args[2]);
                if (!task.IsActive())
                {
                    task.Execute();
                }
                return 0;
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
