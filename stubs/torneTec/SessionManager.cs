// Stand-in for torneTec.SessionManager: the installation sets registered in the machine-wide settings, and the
// assembly-resolve handler that loads the session manager's assemblies from its folder.
// Section InstallationSets holds one value a set: its GUID, naming its release. Section InstallationSets\<GUID>
// holds one value a product: its unique name, naming its version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using torneTec.Common.Configuration;
using torneTec.SessionManager.Interfaces;

namespace torneTec.SessionManager.Interfaces
{
    public interface IProduct
    {
        string UniqueName { get; }
        string Version { get; }
    }

    public interface IInstallationSet
    {
        string GUID { get; }
        string Release { get; }
        IEnumerable<IProduct> Products { get; }
    }

    public interface ISessionManager
    {
        IEnumerable<IInstallationSet> InstallationSets { get; }
        void Initialize();
    }
}

namespace torneTec.SessionManager
{
    public static class SessionManagerFactory
    {
        public static ISessionManager CreateInstance()
        {
            return new SessionManager();
        }

        private class SessionManager : ISessionManager
        {
            private readonly List<IInstallationSet> installationSets = new List<IInstallationSet>();

            public IEnumerable<IInstallationSet> InstallationSets => installationSets;

            public void Initialize()
            {
                installationSets.Clear();
                ReadSettings settings = new EnvironmentAccessor().ReadSettingsGlobal;
                IValueNames guids = settings.GetValueNames("InstallationSets");
                for (int i = 0; i < guids.Count; i++)
                {
                    string guid = guids.Item(i);
                    List<IProduct> products = new List<IProduct>();
                    IValueNames names = settings.GetValueNames(@"InstallationSets\" + guid);
                    for (int j = 0; j < names.Count; j++)
                    {
                        products.Add(new Product(names.Item(j), settings.ReadString(@"InstallationSets\" + guid, names.Item(j), "")));
                    }
                    installationSets.Add(new InstallationSet(guid, settings.ReadString("InstallationSets", guid, ""), products));
                }
            }
        }

        private class InstallationSet : IInstallationSet
        {
            public InstallationSet(string guid, string release, IEnumerable<IProduct> products)
            {
                GUID = guid;
                Release = release;
                Products = products;
            }

            public string GUID { get; }
            public string Release { get; }
            public IEnumerable<IProduct> Products { get; }
        }

        private class Product : IProduct
        {
            public Product(string uniqueName, string version)
            {
                UniqueName = uniqueName;
                Version = version;
            }

            public string UniqueName { get; }
            public string Version { get; }
        }
    }
}

namespace torneTec.SessionManager.Initialization
{
    public static class AssemblyResolve
    {
        /// <summary>
        /// Loads an assembly that can't be found otherwise from the session manager's folder: the value Directory
        /// of section SessionManager in the machine-wide settings, else the exe's folder.
        /// </summary>
        public static void AddSessionManagerDirectory()
        {
            EnvironmentAccessor environment = new EnvironmentAccessor();
            string directory = environment.ReadSettingsGlobal.ReadString("SessionManager", "Directory", environment.ExecutablePath);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string path = Path.Combine(directory, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }
    }
}
