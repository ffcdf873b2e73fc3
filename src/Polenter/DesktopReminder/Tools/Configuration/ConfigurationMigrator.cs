using System;
using System.Configuration;
using System.IO;
using System.Linq;
using App.Utilities;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Tools.Configuration
{
    public partial class ConfigurationMigrator
    {
        private partial class ConfigurationFolder
        {
            private string _name;
            private string _path;
            private Version _version;
            public ConfigurationFolder(string path)
            {
                Path = path;
                Name = System.IO.Path.GetFileName(path);
            }
            public string Path
            {
                get { return _path; }
                set { _path = value; }
            }
            public string Name
            {
                get { return _name; }
                set
                {
                    _name = value;
                    try
                    {
                        Version = new Version(_name);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            public Version Version
            {
                get { return _version; }
                set { _version = value; }
            }
            public override string ToString()
            {
                return Path;
            }
        }
        public void Migrate()
        {
            var sasConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            var path = sasConfiguration.FilePath;
            var directory = Path.GetDirectoryName(path);
            // An existing folder means this version already has its own settings, so nothing is
            // migrated.
            if (Directory.Exists(directory))
                return;
            var path2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            path2 = Path.Combine(path2, "Polenter.DesktopReminder");
            if (!Directory.Exists(path2))
                return;
            var list = Directory.GetDirectories(path2, "1.*.*.*", SearchOption.AllDirectories).ToList();
            var source = list.Select(c => new ConfigurationFolder(c)).ToList();
            var source2 = source.Where(c => c.Path.Contains("Polenter.DesktopReminder") && (c.Version != null));
            source = source2.ToList();
            // Folders are compared by their Version values, and the last entry is taken as
            // the newest.
            source.Sort((c, y) => c.Version.CompareTo(y.Version));
            var k = source.LastOrDefault();
            if (k == null)
                return;
            var text3 = Path.Combine(k.Path, "user.config");
            if (!File.Exists(text3))
                return;
            // The target folder is known to be missing here, and the copy needs it.
            Directory.CreateDirectory(directory);
            Migrate(text3, path);
            // Settings already loaded keep their values until reloaded from the copied file.
            Settings.Default.Reload();
        }
        private void Migrate(string source, string targetPath)
        {
            AppUtilities.CopyFile(source, targetPath);
        }
    }
}
