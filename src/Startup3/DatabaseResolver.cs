/*
 * Maps the database open status in a DatabaseContext to a backup action, asking the user in a
 * message box when the file is missing or invalid. Resolve looks up backups for the current path
 * first. An invalid file is offered a restore only when at least one backup exists. Otherwise, as
 * with a missing file, the user is offered the default database. Each prompt maps Yes, No and any
 * other answer to three different actions.
 */
using System.Text;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Design.Backup;
using Polenter.DesktopReminder.Properties;
using Resources = Polenter.DesktopReminder.Properties.Resources;

namespace Startup3 {
    internal class DatabaseResolver {
        /// <summary>
        /// The DatabaseContext must be filled in before Resolve runs, because its status and both
        /// paths feed the decision and the message text.
        /// </summary>
        readonly Database.DatabaseContext context;

        public DatabaseResolver(Database.DatabaseContext context) {
            this.context = context;
        }

        public bg.BackupAction Resolve() {
            var finder = new BackupFiles.BackupFinder();
            // Backups are searched on every call, but only the FileInvalid branch reads the
            // result.
            BackupFileInfo[] backups = finder.FindBackups(context.DatabasePath);
            switch (context.Status) {
                case dm.DatabaseOpenResult.Opened:
                    return bg.BackupAction.OpenDatabase;
                case dm.DatabaseOpenResult.FileNotFound:
                    return AskForMissingDatabase();
                case dm.DatabaseOpenResult.FileInvalid:
                    // With one or more backups found, a restore is offered instead of the default
                    // database.
                    if (backups.Length > 0) {
                        return AskForRestoreFromBackup();
                    }
                    return AskForInvalidDatabase();
                // Any other status returns Cancel without showing a prompt.
                default:
                    return bg.BackupAction.Cancel;
            }
        }
        /// <summary>
        /// The message shows the error, the failing path, a blank line and the restore question.
        /// The same question is also used as the box caption.
        /// </summary>
        private bg.BackupAction AskForRestoreFromBackup() {
            var errorText = new StringBuilder();
            errorText.AppendLine(Resources.Errors_DatabaseFileIsInvalid);
            errorText.AppendLine(string.Format("{0}: {1}", Resources.Captions_Filename, context.DatabasePath));
            errorText.AppendLine();
            errorText.AppendLine(Resources.Question_RestoreDatabaseFromBackup);
            // The YesNoCancel box returns Cancel when the user closes it, so closing it counts as
            // Cancel.
            var result = XtraMessageBox.Show(errorText.ToString(), Resources.Question_RestoreDatabaseFromBackup, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
            if (result == System.Windows.Forms.DialogResult.Yes) {
                return bg.BackupAction.RestoreFromBackup;
            }
            // No means keep going without restoring or switching databases.
            if (result == System.Windows.Forms.DialogResult.No) {
                return bg.BackupAction.Ignore;
            }
            return bg.BackupAction.Cancel;
        }
        /// <summary>
        /// Same layout as the missing-file prompt except for the error line. It shows the default
        /// path that a Yes answer switches to.
        /// </summary>
        private bg.BackupAction AskForInvalidDatabase() {
            var errorText = new StringBuilder();
            errorText.AppendLine(Resources.Errors_DatabaseFileIsInvalid);
            errorText.AppendLine(string.Format("{0}: {1}", Resources.Captions_Filename, context.DatabasePath));
            errorText.AppendLine();
            errorText.AppendLine(Resources.Question_UseDefaultDatabase);
            errorText.AppendLine(string.Format("{0}: {1}", Resources.Captions_Filename, context.DefaultDatabasePath));
            var result = XtraMessageBox.Show(errorText.ToString(), Resources.Question_UseDefaultDatabase, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
            if (result == System.Windows.Forms.DialogResult.Yes) {
                return bg.BackupAction.UseDefaultDatabase;
            }
            if (result == System.Windows.Forms.DialogResult.No) {
                return bg.BackupAction.Ignore;
            }
            return bg.BackupAction.Cancel;
        }
        /// <summary>
        /// Yes switches to the default database, No ignores the problem, and Cancel or closing the
        /// box cancels.
        /// </summary>
        private bg.BackupAction AskForMissingDatabase() {
            var errorText = new StringBuilder();
            errorText.AppendLine(Resources.Errors_DatabaseFileDoesNotExist);
            errorText.AppendLine(string.Format("{0}: {1}", Resources.Captions_Filename, context.DatabasePath));
            errorText.AppendLine();
            errorText.AppendLine(Resources.Question_UseDefaultDatabase);
            errorText.AppendLine(string.Format("{0}: {1}", Resources.Captions_Filename, context.DefaultDatabasePath));
            var result = XtraMessageBox.Show(errorText.ToString(), Resources.Question_UseDefaultDatabase, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
            if (result == System.Windows.Forms.DialogResult.Yes) {
                return bg.BackupAction.UseDefaultDatabase;
            }
            if (result == System.Windows.Forms.DialogResult.No) {
                return bg.BackupAction.Ignore;
            }
            return bg.BackupAction.Cancel;
        }
    }
}
