/*
 * Drives the import and export paths end to end through the real dialogs. Helpers seed tasks into
 * the current database, and two timer-based answerers fill in the next file dialog and read the
 * next message box while the code under test waits modally. Each test arranges the data, arms the
 * answerers in using blocks so they stop afterwards, and runs a TaskImporter or CalendarExporter
 * with a chosen task source. It then checks what reached the task list of the store. The answerers
 * must exist before the call that opens the dialog, because the dialog blocks that call until it
 * closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ae;
using App.Calendar;
using App.Import;
using App.Scheduling2;
using CalendarSync;
using DevExpress.Xpo;
using Import;
using Polenter.DesktopReminder.Design.Importing;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using TaskConversion;
using TaskStorage;
using Xunit;
using Data = Polenter.DesktopReminder.Data;

namespace Reminder.Tests
{
    /// <summary>
    /// Types a path into the next open or save file dialog and confirms it, as a user would.
    /// </summary>
    internal sealed class FileDialogAnswer : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal loop
        /// of the dialog that blocks the test; every 50 ms it checks whether the dialog has
        /// appeared.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };

        public FileDialogAnswer(string path)
        {
            timer.Tick += (s, e) =>
            {
                // The dialog is matched by type name only, so the first visible one is answered,
                // whether it opens or saves.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (form == null) return;
                // Stopped before acting so the path is never typed twice, even if the dialog is
                // still showing on the next tick.
                timer.Stop();
                // The form's private owner field leads back to the FileDialog object that holds
                // the filename box and the button.
                var dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // The fields are looked up on FileDialog itself because reflection on a derived
                // dialog type does not return private fields declared in a base class.
                var fields = typeof(FileDialog);
                ((ComboBox) fields.GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
                ((Button) fields.GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Disposing stops the polling, so an answerer whose dialog never showed cannot act
            // during a later test.
            timer.Dispose();
        }
    }

    /// <summary>
    /// Reads the caption and text of the next message box and answers it with the given button.
    /// </summary>
    internal sealed class MessageAnswer : IDisposable
    {
        /// <summary>
        /// Polls every 50 ms on the UI thread, like FileDialogAnswer, so it runs while the message
        /// box blocks the caller.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        public string Caption { get; private set; }
        public string Text { get; private set; }

        public MessageAnswer(DialogResult answer = DialogResult.OK)
        {
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (form == null) return;
                timer.Stop();
                // Caption and text are copied before the answer closes the box; they stay readable
                // after Dispose, which only releases the timer.
                Caption = form.Text;
                Text = (string) form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Setting DialogResult on the modal form ends its loop and hands this value to the
                // code that showed it; the default OK suits a box with one button.
                form.DialogResult = answer;
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public class ImportExportTests
    {
        /// <summary>
        /// Creates one task per setup delegate inside a single unit of work and saves them
        /// together. Refresh then reloads the manager so that its Tasks list, which the tests read,
        /// includes the new rows.
        /// </summary>
        private static void AddTasks(SyncManager syncManager, params Action<Task>[] setups)
        {
            using (var unitOfWork = new UnitOfWork(syncManager.GetDataLayer()))
            {
                foreach (var setup in setups) setup(new Task(unitOfWork));
                syncManager.SaveUnitOfWork(unitOfWork);
            }
            syncManager.Refresh();
        }

        /// <summary>
        /// Places the named file in the directory of a new database path from TestApp.
        /// </summary>
        private static string NewFile(string name)
        {
            return Path.Combine(Path.GetDirectoryName(TestApp.NewDatabasePath()), name);
        }

        /// <summary>Confirms the task picker with the tasks whose text is not in <paramref name="skip"/>.</summary>
        private static DialogAnswer<TaskSelectionForm> PickTasks(params string[] skip)
        {
            // The picker's check list is the first child of the control named TasksControl. With
            // no items, the picker is closed without OK. Otherwise every task is checked unless
            // its text is in skip, then OK is clicked. Example: with items keep, leave and also
            // keep, and skip set to leave, only keep and also keep are checked.
            return new DialogAnswer<TaskSelectionForm>(form =>
            {
                var list = (CheckedListBox) form.Controls.Find("TasksControl", true)[0].Controls[0];
                if (list.Items.Count == 0) { form.Close(); return; }
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, !skip.Contains(((Task) list.Items[i]).Text));
                ((Button) form.Controls.Find("okButton", true)[0]).PerformClick();
            });
        }

        private static string[] TaskTexts(SyncManager syncManager)
        {
            // Sorted so that tests can compare against a fixed array whatever order the store
            // returns.
            return syncManager.Tasks.Select(t => t.Text).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void WeeklyAndMonthlyTasksExportedToICalendarAndImportedBackKeepTextTimeAndRepeatRule()
        {
            // The main form must be up because export and import go through its shared scheduler
            // view and data provider.
            var form = DatabaseFileTests.ShowMainForm();
            var syncManager = SharedState.GetPrimaryStore();
            // The first task repeats every 2 weeks on Wednesday and Friday at a set time of day.
            // The second repeats monthly on the same date with no time of day. Together they send
            // both a weekly and a monthly rule through the file.
            AddTasks(syncManager, t =>
            {
                t.Text = "Team meeting";
                t.StartTime = new DateTime(2037, 3, 4, 9, 30, 0);
                t.IsTimeOfDayDefined = true;
                t.IsRepeated = true;
                t.RepeatInterval = TimeUnit.Week;
                t.RepeatFrequency = 2;
                t.RepeatDaysOfWeek = DaysOfWeek.Wednesday | DaysOfWeek.Friday;
            }, t =>
            {
                t.Text = "Pay rent";
                t.StartTime = new DateTime(2037, 3, 15);
                t.IsRepeated = true;
                t.RepeatInterval = TimeUnit.Month;
                t.RepeatMode = RepeatMode.Absolute;
            });
            // Opening the file gives its tasks their calendar appointments.
            syncManager.Initialize(syncManager.GetConnectionName());
            // The exporter works on the selected tasks, so every task is selected first.
            SharedState.GetDataProvider().TaskSelection.SetSelectedTasks(syncManager.Tasks.ToArray());
            // As OnExportTasksClicked joins them.
            var host = new SchedulerHost
            {
                SchedulerControl = SharedState.GetSchedulerView(),
                Document = SharedState.GetPrimaryStore(),
                Storage = SharedState.GetDataProvider(),
            };
            var file = NewFile("meeting.ics");

            // The file manager that shows the written file is named by a hidden string, so it does
            // not start here; the file is written before.
            using (new FileDialogAnswer(file))
                Assert.IsType<Win32Exception>(Record.Exception(() => new CalendarExporter(host) { ExportFilter = "iCalendar|*.ics", DefaultExtension = "ics" }.Export2()));
            // With the export done, a new empty database is opened. The same syncManager is
            // expected to hold it, which is why the counts below see only imported tasks.
            TestApp.OpenNewDatabase();
            // Both answerers are armed before Import: the file dialog receives the exported path
            // and the picker confirms every task.
            using (new FileDialogAnswer(file))
            using (PickTasks())
                new TaskImporter { TaskSelector = new CalendarImporter(AppServices.Instance.GetService<CalendarSyncController>().Storage()) }.Import();

            // The importer ends the subject with a line break.
            var imported = syncManager.Tasks.Single(t => t.Text.TrimEnd() == "Team meeting");
            // The weekly rule must come back whole: the 9:30 start, interval week, frequency 2 and
            // both weekdays.
            Assert.Equal(new DateTime(2037, 3, 4, 9, 30, 0), imported.StartTime);
            Assert.True(imported.IsRepeated);
            Assert.Equal(TimeUnit.Week, imported.RepeatInterval);
            Assert.Equal(2, imported.RepeatFrequency);
            Assert.Equal(DaysOfWeek.Wednesday | DaysOfWeek.Friday, imported.RepeatDaysOfWeek);
            var monthly = syncManager.Tasks.Single(t => t.Text.TrimEnd() == "Pay rent");
            Assert.Equal(new DateTime(2037, 3, 15), monthly.StartTime);
            Assert.False(monthly.IsTimeOfDayDefined);
            Assert.Equal(TimeUnit.Month, monthly.RepeatInterval);
            Assert.Equal(RepeatMode.Absolute, monthly.RepeatMode);
            // Two tasks in total means nothing was imported besides the two exported ones.
            Assert.Equal(2, syncManager.Tasks.Count);
            TestApp.CloseMainForm(form);
        }

        [Fact]
        public void ImportingFromASecondDatabaseCopiesOnlyTheChosenTasks()
        {
            // source keeps the first database's connection name so that the file dialog can point
            // back at it after the switch.
            var syncManager = TestApp.OpenNewDatabase();
            var source = syncManager.GetConnectionName();
            AddTasks(syncManager, t => t.Text = "keep", t => t.Text = "leave", t => t.Text = "also keep");
            // The second database becomes current in the same manager. It then gets a task of its
            // own, which shows that the import adds to it rather than replacing it.
            TestApp.OpenNewDatabase();
            AddTasks(syncManager, t => t.Text = "own");

            // The picker leaves the task named leave unchecked, so only keep and also keep are
            // copied next to own.
            using (new FileDialogAnswer(source))
            using (PickTasks("leave"))
                new TaskImporter { TaskSelector = new TaskLoader(syncManager) }.Import();

            Assert.Equal(new[] { "also keep", "keep", "own" }, TaskTexts(syncManager));
        }

        [Fact]
        public void ThePickListNamesEachTaskByDateAndText()
        {
            var syncManager = TestApp.OpenNewDatabase();
            var source = syncManager.GetConnectionName();
            AddTasks(syncManager, t => { t.Text = "Dentist"; t.StartTime = new DateTime(2030, 1, 7); });
            TestApp.OpenNewDatabase();

            string shown = null;
            using (new FileDialogAnswer(source))
            using (new DialogAnswer<TaskSelectionForm>(form =>
            {
                var list = (CheckedListBox) form.Controls.Find("TasksControl", true)[0].Controls[0];
                shown = list.GetItemText(list.Items[0]);
                form.Close();
            }))
                new TaskImporter { TaskSelector = new TaskLoader(syncManager) }.Import();

            // Each entry reads as the short date, two spaces, then the task text.
            Assert.Equal(new DateTime(2030, 1, 7).ToShortDateString() + "  Dentist", shown);
        }

        [Fact]
        public void AnOlderVersionTaskFileIsConverted()
        {
            var syncManager = TestApp.OpenNewDatabase();
            var file = NewFile("tasks.dat");
            // Builds a task collection in the older Data model and writes it with BinaryFormatter;
            // StorageTaskImporter is expected to read and convert this form.
            var tasks = new Data.TaskCollection
            {
                new Data.Task
                {
                    Text = "Pay rent",
                    StartDate = new DateTime(2037, 3, 2),
                    IsDayTimeDefined = true,
                    DayTimeOptions = new Data.DayTimeOptions
                    {
                        Time = new TimeSpan(8, 0, 0),
                        Alarm = new Data.AlarmOptions { AlarmPreTrigger = new TimeOffset(15, TimeUnit.Minute) },
                    },
                    RemindOffset = new TimeOffset(2, TimeUnit.Day),
                    IsTaskRepeated = true,
                    RepeatOptions = new Data.RepeatOptions { Interval = TimeUnit.Month, DayCount = 1, Mode = RepeatMode.Absolute },
                },
                new Data.Task { Text = "Birthday", StartDate = new DateTime(2037, 5, 6) },
            };
            using (var stream = File.Create(file))
                new BinaryFormatter().Serialize(stream, tasks);

            using (new FileDialogAnswer(file))
            using (PickTasks())
                new TaskImporter { TaskSelector = new StorageTaskImporter(syncManager) }.Import();

            var task = syncManager.Tasks.Single(t => t.Text == "Pay rent");
            // Conversion traced: the start date plus the 8:00 time gives the start time. The
            // 15-minute pre-trigger gives an alarm at 7:45. The 2-day remind offset becomes
            // urgency count 2 in days.
            Assert.Equal(new DateTime(2037, 3, 2, 8, 0, 0), task.StartTime);
            Assert.Equal(new DateTime(2037, 3, 2, 7, 45, 0), task.AlarmTime);
            Assert.Equal(AlarmMode.Default, task.AlarmMode);
            Assert.Equal(2, task.UrgencyCount);
            Assert.Equal(TimeUnit.Day, task.UrgencyUnit);
            Assert.True(task.IsRepeated);
            Assert.Equal(TimeUnit.Month, task.RepeatInterval);
            // A monthly absolute rule with DayCount 1 is expected to come out with Monday as its
            // weekday set.
            Assert.Equal(DaysOfWeek.Monday, task.RepeatDaysOfWeek);
            // The task without options must get the plain defaults: no time of day, no repeat, and
            // alarm mode NoSound rather than Default.
            var plain = syncManager.Tasks.Single(t => t.Text == "Birthday");
            Assert.Equal(new DateTime(2037, 5, 6), plain.StartTime);
            Assert.False(plain.IsTimeOfDayDefined);
            Assert.False(plain.IsRepeated);
            Assert.Equal(AlarmMode.NoSound, plain.AlarmMode);
        }

        [Theory]
        [InlineData("ics")]
        [InlineData("db3")]
        [InlineData("dat")]
        public void ABrokenFileShowsTheImportErrorAndImportsNothing(string kind)
        {
            // The same calendar text is written whatever the extension. For db3 and dat it is
            // simply not a valid file of that kind; for ics it holds an unreadable start time.
            var syncManager = TestApp.OpenNewDatabase();
            var file = NewFile("broken." + kind);
            File.WriteAllText(file, "BEGIN:VCALENDAR\nBEGIN:VEVENT\nDTSTART:broken\nEND:VEVENT\nEND:VCALENDAR\n");
            // All three sources are built on every run; only the one for kind is used.
            var importers = new System.Collections.Generic.Dictionary<string, TaskQueries.ITaskQuery>
            {
                { "ics", new CalendarImporter(AppServices.Instance.GetService<CalendarSyncController>().Storage()) },
                { "db3", new TaskLoader(syncManager) },
                { "dat", new StorageTaskImporter(syncManager) },
            };
            // Created outside the using list so that its captured text can still be read after it
            // is disposed.
            var message = new MessageAnswer();

            using (new FileDialogAnswer(file))
            using (message)
                new TaskImporter { TaskSelector = importers[kind] }.Import();

            // Every importer must report the same invalid-file message, formatted with the full
            // path, and leave the new database empty.
            Assert.Equal(string.Format(Resources.Errors_FileXIsInvalid, file), message.Text);
            Assert.Empty(syncManager.Tasks);
        }
    }
}
