/*
 * Installs a web application under an IIS site with Microsoft.Web.Administration, choosing the
 * target site and application from command-line arguments. It first picks a site whose binding
 * matches the protocol and host. Within that site, it looks for the application whose virtual
 * directory physical path occurs in the given file path. The site is stopped while the
 * configuration is edited, then started again on success or on a caught exception. The process
 * returns 0 when the application is added, 2 when it already exists, and 1 when nothing matched or
 * an error occurred.
 */
using System;
using Microsoft.Web.Administration;
using System.Linq;

namespace InstallMivoTorModule
{
    class Program
    {
        static int Main(string[] args)
        {
            // Declared outside the try so the catch block can restart a site that was stopped
            // before the failure.
            Site stoppedSite = null;
            try
            {
                // At least five arguments are required; with fewer, the indexing throws, the catch
                // block reports it, and the process returns 1.
                string path = args[0];
                string moduleLocation = args[1];
                string moduleName = args[2];
                string host = args[3];
                string protocol = args[4];
                string webLocation;

                if (args.Count() == 6)
                {
                    webLocation = args[5];
                }
                else
                {
                    webLocation = "";
                }

                // The check for a position greater than zero leaves a leading colon untouched. For
                // example, "intranet:8080" becomes "intranet" so it can be compared with binding
                // host names.
                if (host.IndexOf(':') > 0)
                {
                    System.Console.WriteLine("Host contains port. Trimming port from Host.");
                    host = host.Split(':')[0];

                }

                System.Console.WriteLine("Starting the process of adding IIS Application");
                System.Console.WriteLine("Using:");
                System.Console.WriteLine("FilePath: {0}", path);
                System.Console.WriteLine("ModulePath: {0}", moduleLocation);
                System.Console.WriteLine("ModeuleName: {0}", moduleName);
                System.Console.WriteLine("Host: {0}", host);
                System.Console.WriteLine("Protocol: {0}", protocol);
                System.Console.WriteLine("WebLocation: {0}", webLocation);

                var manager = new ServerManager();

                Site currentSite = null;
                Site catchAll = null;
                // No break is taken, so if several sites match, the last one wins in each
                // category. Host names are compared case-insensitively, but protocols must match
                // exactly.
                foreach (Site site in manager.Sites)
                {
                    System.Console.WriteLine("Inspecting Site: {0}", site.Name);
                    foreach (Binding binding in site.Bindings)
                    {
                        if (protocol == binding.Protocol && binding.Host.ToLower() == host.ToLower())
                        {
                            System.Console.WriteLine("Bound Site based on Protocol and Hostname: {0}", site.Name);
                            currentSite = site;
                        }
                        if (protocol == binding.Protocol && binding.Host == "")
                        {
                            System.Console.WriteLine("CatchAll Site based on Protocol and an empty Host: {0}", site.Name);
                            catchAll = site;
                        }
                    }
                }

                // A binding with an exact host match takes precedence, and a site bound to an
                // empty host is used only as a fallback.
                if (currentSite == null && catchAll != null)
                {
                    System.Console.WriteLine("Bound Site triggered CatchAll");
                    currentSite = catchAll;
                }

                Application currentApplication = null;
                VirtualDirectory parent = null;
                bool isRoot = false;

                if (currentSite != null)
                {
                    System.Console.WriteLine("Bound Site being processed.");
                    // The outer loop stops at the first application containing a matching virtual
                    // directory, because the check runs before that application's directories are
                    // scanned.
                    foreach (Application application in currentSite.Applications)
                    {
                        System.Console.WriteLine("Processing application: {0}", application.Path);
                        if (currentApplication != null)
                        {
                            break;
                        }
                        foreach (VirtualDirectory parentDirectory in application.VirtualDirectories)
                        {
                            System.Console.WriteLine("Processing virtual directory: {0}", parentDirectory.PhysicalPath);
                            // This is a case-insensitive substring test after environment
                            // variables are expanded. For example, "%SystemDrive%\inetpub\wwwroot"
                            // expands to "C:\inetpub\wwwroot", which matches a path such as
                            // "C:\inetpub\wwwroot\ic".
                            if (path.ToLower().Contains(Environment.ExpandEnvironmentVariables(parentDirectory.PhysicalPath).ToLower()))
                            {
                                System.Console.WriteLine("Virtual directory for IC detected: {0}", Environment.ExpandEnvironmentVariables(parentDirectory.PhysicalPath));
                                currentApplication = application;
                                parent = parentDirectory;
                                if (path == parentDirectory.PhysicalPath)
                                {
                                    System.Console.WriteLine("Intranet detected at the root.");
                                    isRoot = true;
                                }
                                break;
                            }
                            System.Console.WriteLine("FilePath did not match virtual path: {0} {1} ", path, Environment.ExpandEnvironmentVariables(parentDirectory.PhysicalPath));
                        }
                    }
                }

                if (currentApplication != null)
                {
                    System.Console.WriteLine("Begin adding Module.");
                    // The new or existing module application reuses the pool of the application
                    // that was found, so that pool's runtime is adjusted and recycled below.
                    var connectorAppPool = manager.ApplicationPools[currentApplication.ApplicationPoolName];

                    System.Console.WriteLine("Stopping Site.");
                    currentSite.Stop();
                    stoppedSite = currentSite;

                    System.Console.WriteLine("Setting Pool name.");
                    // This is set before the existence check, so it is committed on both the
                    // "already exists" path and the "added" path.
                    currentSite.ApplicationDefaults.ApplicationPoolName = connectorAppPool.Name;

                    foreach (Application app in currentSite.Applications)
                    {
                        // The expected path is the web location followed by "/" and the module
                        // name. For example, "/intranet" and "mivotor" give "/intranet/mivotor",
                        // and an empty web location gives "/mivotor".
                        if (app.Path == webLocation + "/" + moduleName)
                        {
                            System.Console.WriteLine("Module Exists! Checking runtime.");
                            if (connectorAppPool.ManagedRuntimeVersion != "v4.0")
                            {
                                System.Console.WriteLine("The Runtime is wrong! updating runtime.");
                                connectorAppPool.ManagedRuntimeVersion = "v4.0";
                            }

                            // Commit happens before the recycle and restart, so the pool comes
                            // back up with the saved runtime version.
                            manager.CommitChanges();

                            connectorAppPool.Recycle();

                            currentSite.Start();

                            System.Console.WriteLine("We were successful.");
                            // Return code 2 marks a module that was already installed; no access
                            // rule or authentication setting is touched on this path.
                            return 2;
                        }
                    }

                    // The new application is served from the module location, while the access
                    // rule below is granted on the matched file path.
                    var mivotor = currentSite.Applications.Add(webLocation + "/" + moduleName, moduleLocation);

                    System.Console.WriteLine("Adding access control entry for " + path);
                    // The grant targets the pool's virtual account, named "IIS APPPOOL\" followed
                    // by the pool name.
                    AddDirectorySecurity(path, @"IIS APPPOOL\" + currentApplication.ApplicationPoolName, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);

                    System.Console.WriteLine("Updating authentication for 14.0.x");
                    var config = manager.GetApplicationHostConfiguration();
                    // Scoping the section with the site name plus the application path, such as
                    // "Default Web Site/intranet/mivotor", limits the anonymous and Windows
                    // settings to the new application.
                    var section = config.GetSection("system.webServer/security/authentication/anonymousAuthentication", currentSite.Name + mivotor.Path);
                    section.SetAttributeValue("enabled", "true");

                    section = config.GetSection("system.webServer/security/authentication/windowsAuthentication", currentSite.Name + mivotor.Path);
                    section.SetAttributeValue("enabled", "false");

                    System.Console.WriteLine("Updating authentication for Module");
                    // Without a location, these calls address the server-level sections; setting
                    // OverrideMode to Allow lets the location-scoped values above take effect.
                    section = config.GetSection("system.webServer/security/authentication/windowsAuthentication");
                    section.OverrideMode = Microsoft.Web.Administration.OverrideMode.Allow;

                    section = config.GetSection("system.webServer/security/authentication/anonymousAuthentication");
                    section.OverrideMode = Microsoft.Web.Administration.OverrideMode.Allow;

                    

                    if (connectorAppPool.ManagedRuntimeVersion != "v4.0")
                    {
                        System.Console.WriteLine("The Runtime is wrong! updating runtime.");
                        connectorAppPool.ManagedRuntimeVersion = "v4.0";
                    }

                    mivotor.ApplicationPoolName = connectorAppPool.Name;

                    // A single commit saves the new application, the pool changes and all
                    // authentication sections together.
                    manager.CommitChanges();

                    connectorAppPool.Recycle();

                    currentSite.Start();

                    System.Console.WriteLine("We were successful.");
                    return 0;
                }
                else
                {
                    System.Console.WriteLine("IC couldn't be detected.");
                    return 1;
                }
            }
            catch(Exception error)
            {
                System.Console.WriteLine("ERROR: {0}", error);
                if (stoppedSite != null)
                {
                    // The site is restarted only if it had been stopped; uncommitted changes on
                    // the manager are left unsaved.
                    stoppedSite.Start();
                }
                return 1;
            }


        }

        /// <summary>
        ///  Used to add explicit rights on the folder.
        /// </summary>
        static void AddDirectorySecurity(string FileName, string Account, System.Security.AccessControl.FileSystemRights Rights, System.Security.AccessControl.AccessControlType ControlType)
        {

            // Reads the directory's current ACL, adds one rule to it, and writes the whole ACL
            // back, so existing entries are kept. A missing directory throws, and Main catches
            // that exception.
            var DirectoryInfo = new System.IO.DirectoryInfo(FileName);
            var DirectorySecurity = DirectoryInfo.GetAccessControl();

            // With ContainerInherit, ObjectInherit and InheritOnly, the rule is inherited by
            // subfolders and files but does not apply to the directory itself.
            DirectorySecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(Account,
                                                                                                   Rights, 
                                                                                                   System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                                                                                                   System.Security.AccessControl.PropagationFlags.InheritOnly, 
                                                                                                   ControlType));

            DirectoryInfo.SetAccessControl(DirectorySecurity);


        }
    }
}
