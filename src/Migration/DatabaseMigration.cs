using System;
using System.IO;

using DatabaseLocation;

using Polenter.DesktopReminder.Tools.Importing.Migration;

namespace Migration
{
    internal static class DatabaseMigration
    {
        /// <summary>
        /// Returns which database 1.x will be migrated from. If both databases are present it chooses the database
        /// with later LastWriteDateTime.
        /// </summary>
        /// <returns>Tuple with the database code and full name of database</returns>
        public static Tuple<DatabaseCode, string> GetNewestDatabase()
        {
            // Reminder1 and Calendar are checked separately; both may be present on the same
            // machine.
            DatabaseLocator reader1 = new DatabaseLocator(DatabaseCode.Reminder1);
            DatabaseLocator reader2 = new DatabaseLocator(DatabaseCode.Calendar);
            bool exists1 = reader1.Exists();
            bool exists2 = reader2.Exists();
            if (!exists1 && !exists2)
            {
                // Null, not an empty tuple, means there is nothing to migrate; callers must check
                // for it.
                return null;
            }
            if (!exists1)
            {
                // only second db exists
                return Tuple.Create(DatabaseCode.Calendar, reader2.GetFilePath());
            }
            if (!exists2)
            {
                // only first db exists
                return Tuple.Create(DatabaseCode.Reminder1, reader1.GetFilePath());
            }
            // we have both 
            FileInfo fi1 = new FileInfo(reader1.GetFilePath());
            FileInfo fi2 = new FileInfo(reader2.GetFilePath());

            // On equal write times the Calendar database wins, since the comparison is strict.
            if (fi1.LastWriteTime > fi2.LastWriteTime)
            {
                return Tuple.Create(DatabaseCode.Reminder1, fi1.FullName);
            }
            return Tuple.Create(DatabaseCode.Calendar, fi2.FullName);
        }
    }
}
