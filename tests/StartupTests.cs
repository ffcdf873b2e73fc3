/*
 * Starts the main form on a freshly created database and checks what startup wires up: the shared
 * main ribbon, the database service and its path, the selected tab, the ribbon items merged in
 * from the notepad tab, and the tray icon. StartMainForm keeps each form it starts in opened so
 * that Dispose can close it, because xUnit builds and disposes one instance per test. The last
 * test instead runs the program's executable as a second process and waits for it to meet this one
 * and quit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ae;
using LogicNP.ShellObjects;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class StartupTests : IDisposable
    {
        /// <summary>
        /// Null when a test never started the form, and then Dispose does nothing.
        /// </summary>
        private DesktopReminderMainRibbonForm opened;

        /// <summary>Starts the main form on a new database, as the program starts on the last one.</summary>
        private DesktopReminderMainRibbonForm StartMainForm(out string path)
        {
            TestApp.RegisterServices();
            path = TestApp.NewDatabasePath();
            // The SyncManager and the setting name the same new file before the form is built; the
            // first test checks that the form holds this SyncManager with this path.
            AppServices.Instance.GetService<SyncManager>().Initialize(path);
            Settings.Default.CurrentDatabaseFilename = path;
            var form = opened = new DesktopReminderMainRibbonForm();
            form.Show();
            // Lets messages queued by Show run before callers inspect the form.
            Application.DoEvents();
            return form;
        }

        public void Dispose()
        {
            if (opened != null)
                TestApp.CloseMainForm(opened);
        }

        [Fact]
        public void TheMainFormOpensTheLastDatabaseWithTheTaskListShown()
        {
            string path;
            var form = StartMainForm(out path);

            var syncManager = AppServices.Instance.GetService<SyncManager>();
            Assert.Same(form, SharedState.GetMainRibbon());
            Assert.Same(syncManager, Field<SyncManager>(form, "databaseService"));
            Assert.Equal(path, syncManager.GetConnectionName());
            var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
            Assert.Same(Field<DevExpress.XtraTab.XtraTabPage>(form, "tasksTabPage"), tabs.SelectedTabPage);
        }

        private static IEnumerable<ToolStripItem> StripItems(Control control)
        {
            // Walks all descendants depth first and yields the items of every ToolStrip found,
            // nested ones included; a control without children yields nothing.
            foreach (Control child in control.Controls)
            {
                var strip = child as ToolStrip;
                if (strip != null)
                    foreach (ToolStripItem item in strip.Items)
                        yield return item;
                foreach (var item in StripItems(child))
                    yield return item;
            }
        }

        [Fact]
        public void ATabsRibbonItemsJoinTheMainRibbonWhileItsTabIsShown()
        {
            string path;
            var form = StartMainForm(out path);
            var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
            var addNote = Field<DevExpress.XtraBars.BarButtonItem>(SharedState.NotepadXtraUserControl, "barButtonItemAdd");
            // True when some strip item under the ribbon is tagged with a link to the notepad
            // control's add button. The tasks tab is selected at start, so the button is absent
            // until the notepad tab is shown and is gone again after switching back.
            Func<bool> shown = () => System.Linq.Enumerable.Any(StripItems(form.Ribbon), i => i.Tag is DevExpress.XtraBars.BarItemLink && ((DevExpress.XtraBars.BarItemLink) i.Tag).Item == addNote);

            Assert.False(shown());
            tabs.SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "notepadTabPage");
            Application.DoEvents();
            Assert.True(shown());
            tabs.SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "tasksTabPage");
            Application.DoEvents();
            Assert.False(shown());
        }

        [Fact]
        public void TheTrayIconHasAnIconOnceTheMainFormIsUp()
        {
            string path;
            var form = StartMainForm(out path);

            Assert.NotNull(Field<NotifyIcon>(form, "trayIcon").Icon);
        }

        [Fact]
        public void ASecondStartFindsTheFirstRunningAndEnds()
        {
            var isAnotherRunning = typeof(Startup.Program).GetMethod("IsAnotherInstanceRunning", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.False((bool) isAnotherRunning.Invoke(null, null));
            var notified = false;
            SingleInstanceComponent.NewInstance += (s, e) => notified = true;

            var exe = typeof(Startup.Program).Assembly.Location;
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
            using (var second = Process.Start(start))
            {
                // Waits at most 60 seconds, pumping messages and sleeping 50 ms between checks,
                // until the second process has exited and NewInstance was raised; the asserts
                // after the loop then show whichever of the two did not happen.
                var until = DateTime.Now.AddSeconds(60);
                while (!(second.HasExited && notified) && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.True(second.HasExited);
            }

            Assert.True(notified);
        }
    }
}
