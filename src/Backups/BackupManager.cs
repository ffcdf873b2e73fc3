/*
 * Keeps dated copies of a database file in the database's own folder, at most one per day and at
 * most a set number in all. The constructor copies the database into a uniquely named file in the
 * system temp folder, and CreateBackup later copies that file, not the live database, into the
 * backup folder. CreateBackup lists the existing backups, returns early if one already dates from
 * today, deletes the oldest to make room, then writes the new copy. Dispose deletes the temp copy,
 * so it belongs after the last CreateBackup.
 */
namespace Backups {

    using System;
    using System.Collections.Generic;
    using System.IO;
    using App.Utilities;
    using DateProviders;
    using Startup;
    using Tracing;

    class BackupManager : IDisposable {

        const string BackupMarker = "backup";

        readonly IDateSource mDateSource;

        readonly string mBackupTempDir;
        readonly string mDatabaseFileName;
        readonly string mFileBaseName;
        /// <summary>
        /// Upper bound on the number of backups left after CreateBackup, the new one included.
        /// </summary>
        readonly int mNrFilesToProcess;

        /// <summary>
        /// Backups go beside the database. They are made from a copy of the database taken here,
        /// before the database is opened; Dispose deletes that copy.
        /// </summary>
        public BackupManager(string databaseFileName, IDateSource dateSource, int nrFilesToProcess) {
            mDateSource = dateSource;
            mNrFilesToProcess = nrFilesToProcess;
            mFileBaseName = Path.GetFileName(databaseFileName);
            mBackupTempDir = Path.GetDirectoryName(databaseFileName);
            // The GUID suffix in N format (32 hex digits, no dashes) keeps temp copies from
            // separate runs from colliding in the shared temp folder.
            mDatabaseFileName = Path.Combine(Path.GetTempPath(), mFileBaseName + "." + Guid.NewGuid().ToString("N"));
            // With no database file yet, no temp copy is made; any exception from copying it later
            // is caught and logged in CopyFile.
            if (File.Exists(databaseFileName))
                AppUtilities.CopyFile(databaseFileName, mDatabaseFileName);
        }

        public void CreateBackup() {
            // For a database named data.db3 the pattern is data.db3_*.db3, which matches the names
            // GenerateNewBackup builds.
            string searchPattern = mFileBaseName + "_*.db3";
            string[] files = Directory.GetFiles(mBackupTempDir, searchPattern, SearchOption.TopDirectoryOnly);
            List<FileInfo> backupFileInfos = new List<FileInfo>();
            foreach (var file in files) {
                backupFileInfos.Add(new FileInfo(file));
            }
            // The day test reads file creation times, which CopyFile sets from the date source, so
            // a backup made at 09:00 stops another at 17:00 on the same day.
            if (IsTimeExists(mDateSource.GetCurrentTime(), backupFileInfos))
                return;
            // Pruning runs before the copy, so the new file is neither counted nor deleted by it.
            RemoveMostOldFileIfNeeded(backupFileInfos);
            GenerateNewBackup();
        }

        /// <summary>
        /// The name holds only the date (yyyy_MM_dd), so the name is the same for every copy made
        /// on one day; it is the name BackupFinder looks for.
        /// </summary>
        void GenerateNewBackup() {
            DateTime currentDateTime = mDateSource.GetCurrentTime();
            string currentDateTimeString = currentDateTime.ToString("yyyy_MM_dd");
            string fileName = string.Format("{0}_{1}.db3", mFileBaseName, currentDateTimeString);
            string fullPathName = Path.Combine(mBackupTempDir, fileName);
            CopyFile(mDatabaseFileName, fullPathName);
        }

        /// <summary>
        /// Sorts oldest first and deletes from the front until one slot is free: with a limit of 3
        /// and four backups it deletes the two oldest, leaving two, and the new copy makes three.
        /// An entry whose delete fails is still dropped from the list, so a failed delete does not
        /// stall the loop.
        /// </summary>
        void RemoveMostOldFileIfNeeded(List<FileInfo> backupFileInfos) {
            backupFileInfos.Sort(CompareByTime);
            while (backupFileInfos.Count > mNrFilesToProcess - 1) {
                FileInfo fileInfo = backupFileInfos[0];
                FileDelete(fileInfo.FullName);
                backupFileInfos.RemoveAt(0);
            }
        }

        /// <summary>
        /// Orders by creation time ascending, so after sorting index 0 is the oldest backup.
        /// </summary>
        static int CompareByTime(FileInfo file1, FileInfo file2) {
            if (file1.CreationTime > file2.CreationTime)
                return 1;
            if (file1.CreationTime < file2.CreationTime)
                return -1;
            return 0;
        }

        /// <summary>
        /// Compares only the calendar date, ignoring the time of day.
        /// </summary>
        static bool IsTimeExists(DateTime currentDateTime, List<FileInfo> backupFileInfos) {
            DateTime currentDate = currentDateTime.Date;
            foreach (var fileInfo in backupFileInfos) {
                if (fileInfo.CreationTime.Date == currentDate)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stamps the copy with the date source's time rather than the file system's clock, so
        /// IsTimeExists and CompareByTime agree with that source. Any exception is logged and
        /// swallowed, so a failed copy does not reach the caller.
        /// </summary>
        void CopyFile(string sourceFileName, string destFileName) {
            try {
                DateTime currentDateTime = mDateSource.GetCurrentTime();
                AppUtilities.CopyFile(sourceFileName, destFileName);
                File.SetCreationTime(destFileName, currentDateTime);
                File.SetLastWriteTime(destFileName, currentDateTime);
            }
            catch (Exception exception) {
                TraceLogger.TraceError(Program.Log, "Creating copy of database failed. " + exception.Message);
            }
        }

        /// <summary>
        /// Returns true also when the file does not exist; it returns false only when deleting
        /// throws, after logging the name and the message.
        /// </summary>
        static bool FileDelete(string fileName) {
            try {
                if (File.Exists(fileName)) {
                    File.Delete(fileName);
                }
                return true;
            }
            catch (Exception exception) {
                TraceLogger.TraceError(Program.Log, "Deleting file " + fileName);
                TraceLogger.TraceError(Program.Log, exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes only the temp copy taken in the constructor; the backups stay.
        /// </summary>
        public void Dispose() {
            FileDelete(mDatabaseFileName);
        }

    }
}
