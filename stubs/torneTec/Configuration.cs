// Stand-in for torneTec.Common.Configuration: the torneTec configuration file (an XML file of sections and
// named values), the installation's folders and the registered Python installations.
// TORNETEC_SETTINGS and TORNETEC_SETTINGS_GLOBAL name the user's and the machine-wide settings folders,
// TORNETEC_PRODUCT_ROOT the installation's root and TORNETEC_HELP_ROOT the help's root.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.Common.Configuration
{
    public interface IValueNames
    {
        int Count { get; }
        string Item(int index);
    }

    public class ReadSettings
    {
        private static readonly object FileLock = new object();
        internal readonly string FilePath;
        internal XElement Root;

        public ReadSettings() : this(EnvironmentAccessor.UserSettingsFile)
        {
        }

        internal ReadSettings(string filePath)
        {
            FilePath = filePath;
            lock (FileLock)
            {
                Root = File.Exists(filePath) ? XElement.Load(filePath) : new XElement("settings");
            }
        }

        internal XElement Section(string section, bool create)
        {
            XElement element = Root.Elements("section").FirstOrDefault(e => (string)e.Attribute("name") == section);
            if (element == null && create)
            {
                element = new XElement("section", new XAttribute("name", section));
                Root.Add(element);
            }
            return element;
        }

        private XElement Value(string section, string name)
        {
            return Section(section, false)?.Elements("value").FirstOrDefault(e => (string)e.Attribute("name") == name);
        }

        public string ReadString(string section, string name, string defaultValue)
        {
            XElement value = Value(section, name);
            return value == null ? defaultValue : value.Value;
        }

        public int ReadInt32(string section, string name, int defaultValue)
        {
            XElement value = Value(section, name);
            return value == null ? defaultValue : int.Parse(value.Value);
        }

        public IValueNames GetValueNames(string section)
        {
            return new ValueNames((Section(section, false)?.Elements("value").Select(e => (string)e.Attribute("name")) ?? Enumerable.Empty<string>()).ToList());
        }

        internal void WriteFile()
        {
            lock (FileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                Root.Save(FilePath);
            }
        }

        private class ValueNames : IValueNames
        {
            private readonly List<string> names;

            public ValueNames(List<string> names)
            {
                this.names = names;
            }

            public int Count => names.Count;

            public string Item(int index) => names[index];
        }
    }

    /// <summary>
    /// Changes are staged and written together by Save, so a failure before Save writes nothing.
    /// </summary>
    public class WriteSettings
    {
        private readonly string filePath;
        private readonly List<Action<ReadSettings>> changes = new List<Action<ReadSettings>>();

        public WriteSettings() : this(EnvironmentAccessor.UserSettingsFile)
        {
        }

        internal WriteSettings(string filePath)
        {
            this.filePath = filePath;
        }

        public void WriteString(string section, string name, string value)
        {
            changes.Add(settings =>
            {
                XElement sectionElement = settings.Section(section, true);
                sectionElement.Elements("value").Where(e => (string)e.Attribute("name") == name).Remove();
                sectionElement.Add(new XElement("value", new XAttribute("name", name), value));
            });
        }

        public void WriteInt32(string section, string name, int value)
        {
            WriteString(section, name, value.ToString());
        }

        public void ClearSection(string section)
        {
            changes.Add(settings => settings.Section(section, false)?.Remove());
        }

        public void Save()
        {
            ReadSettings settings = new ReadSettings(filePath);
            changes.ForEach(change => change(settings));
            changes.Clear();
            settings.WriteFile();
        }
    }

    public class EnvironmentAccessor
    {
        private static string Folder(string variable, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        internal static string UserSettingsFolder =>
            Folder("TORNETEC_SETTINGS", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "torneTec"));

        internal static string GlobalSettingsFolder =>
            Folder("TORNETEC_SETTINGS_GLOBAL", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "torneTec"));

        internal static string UserSettingsFile => Path.Combine(UserSettingsFolder, "torneTec.config.xml");

        internal static string GlobalSettingsFile => Path.Combine(GlobalSettingsFolder, "torneTec.config.xml");

        public string ExecutablePath => AppDomain.CurrentDomain.BaseDirectory;

        public string ProductRoot => Folder("TORNETEC_PRODUCT_ROOT", ExecutablePath);

        public string OnlineHelpPath => Folder("TORNETEC_HELP_ROOT", Path.Combine(ProductRoot, "Help"));

        internal string LogFileDirectory => Path.Combine(UserSettingsFolder, "Log");

        public ReadSettings ReadSettings => new ReadSettings();

        public ReadSettings ReadSettingsGlobal => new ReadSettings(GlobalSettingsFile);
    }

    public interface IPythonInstallation
    {
        string Version { get; }
        string Path { get; }
    }

    /// <summary>
    /// The installations registered in the machine-wide settings: section Python\Installations holds one value a
    /// version, naming its folder; the value DefaultVersion of section Python names the default one.
    /// </summary>
    public class PythonInstallations : IEnumerable<IPythonInstallation>
    {
        private readonly List<IPythonInstallation> installations = new List<IPythonInstallation>();

        public PythonInstallations()
        {
            ReadSettings settings = new EnvironmentAccessor().ReadSettingsGlobal;
            IValueNames versions = settings.GetValueNames(@"Python\Installations");
            for (int i = 0; i < versions.Count; i++)
            {
                installations.Add(new PythonInstallation(versions.Item(i), settings.ReadString(@"Python\Installations", versions.Item(i), "")));
            }
            string defaultVersion = settings.ReadString("Python", "DefaultVersion", "");
            DefaultInstallation = installations.FirstOrDefault(p => p.Version == defaultVersion) ?? installations.FirstOrDefault();
        }

        public IPythonInstallation DefaultInstallation { get; }

        public IEnumerator<IPythonInstallation> GetEnumerator() => installations.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private class PythonInstallation : IPythonInstallation
        {
            public PythonInstallation(string version, string path)
            {
                Version = version;
                Path = path;
            }

            public string Version { get; }

            public string Path { get; }
        }
    }
}
