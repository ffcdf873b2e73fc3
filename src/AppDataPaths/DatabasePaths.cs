/*
 * Builds the full paths of the calendar and reminder database files, which both sit directly in
 * the current user's roaming application data folder under fixed file names.
 */
using System;
using System.IO;

namespace AppDataPaths
{
    internal static class DatabasePaths
    {
        public static string GetCalendarDatabasePath()
        {
            string databaseName = "Calendar.db";
            return GetFolderPath(databaseName);
        }

        public static string GetReminderDatabasePath()
        {
            string databaseName = "Reminder.db";
            return GetFolderPath(databaseName);
        }

        /// <summary>
        /// Joins the roaming application data folder with the given file name. It only builds the
        /// path and does not check whether the file exists.
        /// </summary>
        private static string GetFolderPath(string databaseName)
        {
            string roamingApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string result = Path.Combine(roamingApplicationDataFolder, databaseName);
            return result;
        }
    }
}
