using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;


namespace Polenter.DesktopReminder.Design.Backup {
    /// <summary>
    /// holds backup file information
    /// </summary>
    public class BackupFileInfo {
        /// <summary>
        /// name of the backup file
        /// </summary>
        public string Filename { get; private set; }
        /// <summary>
        /// the creation date
        /// </summary>
        public DateTime CreationDate { get; private set; }

        public BackupFileInfo(string filename, Match match) {
            Filename = filename;
            CreationDate = ParseDate(match);
        }

        private DateTime ParseDate(Match match) {
            DateTime date = default(DateTime);
            
            int year = 0;
            int month = 0;
            int day = 0;
            year = int.Parse(match.Groups["year"].Value);
            month = int.Parse(match.Groups["month"].Value);
            day = int.Parse(match.Groups["day"].Value);
            // Month and day may be up to 99 here, so a name like 2012_13_40 makes this throw
            // ArgumentOutOfRangeException.
            date = new DateTime(year, month, day);
            return date;
        }
        /// <summary>
        /// pattern to parse the backup files
        /// </summary>
        /// <example>
        /// DatabaseBackup_2012_10_13.db
        /// </example>
        public static Regex GetRegex(string databaseFilename) {
            string newFilename = null;
            // 2012-10-13: unterstütze seit 2012-09-18 . als separator, aber immer noch das alte _ ("Kompatibilitaet") 
            // daher wird hier abgefangen und beide unterstuetzt
            string filenameRegx;
            // The directory is dropped so the pattern fits bare file names.
            newFilename = Path.GetFileName(databaseFilename);
            // Either _ or . may follow the name and each date part, so "Reminder.db_2012_10_13"
            // and "Reminder.db.2012.10.13" both match; the match is unanchored and ignores case.
            filenameRegx = Regex.Escape(newFilename) + @"(_|\.)(?<year>\d{4})[_\.](?<month>\d{1,2})[_\.](?<day>\d{1,2})";
            Regex regx = new Regex(filenameRegx, RegexOptions.IgnoreCase);
            return regx;
        }

        /// <summary>
        /// sorts by date
        /// </summary>
        public static BackupFileInfo[] Sort(BackupFileInfo[] items) {
            // Sorting a copy leaves the caller's array unchanged.
            var test = new List<BackupFileInfo>(items);
            test.Sort(Compare);
            return test.ToArray();
        }
        /// <summary>
        /// sort by  date descending
        /// </summary>
        public static int Compare(BackupFileInfo x, BackupFileInfo y) {
            // Negating gives newest first; equal dates give 0, and List.Sort may reorder them.
            return DateTime.Compare(x.CreationDate, y.CreationDate) * - 1;
        }
        /// <summary>
        /// string representation
        /// </summary>
        public override string ToString() {
            string result = Filename ?? string.Empty;
            return result;
        }
    }
}
