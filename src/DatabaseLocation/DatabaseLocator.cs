/*
 * Finds the database file for the product version selected by databaseCode. It first locates a
 * settings folder under local application data by taking the most recently written matching folder
 * at each of three levels. Exists reports whether that walk succeeds. GetFilePath then requires a
 * UserSettings.settings file in that folder. It prefers a database path recorded in that file and
 * otherwise falls back to the default roaming path from DatabasePaths. Every lookup signals "not
 * found" with an empty string rather than null.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

using AppDataPaths;

using Polenter.DesktopReminder.Tools.Importing.Migration;

namespace DatabaseLocation
{
    internal partial class DatabaseLocator
    {
        /// <summary>
        /// Chooses both the middle folder pattern and the fallback database file. Only Reminder1
        /// and Calendar lead to a result; any other code makes every lookup return empty.
        /// </summary>
        private readonly DatabaseCode databaseCode;

        public bool Exists()
        {
            return GetSettingsFolder().Length > 0;
        }

        /// <summary>
        /// Returns empty when the user file is missing, even if a default database exists. The
        /// fallback is tried only after the user file gives no usable path.
        /// </summary>
        public string GetFilePath()
        {
            string settingsFolder = GetSettingsFolder();
            string userFile = Path.Combine(settingsFolder, "UserSettings.settings");
            if (!File.Exists(userFile))
            {
                return string.Empty;
            }

            // search first in the user file
            string result = GetPathFromUserFile(userFile);
            if (string.IsNullOrEmpty(result))
            {
                result = GetDatabasePath();
            }
            return result;
        }

        /// <summary>
        /// Each level is searched only inside the folder chosen at the previous level, and any
        /// empty step ends the walk with an empty string.
        /// </summary>
        private string GetSettingsFolder()
        {
            string localApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            string result = GetNewestFolder(localApplicationDataFolder, DatabaseConstants.HistoricPath1);
            if (string.IsNullOrEmpty(result))
            {
                return string.Empty;
            }

            string path2Like = GetLocalPath2Like();
            if (string.IsNullOrEmpty(path2Like))
            {
                return string.Empty;
            }

            result = GetNewestFolder(result, path2Like);
            if (string.IsNullOrEmpty(result))
            {
                return string.Empty;
            }

            result = GetNewestFolder(result, "1.*.0.0");
            if (string.IsNullOrEmpty(result))
            {
                return string.Empty;
            }
            return result;
        }

        private string GetLocalPath2Like()
        {
            switch (databaseCode)
            {
                case DatabaseCode.Reminder1:
                    return DatabaseConstants.LocalPath2Like1X;
                case DatabaseCode.Calendar:
                    return DatabaseConstants.LocalPath2Like;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the full path of the direct subfolder matching the pattern that has the latest
        /// LastWriteTime. Because the comparison is strict, the first folder enumerated wins a tie.
        /// Returns empty when no subfolder matches.
        /// </summary>
        private string GetNewestFolder(string parentFolder, string searchPattern)
        {
            DirectoryInfo parent = new DirectoryInfo(parentFolder);
            DirectoryInfo[] folders = parent.GetDirectories(searchPattern, SearchOption.TopDirectoryOnly);
            DirectoryInfo result = null;
            foreach (DirectoryInfo folder in folders)
            {
                if (result == null)
                {
                    result = folder;
                    continue;
                }

                if (folder.LastWriteTime > result.LastWriteTime)
                {
                    result = folder;
                }
            }
            if (result == null)
            {
                return string.Empty;
            }
            return result.FullName;
        }

        /// <summary>
        /// Looks for a line containing the section marker and reads the path from the line after
        /// it, using the named group "path" of the LocalPath1Like pattern. The first path that
        /// names an existing file wins.
        /// </summary>
        private string GetPathFromUserFile(string userFile)
        {
            if (!File.Exists(userFile))
            {
                return string.Empty;
            }
            string[] lines = File.ReadAllLines(userFile);
            // The loop stops one line early because each hit reads lines[i + 1]; a marker on the
            // last line is never examined.
            for (int i = 0; i < lines.Length - 1; i++)
            {
                string current = lines[i];
                if (!current.Contains(DatabaseConstants.SectionExePath))
                {
                    continue;
                }
                string next = lines[i + 1];
                Match match = Regex.Match(next, DatabaseConstants.LocalPath1Like);
                if (!match.Success)
                {
                    continue;
                }
                Group group = match.Groups["path"];
                if (!group.Success)
                {
                    continue;
                }
                string value = group.Value;
                // A recorded path to a file that no longer exists is skipped, so the search
                // continues with later markers.
                if (!File.Exists(value))
                {
                    continue;
                }
                return value;
            }
            return string.Empty;
        }

        private string GetDatabasePath()
        {
            string path;
            switch (databaseCode)
            {
                case DatabaseCode.Calendar:
                    path = DatabasePaths.GetCalendarDatabasePath();
                    break;
                case DatabaseCode.Reminder1:
                    path = DatabasePaths.GetReminderDatabasePath();
                    break;
                default:
                    path = string.Empty;
                    break;
            }
            // For an unknown code the path is empty, and File.Exists returns false for it, so the
            // result is empty as well.
            if (File.Exists(path))
            {
                return path;
            }
            return string.Empty;
        }
    }
}
