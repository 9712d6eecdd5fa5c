// Stands in for IIS's Microsoft.Web.Administration: only the members 004_InstallMivoTorModule calls, over an
// applicationHost.config file in IIS's own XML format whose path the APPLICATIONHOST_CONFIG environment variable gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting, Started, Stopping, Stopped, Unknown }

    public enum OverrideMode { Inherit, Allow, Deny }

    public class ServerManager
    {
        readonly string file = Environment.GetEnvironmentVariable("APPLICATIONHOST_CONFIG");
        readonly XDocument document;

        public ServerManager()
        {
            document = XDocument.Load(file);
        }

        XElement Host(string name) => document.Root.Element("system.applicationHost").Element(name);

        public SiteCollection Sites => new SiteCollection(Host("sites").Elements("site").Select(e => new Site(this, e)));

        public ApplicationPoolCollection ApplicationPools => new ApplicationPoolCollection(Host("applicationPools").Elements("add").Select(e => new ApplicationPool(this, e)));

        public Configuration GetApplicationHostConfiguration() => new Configuration(document.Root);

        public void CommitChanges() => document.Save(file);

        // Stop, Start and Recycle take effect at once, as in IIS: the state goes to the file without the uncommitted changes.
        internal ObjectState Record(XElement element, ObjectState state)
        {
            // IIS keeps run state out of applicationHost.config, but this stub stores it as a
            // state attribute on the site or pool element, in memory and in the saved file.
            element.SetAttributeValue("state", state);
            var saved = XDocument.Load(file);
            saved.Root.Element("system.applicationHost").Element(element.Parent.Name).Elements(element.Name)
                .First(e => (string)e.Attribute("name") == (string)element.Attribute("name")).SetAttributeValue("state", state);
            saved.Save(file);
            return state;
        }
    }

    public class ConfigurationElementCollectionBase<T> : IEnumerable<T>
    {
        readonly List<T> items;

        internal ConfigurationElementCollectionBase(IEnumerable<T> items) { this.items = items.ToList(); }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SiteCollection : ConfigurationElementCollectionBase<Site> { internal SiteCollection(IEnumerable<Site> items) : base(items) { } }

    public class BindingCollection : ConfigurationElementCollectionBase<Binding> { internal BindingCollection(IEnumerable<Binding> items) : base(items) { } }

    public class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory> { internal VirtualDirectoryCollection(IEnumerable<VirtualDirectory> items) : base(items) { } }

    public class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        internal ApplicationPoolCollection(IEnumerable<ApplicationPool> items) : base(items) { }

        public ApplicationPool this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        readonly Site site;

        internal ApplicationCollection(Site site) : base(site.Element.Elements("application").Select(e => new Application(site, e))) { this.site = site; }

        public Application Add(string path, string physicalPath)
        {
            var element = new XElement("application", new XAttribute("path", path),
                new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
            site.Element.Add(element);
            return new Application(site, element);
        }
    }

    public class Site
    {
        readonly ServerManager manager;
        internal readonly XElement Element;

        internal Site(ServerManager manager, XElement element) { this.manager = manager; Element = element; }

        public string Name => (string)Element.Attribute("name");

        public BindingCollection Bindings => new BindingCollection(Element.Element("bindings").Elements("binding").Select(e => new Binding(e)));

        public ApplicationCollection Applications => new ApplicationCollection(this);

        public ApplicationDefaults ApplicationDefaults => new ApplicationDefaults(Configuration.Walk(Element, "applicationDefaults"));

        public ObjectState Stop() => manager.Record(Element, ObjectState.Stopped);

        public ObjectState Start() => manager.Record(Element, ObjectState.Started);
    }

    public class ApplicationDefaults
    {
        readonly XElement element;

        internal ApplicationDefaults(XElement element) { this.element = element; }

        /// <summary>
        /// Set-only here, whereas IIS's ApplicationDefaults also reads the pool name back.
        /// </summary>
        public string ApplicationPoolName { set { element.SetAttributeValue("applicationPool", value); } }
    }

    public class Binding
    {
        readonly XElement element;

        internal Binding(XElement element) { this.element = element; }

        public string Protocol => (string)element.Attribute("protocol");

        // bindingInformation is "ip:port:host"; an empty host is the catch-all binding.
        public string Host
        {
            get
            {
                var information = (string)element.Attribute("bindingInformation");
                return information.Substring(information.LastIndexOf(':') + 1);
            }
        }
    }

    public class Application
    {
        readonly Site site;
        readonly XElement element;

        internal Application(Site site, XElement element) { this.site = site; this.element = element; }

        public string Path => (string)element.Attribute("path");

        public VirtualDirectoryCollection VirtualDirectories => new VirtualDirectoryCollection(element.Elements("virtualDirectory").Select(e => new VirtualDirectory(e)));

        // Without its own applicationPool an application takes the site's, then the server's, applicationDefaults.
        public string ApplicationPoolName
        {
            get
            {
                return (string)element.Attribute("applicationPool")
                    ?? (string)site.Element.Element("applicationDefaults")?.Attribute("applicationPool")
                    ?? (string)site.Element.Parent.Element("applicationDefaults")?.Attribute("applicationPool");
            }
            set { element.SetAttributeValue("applicationPool", value); }
        }
    }

    public class VirtualDirectory
    {
        readonly XElement element;

        internal VirtualDirectory(XElement element) { this.element = element; }

        public string PhysicalPath => (string)element.Attribute("physicalPath");
    }

    public class ApplicationPool
    {
        readonly ServerManager manager;
        readonly XElement element;

        internal ApplicationPool(ServerManager manager, XElement element) { this.manager = manager; this.element = element; }

        public string Name => (string)element.Attribute("name");

        public string ManagedRuntimeVersion
        {
            // Gives null when neither the pool nor applicationPoolDefaults sets it, where IIS
            // would give the schema's default value.
            get { return (string)element.Attribute("managedRuntimeVersion") ?? (string)element.Parent.Element("applicationPoolDefaults")?.Attribute("managedRuntimeVersion"); }
            set { element.SetAttributeValue("managedRuntimeVersion", value); }
        }

        public ObjectState Recycle() => manager.Record(element, ObjectState.Started);
    }

    public class Configuration
    {
        readonly XElement root;

        internal Configuration(XElement root) { this.root = root; }

        // The section under <location path="...">, made if missing.
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            // Any section path is accepted and made as plain elements, with no schema behind it,
            // while IIS throws for a section it has no declaration for.
            var location = root.Elements("location").FirstOrDefault(e => (string)e.Attribute("path") == locationPath);
            if (location == null)
            {
                location = new XElement("location", new XAttribute("path", locationPath));
                root.Add(location);
            }
            return new ConfigurationSection(Walk(location, sectionPath), sectionPath);
        }

        // The server-wide section: inside an unlocking <location path=""> if one holds it, else at the top.
        public ConfigurationSection GetSection(string sectionPath)
        {
            var unlocked = root.Elements("location").Where(e => (string)e.Attribute("path") == "").Select(e => Walk(e, sectionPath, false)).FirstOrDefault(e => e != null);
            return new ConfigurationSection(unlocked ?? Walk(root, sectionPath), sectionPath);
        }

        internal static XElement Walk(XElement parent, string path, bool create = true)
        {
            foreach (var name in path.Split('/'))
            {
                var child = parent?.Element(name);
                if (child == null && create)
                {
                    child = new XElement(name);
                    parent.Add(child);
                }
                parent = child;
            }
            return parent;
        }
    }

    public class ConfigurationElement
    {
        internal readonly XElement Element;

        internal ConfigurationElement(XElement element) { Element = element; }

        /// <summary>
        /// Writes any attribute name as given, while IIS checks names against the section's schema
        /// and throws on one it doesn't know.
        /// </summary>
        public void SetAttributeValue(string attributeName, object value) => Element.SetAttributeValue(attributeName, value);
    }

    public class ConfigurationSection : ConfigurationElement
    {
        readonly string path;

        internal ConfigurationSection(XElement element, string path) : base(element) { this.path = path; }

        // IIS unlocks a server-wide section by moving it into <location path="" overrideMode="Allow">.
        public OverrideMode OverrideMode
        {
            // Only a setter here, whereas IIS also lets OverrideMode be read.
            set
            {
                var location = Element.Ancestors("location").FirstOrDefault();
                if (location == null)
                {
                    location = new XElement("location", new XAttribute("path", ""));
                    Element.Document.Root.Add(location);
                    var place = Configuration.Walk(location, path);
                    Element.Remove();
                    place.ReplaceWith(Element);
                }
                location.SetAttributeValue("overrideMode", value);
            }
        }
    }
}
