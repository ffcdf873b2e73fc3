/*
 * Handles the main form's ribbon clicks and its closing. Most handlers work through the database
 * service, a modal dialog or an app utility, then call ShowMainPage to switch the ribbon back to
 * the main page. Opening or creating a database file first calls ConfirmSaveNotes, which stops the
 * action if the user cancels saving open note editors. TryOpenFile then restores the file inside a
 * DisposableScope and adds it to the recent-file list stored in settings. OnFormClosing either
 * hides the window to the tray, or confirms notes and then saves layouts, window state and
 * settings before purging deleted items and disposing the database service.
 */
namespace Polenter.DesktopReminder
{
    using ae;
    using App.Utilities;
    using Counting;
    using DatabaseDialogs;
    using DesktopReminder.Properties;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using Licensing4;
    using Polenter.DesktopReminder.Design.About;
    using Polenter.DesktopReminder.Design.Categories;
    using Polenter.DesktopReminder.Design.Licensing;
    using Polenter.DesktopReminder.Design.Notepad;
    using Polenter.DesktopReminder.Design.Options;
    using Polenter.Services;
    using RecentFiles;
    using Scheduling3;
    using Startup;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Tracing;
    using Ui;

    public partial class DesktopReminderMainRibbonForm : RibbonForm
    {
        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreLayoutClick(object sender, ItemClickEventArgs e)
        {
            string message = DesktopReminder.Properties.Resources.DoYouWantToRestoreDefaultLayoutForTaskListAndCalendar;
            // Both layouts are reset only on Yes; any other answer leaves the tasks and calendar
            // controls unchanged.
            if (XtraMessageBox.Show(message, DesktopReminder.Properties.Resources.Captions_RestoreLayout, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.tasksControl.ResetLayouts();
                this.calendarControl.ResetLayout();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReminderServiceClick(object sender, ItemClickEventArgs e)
        {
            // When no file exists under the connection name, nothing is synchronized and the
            // ribbon page is not switched either.
            if (!AppUtilities.FileExistsSafe(this.databaseService.GetConnectionName()))
            {
                return;
            }
            // The scope wraps only the Synchronize call and ends when it returns or throws.
            using (new DisposableScope())
            {
                this.databaseService.Synchronize(true);
            }
            this.ShowMainPage();
            // The command items are updated after synchronizing so that they reflect the synchronized
            // data.
            SharedState.GetAppSettings().UpdateItemStates();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GoToTodayClick(object sender, ItemClickEventArgs e)
        {
            // Only the tasks and calendar tabs have a today action; on any other selected tab the
            // click does nothing.
            if (this.tabControl.SelectedTabPage == this.tasksTabPage)
            {
                this.tasksControl.GoToToday();
            }
            else if (this.tabControl.SelectedTabPage == this.calendarTabPage)
            {
                this.calendarControl.GotoToday();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowOptionsClick(object sender, ItemClickEventArgs e)
        {
            using (OptionsForm optionsForm = new OptionsForm())
            {
                optionsForm.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleSchedulerClick(object sender, ItemClickEventArgs e)
        {
            // A click while a check is already running is ignored, so CheckForUpdates is not
            // started twice.
            if (this.dataChangeNotifier.GetIsChecking())
            {
                return;
            }
            // The item is disabled before the check starts, and this handler does not enable it
            // again.
            this.checkUpdateItem.Enabled = false;
            this.isClosing = false;
            this.dataChangeNotifier.CheckForUpdates();
            this.ShowMainPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAboutClick(object sender, ItemClickEventArgs e)
        {
            using (AboutForm aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenHelpClick(object sender, ItemClickEventArgs e)
        {
            AppUtilities.SendSupportEmail();
            this.ShowMainPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenSiteClick(object sender, ItemClickEventArgs e)
        {
            AppUtilities.OpenPath("http://www.vendor.example/order.php?product_type=category&product_cat=22");
            this.ShowMainPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckUpdateClick(object sender, ItemClickEventArgs e)
        {
            string query = DesktopReminder.Properties.Settings.Default.UpdateUrl;
            // The URL is opened only when it is a web address. Otherwise the click does nothing,
            // not even switching the ribbon page.
            if (query.StartsWith("http"))
            {
                AppUtilities.OpenPath(query);
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateProClick(object sender, ItemClickEventArgs e)
        {
            using (ActivateProForm activateProForm = new ActivateProForm(string.Empty, false))
            {
                activateProForm.ShowDialog();
                // The calendar's enabled state follows the license check made after the dialog
                // closes, whatever the dialog result.
                this.calendarControl.Enabled = LicenseBase.Instance().IsLicensed();
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshOnEvent(object sender, EventArgs e)
        {
            // Any event wired to this handler saves the window state.
            this.SaveWindowState();
        }

        /// <summary>
        /// Returns false only when the save dialog ends with something other than Yes or No, for
        /// example Cancel; all editors then stay open. Only the open editors that pass
        /// IsNoteEditorValid are listed in the dialog. Example: with three editors open and one
        /// passing the filter, the dialog lists that one, and on No all three are closed and true
        /// is returned. With no editor passing the filter, no dialog is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ConfirmSaveNotes()
        {
            EditNoteXtraForm[] activeEditNoteForms = SharedState.NotepadXtraUserControl.GetOpenForms();
            EditNoteXtraForm[] formArray2 = activeEditNoteForms.Where<EditNoteXtraForm>(IsNoteEditorValid).ToArray<EditNoteXtraForm>();
            if (formArray2.Length > 0)
            {
                using (SaveChangesXtraForm saveChangesXtraForm = new SaveChangesXtraForm(formArray2))
                {
                    DialogResult result = saveChangesXtraForm.ShowDialog();
                    bool result2 = false;
                    if ((result != DialogResult.Yes) && (result != DialogResult.No))
                    {
                        return result2;
                    }
                }
            }
            // Every open editor is closed, including those filtered out of the dialog.
            foreach (EditNoteXtraForm form2 in activeEditNoteForms)
            {
                form2.Close();
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            TraceLogger.TraceInformation(Program.Log, string.Format("Reason:{0}", Enum.GetName(typeof(CloseReason), e.CloseReason)));
            // With minimize-to-tray and a user close, the window is hidden and the close is
            // cancelled. The balloon with task counts is shown only on the first such close,
            // because exitRequested stays true afterwards. Any other close reason falls through to
            // the full save path.
            if ((this.exitMode == ExitMode.MinimizeToTray) && (e.CloseReason == CloseReason.UserClosing))
            {
                this.mainWindow.HideWindow();
                if (!this.exitRequested)
                {
                    this.exitRequested = true;
                    ReminderScheduler scheduler = AppServices.Instance.GetService<ReminderScheduler>();
                    TaskCounts counts = scheduler.GetCounts();
                    this.mainWindow.ShowTasksBalloon(counts, 2000);
                }
                e.Cancel = true;
                return;
            }
            // If the user cancels the save-notes dialog, the close is cancelled before anything is
            // saved.
            if (!this.ConfirmSaveNotes())
            {
                e.Cancel = true;
                return;
            }
            // All steps share one try, so an exception stops the remaining steps. For example, if
            // the tasks layout save throws, the database is neither purged nor disposed. The error
            // is only logged, and base.OnFormClosing still runs.
            try
            {
                this.tasksControl.SaveLayout();
                this.calendarControl.SaveLayout();
                this.SaveWindowState();
                this.tasksControl.SaveSettings();
                this.calendarControl.SaveSettings();
                // PurgeDeleted runs before Dispose, which is the last use of the service here.
                this.databaseService.PurgeDeleted();
                this.databaseService.Dispose();
                TraceLogger.TraceInformation(Program.Log, "Settings saved and database closed.");
            }
            catch (Exception exception)
            {
                TraceLogger.TraceError(Program.Log, string.Format("Saving user settings has failed: {0}", exception));
            }
            base.OnFormClosing(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportTasksClick(object sender, ItemClickEventArgs e)
        {
            // Opens the location of the current database file.
            AppUtilities.OpenFileLocation(this.databaseService.GetConnectionName());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BrowseFileClick(object sender, ItemClickEventArgs e)
        {
            if (!this.ConfirmSaveNotes())
            {
                return;
            }
            string openDirecotry = this.databaseService.GetConnectionName();
            // Falls back to the user's Personal folder when no connection name is set.
            if (string.IsNullOrEmpty(openDirecotry))
            {
                openDirecotry = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            string file = FileDialogs.PickDatabaseToOpen(openDirecotry);
            // Null means the user left the picker without choosing a file.
            if (file == null)
            {
                return;
            }
            // The main page is shown only when the file was opened successfully.
            if (this.TryOpenFile(file, true))
            {
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryOpenFile(string file, bool openExisting)
        {
            using (new DisposableScope())
            {
                if (!this.RestoreBackup(file, openExisting))
                {
                    return false;
                }
                this.SaveLastUsedFiles(file);
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveLastUsedFiles(string fileName)
        {
            // The list is written to the LastUsedFiles setting through its ToString form and saved
            // right away, not at close.
            RecentFileList lastUsedFiles = AppServices.Instance.GetService<RecentFileList>();
            lastUsedFiles.AddRecentFile(fileName);
            Settings.Default.LastUsedFiles = lastUsedFiles.ToString();
            Settings.Default.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportFileClick(object sender, ItemClickEventArgs e)
        {
            if (!this.ConfirmSaveNotes())
            {
                return;
            }
            string newFile = FileDialogs.PickNewDatabasePath();
            if (newFile == null)
            {
                return;
            }
            // Any file already at the chosen path is deleted first, so the new database is created
            // from no file.
            AppUtilities.DeleteFileIfExists(newFile);
            if (this.TryOpenFile(newFile, false))
            {
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMainPage()
        {
            this.ribbonControl.SelectedPage = this.ribbonPage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCategoriesClick(object sender, ItemClickEventArgs e)
        {
            // The browser is not shown when the service returns no category collection.
            if (this.databaseService.GetCategories() == null)
            {
                return;
            }
            using (CategoryBrowserXtraForm categoryBrowserXtraForm = new CategoryBrowserXtraForm())
            {
                categoryBrowserXtraForm.ShowDialog();
                this.ShowMainPage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResumeReminderClick(object sender, ItemClickEventArgs e)
        {
            // The primary store is synchronized only when browsing for a key file returns true.
            if (!LicenseBase.Instance().BrowseForKeyFile())
            {
                return;
            }
            SharedState.GetPrimaryStore().Synchronize(true);
            this.ShowMainPage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose, not when disposing is
            // false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Private Methods
    }
}
