/*
 * Restores per-user settings from an earlier build when the current build's configuration folder
 * does not exist yet. Migrate looks under the local application data product folder for subfolders
 * named like four-part versions starting with 1, wraps each in ConfigurationFolder to parse its
 * name into a Version, and keeps the highest. If that folder holds a user.config, the file is
 * copied to the current configuration path and the settings are reloaded. A missing folder or file
 * ends the run without changes.
 */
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
                        // A name that does not parse is swallowed by the catch and leaves Version
                        // null, which the filter in Migrate uses to drop the folder.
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
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            var configFilePath = configuration.FilePath;
            var configDirectory = Path.GetDirectoryName(configFilePath);
            // An existing directory means this build already has its own settings, so nothing is
            // migrated.
            if (Directory.Exists(configDirectory))
                return;
            var productFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            productFolder = Path.Combine(productFolder, "Polenter.DesktopReminder");
            if (!Directory.Exists(productFolder))
                return;
            // AllDirectories also finds version folders nested below intermediate folders under
            // the product folder.
            var versionFolderPaths = Directory.GetDirectories(productFolder, "1.*.*.*", SearchOption.AllDirectories).ToList();
            var versionFolders = versionFolderPaths.Select(c => new ConfigurationFolder(c)).ToList();
            versionFolders = versionFolders.Where(c => c.Path.Contains("Polenter.DesktopReminder") && (c.Version != null)).ToList();
            // Folders are compared by their Version values, and the last entry is taken as
            // the newest.
            versionFolders.Sort((c, y) => c.Version.CompareTo(y.Version));
            var newest = versionFolders.LastOrDefault();
            if (newest == null)
                return;
            var newestConfigFile = Path.Combine(newest.Path, "user.config");
            if (!File.Exists(newestConfigFile))
                return;
            // The target directory must exist before the copy writes the file into it.
            Directory.CreateDirectory(configDirectory);
            Migrate(newestConfigFile, configFilePath);
            // Reload makes the in-memory settings pick up the copied file instead of values read
            // before it existed.
            Settings.Default.Reload();
        }
        private void Migrate(string source, string targetPath)
        {
            AppUtilities.CopyFile(source, targetPath);
        }
    }
}
