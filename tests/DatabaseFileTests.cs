/*
 * Exercises the main form's file handling: switching databases through the recent list and file
 * dialogs, the refresh item, daily backups and restore, recovery from damaged files, and the timed
 * change watcher. One main form is kept in a static field. ShowMainForm starts it on a new
 * database and Dispose closes it after each test, since xUnit creates a class instance per test. A
 * second SyncManager on the same file acts as another process writing to it. Non-public events of
 * the ribbon controls are raised by reflection, and the clock and tick sources are swapped for
 * fixed ones, with each swap undone in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Events;
using BackupFiles;
using ChangeMonitoring;
using DateProviders;
using DevExpress.XtraBars;
using DevExpress.Xpo;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Design.Backup;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using RecentFiles;
using Reminders2;
using Synchronization2;
using TimeEvents;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class DatabaseFileTests : IDisposable
    {
        private class FixedClock : IDateSource
        {
            public DateTime Now;
            /// <summary>
            /// Always returns the time the test set, whether or not rounding is asked for. The last
            /// check is the same instant in UTC.
            /// </summary>
            public DateTime GetCurrentTime() { return Now; }
            public DateTime GetCurrentTime(bool rounded) { return Now; }
            public DateTime GetLastCheck() { return Now.ToUniversalTime(); }
        }

        private class MinuteTicks : ITimeNotifier
        {
            /// <summary>
            /// Only the minute event keeps subscribers; the second and day events ignore adding and
            /// removing.
            /// </summary>
            public event EventHandler<TimeTickEventArgs> NewSecondHasCome { add { } remove { } }
            public event EventHandler<TimeTickEventArgs> NewMinuteHasCome;
            public event EventHandler<TimeTickEventArgs> NewDayHasCome { add { } remove { } }
            public bool Enabled { get; set; }
            /// <summary>
            /// Raises the minute event on demand, so a test can advance whole minutes without
            /// waiting.
            /// </summary>
            public void Tick() { NewMinuteHasCome(this, new TimeTickEventArgs(DateTime.Now)); }
        }


        /// <summary>
        /// Static so that repeated ShowMainForm calls within a test reuse the live form. A new form
        /// is made only after the old one has been disposed.
        /// </summary>
        private static DesktopReminderMainRibbonForm mainForm;

        /// <summary>
        /// Opens a new database under the main form: the first call in a test starts the form on it
        /// as the program starts on the last database, and the test tears it down at its end. The
        /// form is hidden after its start; a test that needs it on the screen shows it.
        /// </summary>
        internal static DesktopReminderMainRibbonForm ShowMainForm()
        {
            // A new database is opened on every call, even when the form already exists.
            TestApp.OpenNewDatabase();
            if (mainForm == null || mainForm.IsDisposed)
            {
                // The form starts on the file named in this setting, so the setting must point at
                // the new file before the form is constructed.
                Settings.Default.CurrentDatabaseFilename = AppServices.Instance.GetService<SyncManager>().GetConnectionName();
                mainForm = new DesktopReminderMainRibbonForm();
                mainForm.Show();
                // The form's load and start handling run here, before it is hidden again.
                Application.DoEvents();
                mainForm.Hide();
            }
            return mainForm;
        }

        public void Dispose()
        {
            if (mainForm != null)
                TestApp.CloseMainForm(mainForm);
        }

        /// <summary>A second copy of the program's data on a file, as another process holds it.</summary>
        private static SyncManager OpenSecondCopy(string path)
        {
            var syncManager = new SyncManager();
            // Services are injected before Initialize, so the second copy works with the same
            // registered services as the program's own manager.
            AppServices.Instance.InjectServices(syncManager);
            syncManager.Initialize(path);
            return syncManager;
        }

        /// <summary>Saves a task that is not due for years, so no reminder opens.</summary>
        private static void AddTask(SyncManager syncManager, string text)
        {
            using (var unitOfWork = new UnitOfWork(syncManager.GetDataLayer()))
            {
                // The Task constructor attaches the task to the unit of work, so no variable is
                // needed; SaveUnitOfWork writes it.
                new Task(unitOfWork) { Text = text, StartTime = new DateTime(2037, 3, 4, 9, 0, 0), IsTimeOfDayDefined = true };
                syncManager.SaveUnitOfWork(unitOfWork);
            }
            syncManager.Refresh();
        }

        private static string[] TasksShown(DesktopReminderMainRibbonForm form)
        {
            return Field<TasksXtraUserControl>(form, "tasksControl").GetAllTasks().Select(t => t.Text).ToArray();
        }

        /// <summary>Opens the recent files drop-down and clicks the entry for the file; returns the entries listed.</summary>
        private static string[] OpenFromRecentList(DesktopReminderMainRibbonForm form, string path)
        {
            var popup = Field<PopupMenu>(form, "listPopup");
            // RaiseBeforePopup is non-public. Invoking it runs the form's handler that fills the
            // recent-file list, just as opening the drop-down would.
            typeof(PopupMenuBase).GetMethod("RaiseBeforePopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, null);
            var list = Field<BarListItem>(form, "profileList");
            var entries = list.Strings.Cast<string>().ToArray();
            // Clicks the entry by its index in the list that was just filled.
            typeof(BarListItem).GetMethod("RaiseListItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { Array.IndexOf(entries, path) });
            // As when a dialog over the form closes: the form is enabled again and its grid repaints at once.
            form.Enabled = false;
            form.Enabled = true;
            Application.DoEvents();
            return entries;
        }

        /// <summary>Picks the newest backup in the restore dialog and restores it.</summary>
        private static DialogAnswer<RestoreBackupForm> RestoreNewestBackup()
        {
            return new DialogAnswer<RestoreBackupForm>(form =>
            {
                // Controls.Find searches all child controls, and the names are used as they stand.
                var list = (ListBox) form.Controls.Find("myChooseBackupLixtbox", true)[0];
                // When no backups are listed, the dialog is closed so the modal form never blocks
                // the test.
                if (list.Items.Count == 0) { form.Close(); return; }
                list.SelectedIndex = 0;
                ((Button) form.Controls.Find("myRestoreButton", true)[0]).PerformClick();
            });
        }

        [Fact]
        public void OpeningAFileFromTheRecentListSwitchesTheTasksShownAndIsRemembered()
        {
            var form = ShowMainForm();
            var first = Settings.Default.CurrentDatabaseFilename;
            var second = TestApp.NewDatabasePath();
            AddTask(OpenSecondCopy(second), "in the second file");
            var recentFiles = AppServices.Instance.GetService<RecentFileList>();
            // Adding second and then first leaves first at the head of the list. Opening second
            // from the list must then move it to the front.
            recentFiles.AddRecentFile(second);
            recentFiles.AddRecentFile(first);

            var entries = OpenFromRecentList(form, second);

            // The file that is currently open is not offered in the drop-down.
            Assert.DoesNotContain(first, entries);
            Assert.Equal(new[] { "in the second file" }, TasksShown(form));
            Assert.Equal(second, Settings.Default.CurrentDatabaseFilename);
            // The next start reads the list back from the settings.
            var saved = new RecentFileList().GetRecentFiles().Cast<string>().ToArray();
            Assert.Equal(new[] { second, first }, saved.Take(2));
            Assert.Equal(recentFiles.GetRecentFiles().Cast<string>(), saved);
        }

        [Fact]
        public void NewDatabaseMakesASecondFileAndOpenDatabaseSwitchesBetweenTheTwo()
        {
            var form = ShowMainForm();
            var first = Settings.Default.CurrentDatabaseFilename;
            AddTask(AppServices.Instance.GetService<SyncManager>(), "in the first file");
            // The typed name has no extension, so the file dialog's default extension is added to
            // it.
            var typed = Path.Combine(Path.GetDirectoryName(first), "second");

            using (new FileDialogAnswer(typed))
                Field<BarItem>(form, "newDatabaseBarItem").PerformClick();
            var second = Settings.Default.CurrentDatabaseFilename;
            AddTask(AppServices.Instance.GetService<SyncManager>(), "in the second file");
            using (new FileDialogAnswer(first))
                Field<BarItem>(form, "openDatabaseBarItem").PerformClick();
            // Captured before the next switch, because TasksShown reads whatever the grid holds at
            // that moment.
            var shownFromFirst = TasksShown(form);
            using (new FileDialogAnswer(second))
                Field<BarItem>(form, "openDatabaseBarItem").PerformClick();

            // The new file takes the dialog's default extension, a hidden string's placeholder.
            Assert.Equal(typed + "." + Resources3.StringTable.MdSjGGxXpi(320), second);
            Assert.Equal(new[] { "in the first file" }, shownFromFirst);
            Assert.Equal(new[] { "in the second file" }, TasksShown(form));
        }

        [Fact]
        public void OpeningAFileWhileTheTaskListIsShownPaintsItWithoutError()
        {
            var form = ShowMainForm();
            var second = TestApp.NewDatabasePath();
            AddTask(OpenSecondCopy(second), "in the second file");
            AppServices.Instance.GetService<RecentFileList>().AddRecentFile(second);
            Exception painting = null;
            // Exceptions thrown on the UI thread while painting go to Application.ThreadException
            // instead of the test, so they are recorded here and checked for null.
            System.Threading.ThreadExceptionEventHandler record = (s, e) => painting = e.Exception;
            Application.ThreadException += record;
            // The form is shown so its grid actually paints during the switch. The finally block
            // hides it again, back to the state ShowMainForm leaves.
            form.Show();
            try
            {
                OpenFromRecentList(form, second);
            }
            finally
            {
                Application.ThreadException -= record;
                form.Hide();
            }

            Assert.Null(painting);
            Assert.Equal(new[] { "in the second file" }, TasksShown(form));
        }

        [Fact]
        public void TheRefreshItemShowsTasksSavedByAnotherCopyOfTheFile()
        {
            var form = ShowMainForm();
            // The second copy writes to the file the form has open. The form shows the new task
            // only after the refresh item is clicked.
            AddTask(OpenSecondCopy(Settings.Default.CurrentDatabaseFilename), "saved elsewhere");

            Field<BarItem>(form, "refreshViewItem").PerformClick();

            Assert.Equal(new[] { "saved elsewhere" }, TasksShown(form));
        }

        [Fact]
        public void ABackupIsMadeOnceADayTrimmedToTheMaximumFoundAndRestored()
        {
            var form = ShowMainForm();
            var syncManager = AppServices.Instance.GetService<SyncManager>();
            var path = Path.Combine(Path.GetDirectoryName(syncManager.GetConnectionName()), "Home (2).db3");
            syncManager.Initialize(path);
            AddTask(syncManager, "backed up");
            // The manager's clock is swapped for FixedClock so that Initialize takes the day from
            // clock.Now. The original is restored in the finally block.
            var systemClock = syncManager.Service;
            var clock = new FixedClock();
            syncManager.Service = clock;
            try
            {
                // Each day the file is opened twice, the second time five hours later, yet only
                // one backup per day is expected. With a maximum of M, days 1 to M+2 make M+2
                // backups, and trimming the two oldest leaves days 3 to M+2.
                for (int day = 1; day <= Settings.Default.MaxBackupFileCount + 2; day++)
                {
                    clock.Now = new DateTime(2026, 3, day, 10, 0, 0);
                    syncManager.Initialize(path);
                    clock.Now = clock.Now.AddHours(5);
                    syncManager.Initialize(path);
                }
            }
            finally
            {
                syncManager.Service = systemClock;
            }
            // Saved after the last backup, so restoring the newest backup must drop this task
            // again.
            AddTask(syncManager, "added later");

            var backups = new BackupFinder().FindBackups(path);
            using (RestoreNewestBackup())
                Field<BarItem>(form, "restoreBackupButton").PerformClick();

            // Range(3, M) yields days 3 to M+2, reversed because the backups are expected newest
            // first. For M = 5 the expected days are 7, 6, 5, 4, 3.
            var days = Enumerable.Range(3, Settings.Default.MaxBackupFileCount).Reverse();
            Assert.Equal(days.Select(d => new DateTime(2026, 3, d)), backups.Select(b => b.CreationDate));
            Assert.Equal(new[] { "backed up" }, TasksShown(form));
            // The restored database stays at its original path.
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void ADamagedFileWithABackupIsRestoredWhenTheUserAgrees()
        {
            var form = ShowMainForm();
            var damaged = TestApp.NewDatabasePath();
            var other = OpenSecondCopy(damaged);
            AddTask(other, "kept in the backup");
            other.Initialize(damaged);
            // Overwriting the file with plain text makes it unreadable as a database.
            File.WriteAllText(damaged, "damaged");
            AppServices.Instance.GetService<RecentFileList>().AddRecentFile(damaged);
            // Created outside the using so its Caption can still be read after it has been
            // disposed.
            var question = new MessageAnswer(DialogResult.Yes);

            using (question)
            using (RestoreNewestBackup())
                OpenFromRecentList(form, damaged);

            // The user was asked about restoring from a backup. After Yes and the restore dialog,
            // the form shows the backup's task while the setting keeps the damaged file's path.
            Assert.Equal(Resources.Question_RestoreDatabaseFromBackup, question.Caption);
            Assert.Equal(new[] { "kept in the backup" }, TasksShown(form));
            Assert.Equal(damaged, Settings.Default.CurrentDatabaseFilename);
        }

        [Fact]
        public void ADamagedFileWithoutBackupIsLeftWhenTheUserCancels()
        {
            var form = ShowMainForm();
            var current = Settings.Default.CurrentDatabaseFilename;
            AddTask(AppServices.Instance.GetService<SyncManager>(), "current");
            var damaged = TestApp.NewDatabasePath();
            File.WriteAllText(damaged, "damaged");
            AppServices.Instance.GetService<RecentFileList>().AddRecentFile(damaged);
            var question = new MessageAnswer(DialogResult.Cancel);

            using (question)
                OpenFromRecentList(form, damaged);

            // With no backup, the question offers the default database instead. Cancel leaves the
            // form and the manager on the file that was open before.
            Assert.Equal(Resources.Question_UseDefaultDatabase, question.Caption);
            Assert.Equal(new[] { "current" }, TasksShown(form));
            Assert.Equal(current, AppServices.Instance.GetService<SyncManager>().GetConnectionName());
        }

        [Fact]
        public void TheWatcherNoticesASaveByASecondCopyOnceAtItsIntervalAndTheListReloads()
        {
            var form = ShowMainForm();
            var syncManager = AppServices.Instance.GetService<SyncManager>();
            // The cast relies on the registered change monitor being a MinuteChangeWatcher.
            var watcher = (MinuteChangeWatcher) AppServices.Instance.GetService<IChangeMonitor>();
            var clock = watcher.Clock;
            var ticks = new MinuteTicks();
            var noticed = 0;
            EventHandler count = (s, e) => noticed++;
            watcher.ChangeDetected += count;
            // The watcher is driven by hand-raised minute ticks. Its clock, enabled state and
            // handler are restored in the finally block.
            watcher.Clock = ticks;
            watcher.Enabled = true;
            try
            {
                var interval = Settings.Default.MinuteCountBetweenCheckingForDatabaseChange;
                AddTask(OpenSecondCopy(syncManager.GetConnectionName()), "saved elsewhere");
                // With an interval of N minutes, N-1 ticks report nothing and the Nth reports the
                // save exactly once. A further N ticks report nothing, because nothing has changed
                // since.
                for (int minute = 1; minute < interval; minute++) ticks.Tick();
                Assert.Equal(0, noticed);
                ticks.Tick();
                Assert.Equal(1, noticed);
                // Detecting the change also reloads the task list without any refresh click.
                Assert.Equal(new[] { "saved elsewhere" }, TasksShown(form));
                for (int minute = 0; minute < interval; minute++) ticks.Tick();
                Assert.Equal(1, noticed);
            }
            finally
            {
                watcher.Enabled = false;
                watcher.Clock = clock;
                watcher.ChangeDetected -= count;
            }
        }
    }
}
