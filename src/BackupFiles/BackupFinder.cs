/*
 * Finds .db3 files in a template's directory whose full paths match a regex built from the
 * template, and returns them sorted as BackupFileInfo objects. SaveBackup clears the old file's
 * read-only flag, opens and disposes a data layer on it, disposes the sync manager's current data
 * layer, copies the file byte for byte, then initializes the manager on the copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Polenter.DesktopReminder.Design.Backup;
using Synchronization2;

namespace BackupFiles
{
    class BackupFinder
    {
        public BackupFileInfo[] FindBackups(string template)
        {
            string directory = Path.GetDirectoryName(template);


            // A null template or a bare name such as "x.db3" gives no directory, so an empty array
            // is returned instead of searching the current directory.
            if (string.IsNullOrEmpty(directory))
            {
                return new BackupFileInfo[0];
            }

            if (!Directory.Exists(directory))
            {
                return new BackupFileInfo[0];
            }


            // Only top-level files are listed, and the regex is matched against the full path.
            var fileNames = Directory.GetFiles(directory, "*.db3", SearchOption.TopDirectoryOnly);

            //find matches
            var regex = BackupFileInfo.GetRegex(template);

            var candidates =
                fileNames.Select(f => new Tuple<string, Match>(f, regex.Match(f))).
                    ToArray();

            // Paths the regex does not match are dropped; each Match stays paired with its path
            // for the constructor.
            var matchedFileNames =
                candidates.Where(m => m.Item2.Success).
                    ToArray();

            var backupFileInfos = 
                matchedFileNames.Select(m => new BackupFileInfo(m.Item1, m.Item2)).
                ToArray();

            backupFileInfos = BackupFileInfo.Sort(backupFileInfos);
            return backupFileInfos;
        }

        public void SaveBackup(string oldFileName, string newFileName, SyncManager syncManager)
        {
            if (syncManager == null)
            {
                throw new ArgumentNullException("Only connection is available");
            }

            RemoveReadOnlyAttribute(oldFileName);
            CreateBackupOpenedFile(oldFileName);

            // The current data layer is disposed before the copy and before Initialize switches
            // the manager to the new file.
            if ((object)syncManager.GetDataLayer() != null)
            {
                ((IDisposable)syncManager.GetDataLayer()).Dispose();
            }

            CreateBackupClosedFile(oldFileName, newFileName);
            syncManager.Initialize(newFileName);
        }

        private void RemoveReadOnlyAttribute(string oldFileName)
        {
            FileInfo fileInfo = new FileInfo(oldFileName);
            // Only the ReadOnly flag is cleared; other attributes are kept.
            fileInfo.Attributes = fileInfo.Attributes & ~(FileAttributes.ReadOnly);
        }

        private void CreateBackupOpenedFile(string oldFileName)
        {
           using (SyncManager.CreateDataLayer(oldFileName))
           {
            }
        }

        private void CreateBackupClosedFile(string oldFileName, string newFileName)
        {
            //just make copy
            using (FileStream reader = new FileStream(oldFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // FileMode.Create overwrites an existing target, and FileShare.None keeps other
                // opens out until the copy ends.
                using (FileStream writer = new FileStream(newFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    reader.CopyTo(writer,8192 );
                }
            }
        }
    }
}
