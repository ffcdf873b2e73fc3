/*
 * xUnit builds a new ReminderTests for each test and disposes it afterwards, so every test starts
 * with its own database, the fixed Clock and the manual Ticker registered as services. The
 * constructor saves the services and settings it replaces and hands the new clock and ticker to
 * the reminder parts through InjectTime; Dispose closes leftover pop-ups and balloons, puts
 * everything back and injects again. Tests add tasks with AddTask, move time with clock.Now and
 * the ticker, and then find pop-ups among the open forms. They press buttons by calling the
 * pop-up's private handlers through Click, and read the database state with Stored.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ae;
using App.Events;
using DateProviders;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Design.Notepad;
using Polenter.DesktopReminder.Design.Notifications;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using TimeEvents;
using TrayMinimization;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    /// <summary>
    /// The reminder path: ticks from a test notifier reach App.Scheduling.ReminderScheduler, the
    /// NotificationCoordinator opens the pop-ups, the pop-up handlers act on the task, and
    /// Scheduling3.ReminderScheduler shows the tray summary.
    /// </summary>
    public class ReminderTests : IDisposable
    {
        /// <summary>
        /// A clock the test sets by hand through Now; GetCurrentTime(true) drops the seconds, so
        /// 9:30:45 becomes 9:30:00.
        /// </summary>
        private class Clock : IDateSource
        {
            public DateTime Now;
            public DateTime GetCurrentTime() { return Now; }
            public DateTime GetCurrentTime(bool rounded) { return rounded ? Now.AddSeconds(-Now.Second) : Now; }
            /// <summary>
            /// The last check is reported as the same moment in UTC.
            /// </summary>
            public DateTime GetLastCheck() { return Now.ToUniversalTime(); }
        }

        /// <summary>
        /// A notifier that raises its events only when a test calls Second or Minute.
        /// </summary>
        private class Ticker : ITimeNotifier
        {
            public event EventHandler<TimeTickEventArgs> NewSecondHasCome;
            public event EventHandler<TimeTickEventArgs> NewMinuteHasCome;
            public event EventHandler<TimeTickEventArgs> NewDayHasCome;
            public bool Enabled { get; set; }

            public void Raise(EventHandler<TimeTickEventArgs> handler, DateTime time)
            {
                // Pumps the message queue after the handlers run, so pop-ups and balloons they
                // open are created before the test looks for them.
                if (handler != null) handler(this, new TimeTickEventArgs(time));
                Application.DoEvents();
            }

            public void Second(DateTime time) { Raise(NewSecondHasCome, time); }
            public void Minute(DateTime time) { Raise(NewMinuteHasCome, time); }
        }

        /// <summary>
        /// The morning start of every test's timeline; task times are given as offsets from it.
        /// </summary>
        private static readonly DateTime Nine = new DateTime(2026, 5, 6, 9, 0, 0);
        private readonly Clock clock = new Clock { Now = Nine };
        private readonly Ticker ticker = new Ticker();
        private readonly IDateSource oldClock;
        private readonly ITimeNotifier oldTicker;
        private readonly ITrayHost oldTray;
        private readonly Scheduling3.ReminderScheduler oldTraySummary;
        /// <summary>
        /// Read as field initializers when the instance is created, before the constructor changes
        /// anything.
        /// </summary>
        private readonly int oldStartMode = Settings.Default.StartMode;
        private readonly int oldRemindLater = Settings.Default.RemindLaterMinuteCount;
        private readonly SyncManager sync;

        public ReminderTests()
        {
            TestApp.RegisterServices();
            oldClock = AppServices.Instance.GetService<IDateSource>();
            oldTicker = AppServices.Instance.GetService<ITimeNotifier>();
            oldTray = AppServices.Instance.GetService<ITrayHost>();
            oldTraySummary = AppServices.Instance.GetService<Scheduling3.ReminderScheduler>();
            // Registered in place of the program's own services, which Dispose adds back from the
            // old... fields.
            AppServices.Instance.AddService<IDateSource>(clock);
            AppServices.Instance.AddService<ITimeNotifier>(ticker);
            // Must follow the registration, so the reminder parts take the test clock and ticker
            // rather than the real ones.
            InjectTime();
            // The main form hands its notepad on; the pop-up and the done command use it.
            if (SharedState.NotepadXtraUserControl == null)
                SharedState.NotepadXtraUserControl = new NotepadXtraUserControl();
            sync = AppServices.Instance.GetService<SyncManager>();
            // A new database file for each test, so tasks from earlier tests cannot trigger
            // pop-ups.
            sync.Initialize(TestApp.NewDatabasePath());
        }

        public void Dispose()
        {
            // Closes pop-ups a test left open, so they do not show up in PopUps() of the next
            // test.
            foreach (var form in PopUps()) form.Close();
            // Called only to close leftover balloons; its return value is not needed here.
            BalloonLines();
            // trayHost is set only by tests that call MinimizedToTray.
            if (trayHost != null)
            {
                trayHost.GetTrayIcon().Dispose();
                trayHost.GetMainForm().Dispose();
            }
            Settings.Default.StartMode = oldStartMode;
            Settings.Default.RemindLaterMinuteCount = oldRemindLater;
            AppServices.Instance.AddService<IDateSource>(oldClock);
            AppServices.Instance.AddService<ITimeNotifier>(oldTicker);
            AppServices.Instance.AddService<ITrayHost>(oldTray);
            AppServices.Instance.AddService<Scheduling3.ReminderScheduler>(oldTraySummary);
            // Injects again after the restore, so the reminder parts drop the test clock and
            // ticker.
            InjectTime();
            // No due task is left behind for the program's own ticker.
            sync.Initialize(TestApp.NewDatabasePath());
        }

        /// <summary>Hands the registered clock and notifier on to the parts on the reminder path.</summary>
        private static void InjectTime()
        {
            AppServices.Instance.InjectServices(AppServices.Instance.GetService<App.Scheduling.ReminderScheduler>());
            AppServices.Instance.InjectServices(AppServices.Instance.GetService<TaskActions.ITaskCommands>());
            AppServices.Instance.InjectServices(AppServices.Instance.GetService<SyncManager>());
            AppServices.Instance.InjectServices(AppServices.Instance.GetService<Tasks.Commands.TaskCommandHandler>());
        }

        private Task AddTask(string text, DateTime start, bool repeated = false, int urgentDays = 0)
        {
            string id;
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                var task = new Task(unitOfWork) { Text = text, StartTime = start, IsTimeOfDayDefined = true, UrgencyCount = urgentDays };
                // A repeated task repeats daily, so Done moves it one day ahead.
                if (repeated) { task.IsRepeated = true; task.RepeatInterval = TimeUnit.Day; }
                sync.SaveUnitOfWork(unitOfWork);
                // The id is read inside the unit of work, before it is disposed.
                id = task.Id;
            }
            // A reload, as after a change from outside: the calendar storage binds the appointments.
            sync.Synchronize(true);
            // Returns the reloaded instance from sync.Tasks, which is the one the reminder path
            // works with.
            return sync.Tasks.Single(t => t.Id == id);
        }

        private Task Stored(Task task)
        {
            using (var session = new Session(sync.GetDataLayer()))
            {
                var stored = session.GetObjectByKey<Task>(task.Id);
                // A new Session reads the state as saved; a task that is missing or marked
                // IsDeleted counts as gone and yields null.
                return stored == null || stored.IsDeleted ? null : stored;
            }
        }

        private static NotificationForm[] PopUps()
        {
            return Application.OpenForms.OfType<NotificationForm>().ToArray();
        }

        private static NotificationForm PopUpOf(Task task)
        {
            // Single throws if the task has no pop-up or more than one, so each call also checks
            // that no duplicate opened.
            return PopUps().Single(f => f.GetTaskId() == task.Id);
        }


        /// <summary>Runs one of the pop-up's own handlers, as its button or menu item does.</summary>
        private static void Click(NotificationForm form, string handler, EventArgs args = null)
        {
            var method = typeof(NotificationForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            // Handlers whose second parameter is EventArgs get EventArgs.Empty; handlers with a
            // more specific type get null unless the test passes args.
            if (args == null && method.GetParameters()[1].ParameterType == typeof(EventArgs)) args = EventArgs.Empty;
            // The sender is always null, as tests never use it.
            method.Invoke(form, new object[] { null, args });
            Application.DoEvents();
        }

        /// <summary>Answers the next message box (XtraMessageBox shows a MessageBox here).</summary>
        private static IDisposable AnswerMessageBox(DialogResult answer)
        {
            // Polls every 50 ms on the UI thread, so it runs while the message box's modal loop is
            // blocking the click.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Found by type name, the only way to spot the message box here.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                // Stopped after the first box, so only one message box is answered.
                timer.Stop();
                box.DialogResult = answer;
            };
            timer.Start();
            // Returned as IDisposable, so the using block disposes the timer once the click
            // handler returns.
            return timer;
        }

        private TrayIcons.TrayIconHost trayHost;

        /// <summary>Registers the tray as the main form does, with the window hidden in the tray.</summary>
        private void MinimizedToTray()
        {
            trayHost = new TrayIcons.TrayIconHost();
            trayHost.SetMainForm(new Form());
            trayHost.SetTrayIcon(new NotifyIcon { Icon = System.Drawing.SystemIcons.Information });
            trayHost.SetShowMenuItem(new ToolStripMenuItem());
            trayHost.SetExitMenuItem(new ToolStripMenuItem());
            var tray = new Tray.MainTrayHandler(trayHost);
            AppServices.Instance.AddService<ITrayHost>(tray);
            // Hides the main window to the tray, which is the state the Show Task test restores
            // from.
            tray.HideWindow();
        }

        private static string[] BalloonLines()
        {
            // All balloons are closed, but only the newest one's text is read.
            var balloons = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "BalloonWindow").ToArray();
            if (balloons.Length == 0) return null;
            var text = balloons.Last().Text;
            foreach (var balloon in balloons) balloon.Close();
            // One summary entry per line; blank lines are dropped.
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Line(string caption, int count)
        {
            // Builds a summary line from a caption, a separator from the string table and a count.
            return caption + Resources3.StringTable.MdSjGGxXpi(8896) + count;
        }

        [Fact]
        public void ATaskGetsOnePopUpWhenItsAlarmTimeHasComeAndNoneBefore()
        {
            var task = AddTask("Call the bank", Nine.AddMinutes(30));

            // One second before the alarm time no pop-up may open.
            ticker.Second(Nine.AddMinutes(29).AddSeconds(59));
            Assert.Empty(PopUps());

            clock.Now = Nine.AddMinutes(30);
            ticker.Second(clock.Now);
            // A second tick after the alarm time must not open a second pop-up for the same task.
            ticker.Second(clock.Now.AddSeconds(1));

            Assert.Equal(task.Id, Assert.Single(PopUps()).GetTaskId());
        }

        [Fact]
        public void SnoozeSetsTheNextAlarmTimeAndThePopUpComesBackAfterIt()
        {
            // With a 10-minute snooze, a task due at Nine gets its next alarm at Nine plus 10
            // minutes.
            Settings.Default.RemindLaterMinuteCount = 10;
            var task = AddTask("Stretch", Nine);
            ticker.Second(Nine);

            Click(PopUpOf(task), "OnDropDownButton_Snooze_Click");

            var next = Nine.AddMinutes(10);
            Assert.Equal(next, task.Context_AlarmTime);
            Assert.Empty(PopUps());
            // One second before the snoozed time nothing appears; at the snoozed time the pop-up
            // comes back.
            clock.Now = next.AddSeconds(-1);
            ticker.Second(clock.Now);
            Assert.Empty(PopUps());
            clock.Now = next;
            ticker.Second(clock.Now);
            Assert.Single(PopUps());
        }

        [Fact]
        public void DoneOnARepeatingTaskMovesItToItsNextOccurrence()
        {
            var task = AddTask("Daily standup", Nine, repeated: true);
            // The tick comes 20 seconds after the start, so the pop-up still opens when the second
            // is not an exact match.
            clock.Now = Nine.AddSeconds(20);
            ticker.Second(clock.Now);

            Click(PopUpOf(task), "OnSimpleButton_Done_Click");

            Assert.Empty(PopUps());
            // Done moves a daily task one day forward instead of deleting it.
            Assert.Equal(Nine.AddDays(1), Stored(task).StartTime);
            // The pop-up does not come back for the task's old time.
            ticker.Second(clock.Now.AddSeconds(1));
            Assert.Empty(PopUps());
        }

        [Fact]
        public void TheTraySummaryCountsMissedTodaysAndUrgentTasks()
        {
            // In start mode 1 the balloon lists missed, today's and urgent tasks.
            Settings.Default.StartMode = 1;
            AddTask("Missed", Nine.AddDays(-1));
            AddTask("Today 1", Nine.AddHours(2));
            AddTask("Today 2", Nine.AddHours(3));
            // Due in two days with an urgency of three days, so it counts as urgent; the task 20
            // days out counts nowhere.
            AddTask("Urgent", Nine.AddDays(2), urgentDays: 3);
            AddTask("Later", Nine.AddDays(20));
            MinimizedToTray();
            // A new tray summary is registered and injected so it listens to the test ticker.
            var scheduler = new Scheduling3.ReminderScheduler();
            AppServices.Instance.AddService<Scheduling3.ReminderScheduler>(scheduler);
            AppServices.Instance.InjectServices(scheduler);

            // The summary runs on the minute event, not the second event.
            ticker.Minute(Nine.AddMinutes(1));

            Assert.Equal(new[]
            {
                Line(Resources.Captions_MissedTasks, 1),
                Line(Resources.Captions_TodayTasks, 2),
                Line(Resources.Captions_UrgentTasks, 1),
            }, BalloonLines());
        }

        [Fact]
        public void DismissKeepsTheTaskWithoutAnotherPopUpAndDoneDeletesAOneOffTask()
        {
            var dismissed = AddTask("Dismissed", Nine);
            var done = AddTask("Done", Nine);
            ticker.Second(Nine);

            // Dismiss comes first and Done second, then a tick a minute later checks that neither
            // task opens a pop-up again.
            Click(PopUpOf(dismissed), "OnDropDownButton_Dismiss_Click");
            Click(PopUpOf(done), "OnSimpleButton_Done_Click");
            ticker.Second(Nine.AddMinutes(1));

            Assert.Empty(PopUps());
            Assert.NotNull(Stored(dismissed));
            // A one-off task is deleted by Done, while the dismissed one stays stored.
            Assert.Null(Stored(done));
        }

        [Fact]
        public void TheSnoozeArrowOpensItsMenuAndSnoozeAndDismissActAndCloseThePopUps()
        {
            Settings.Default.RemindLaterMinuteCount = 10;
            var snoozed = AddTask("Snoozed", Nine);
            var dismissed = AddTask("Dismissed", Nine);
            ticker.Second(Nine);
            var snooze = Field<DropDownButton>(PopUpOf(snoozed), "DropDownButton_Snooze");
            var menu = Field<DevExpress.XtraBars.PopupMenu>(PopUpOf(snoozed), "PopupMenu_Snooze");

            // Clicks 6 pixels from the right edge, on the drop-down arrow, which opens the menu
            // instead of snoozing.
            Mouse.Click(snooze, new System.Drawing.Point(snooze.Width - 6, snooze.Height / 2));
            Assert.True(Field<ContextMenuStrip>(menu, "Strip").Visible);
            // Opening the menu closes no pop-up.
            Assert.Equal(2, PopUps().Length);
            // The menu is hidden first, so the following PerformClick acts on the button's main
            // part.
            menu.HidePopup();
            snooze.PerformClick();
            Field<DropDownButton>(PopUpOf(dismissed), "DropDownButton_Dismiss").PerformClick();
            Application.DoEvents();

            Assert.Empty(PopUps());
            Assert.Equal(Nine.AddMinutes(10), snoozed.Context_AlarmTime);
            Assert.NotNull(Stored(dismissed));
        }

        [Fact]
        public void ThePopUpClosesItselfWhenItsTaskIsGoneOrMovedMoreThanADayAhead()
        {
            var gone = AddTask("Gone", Nine);
            var moved = AddTask("Moved", Nine);
            ticker.Second(Nine);
            Assert.Equal(2, PopUps().Length);

            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                unitOfWork.GetObjectByKey<Task>(gone.Id).Delete();
                // Moved two days ahead, which is more than a day.
                unitOfWork.GetObjectByKey<Task>(moved.Id).StartTime = Nine.AddDays(2);
                sync.SaveUnitOfWork(unitOfWork);
            }
            sync.Synchronize(true);
            // Pumps messages so the pop-ups can react to the reload and close themselves.
            Application.DoEvents();

            Assert.Empty(PopUps());
        }

        [Fact]
        public void QuickButtonsProposeTheTaskStartNowOrTheNextFullHour()
        {
            Settings.Default.RemindLaterMinuteCount = 5;
            // The task starts at Nine plus 30 minutes and the clock reads Nine plus 40 when its
            // pop-up opens.
            var task = AddTask("Meeting", Nine.AddMinutes(30));
            clock.Now = Nine.AddMinutes(40);
            ticker.Second(clock.Now);
            var form = PopUpOf(task);
            var edit = Field<TimeEdit>(form, "Edit_AlarmTime");
            Func<int, DateTime> press = index =>
            {
                Click(form, "OnEditAlarmTime_ButtonClick", new ButtonPressedEventArgs(edit.Properties.Buttons[index]));
                return edit.Time;
            };

            // Button 3 gives the next full hour after now, Nine plus one hour; button 1 gives the
            // task's start and button 2 the current time.
            Assert.Equal(Nine.AddHours(1), press(3));
            Assert.Equal(Nine.AddMinutes(30), press(1));
            Assert.Equal(Nine.AddMinutes(40), press(2));
        }

        [Fact]
        public void MoveSnoozesEveryOpenPopUpToTheChosenTime()
        {
            var first = AddTask("First", Nine);
            var second = AddTask("Second", Nine);
            ticker.Second(Nine);
            var form = PopUpOf(first);
            // The time picked in one pop-up applies to every open pop-up.
            Field<TimeEdit>(form, "Edit_AlarmTime").Time = Nine.AddHours(2);

            Click(form, "OnBarItemMoveTask_ItemClick");

            Assert.Empty(PopUps());
            Assert.Equal(Nine.AddHours(2), first.Context_AlarmTime);
            Assert.Equal(Nine.AddHours(2), second.Context_AlarmTime);
        }

        [Fact]
        public void ShowTaskBringsTheMainWindowBackFromTheTray()
        {
            MinimizedToTray();
            var task = AddTask("Show me", Nine);
            ticker.Second(Nine);

            Click(PopUpOf(task), "OnSimpleButton_ShowTask_Click");

            // The window is back in the taskbar and the tray icon is hidden.
            Assert.True(trayHost.GetMainForm().ShowInTaskbar);
            Assert.False(trayHost.GetTrayIcon().Visible);
            // Showing the task leaves its pop-up open.
            Assert.Single(PopUps());
        }

        [Fact]
        public void ANewNoteFromThePopUpIsLinkedToTheTask()
        {
            var task = AddTask("With note", Nine);
            ticker.Second(Nine);

            // The note dialog is answered with a title and OK while the pop-up handler waits on
            // it.
            using (new DialogAnswer<NewNoteXtraForm>(dialog =>
            {
                Field<TextEdit>(dialog, "titleTextEdit").Text = "Minutes";
                Field<SimpleButton>(dialog, "btnOk").PerformClick();
            }))
                Click(PopUpOf(task), "OnLookUpEdit_Notes_NewNoteButtonClick");

            // The link is read from the synchronized task list, not from the pop-up.
            Assert.Equal("Minutes", sync.Tasks.Single(t => t.Id == task.Id).Note.Title);
        }

        [Fact]
        public void DeleteFromThePopUpAsksAndDeletesTheTask()
        {
            var task = AddTask("Delete me", Nine);
            ticker.Second(Nine);

            // Answers Yes to the delete question the handler asks.
            using (AnswerMessageBox(DialogResult.Yes))
                Click(PopUpOf(task), "OnBarItemDelete_ItemClick");

            Assert.Empty(PopUps());
            Assert.Null(Stored(task));
        }

        [Fact]
        public void TheTraySummaryFollowsTheStartMode()
        {
            // The only task is 20 days away, so in any start mode it is neither missed, due today
            // nor urgent.
            AddTask("Later", Nine.AddDays(20));
            MinimizedToTray();
            Func<int, string[]> summary = mode =>
            {
                Settings.Default.StartMode = mode;
                var scheduler = new Scheduling3.ReminderScheduler();
                AppServices.Instance.AddService<Scheduling3.ReminderScheduler>(scheduler);
                AppServices.Instance.InjectServices(scheduler);
                ticker.Minute(Nine.AddMinutes(1));
                return BalloonLines();
            };

            // Start mode 1 shows no balloon when every count would be zero; mode 2 shows the
            // missed-tasks line even with a count of 0.
            Assert.Null(summary(1));
            Assert.Equal(new[] { Line(Resources.Captions_MissedTasks, 0) }, summary(2));
        }

        [Fact]
        public void OnlyASoundProfileOtherThanTheDefaultGoesBackToTheDefaultWhenItsTimeIsUp()
        {
            var profiles = AppServices.Instance.GetService<SoundProfiles.SoundProfileController>();
            AppServices.Instance.InjectServices(profiles);
            // The end time is taken from the real clock; the ticks below carry times around it,
            // while the test Clock stays at Nine.
            var until = DateTime.Now.AddHours(1);
            var muted = new ProfileModels.SoundProfile();
            muted.SetMode(ch.ProfileMode.Muted);
            muted.SetValidUntil(until);
            profiles.SetProfile(muted);
            var changes = 0;
            EventHandler count = (s, e) => changes++;
            profiles.ProfileChanged += count;

            ticker.Second(until.AddSeconds(-1));
            // Before the end time no change is raised.
            Assert.Equal(0, changes);
            ticker.Second(until.AddSeconds(1));
            // A later tick after the reset raises nothing more, since the default profile has no
            // end time to reach.
            ticker.Second(until.AddSeconds(2));
            profiles.ProfileChanged -= count;

            Assert.Equal(1, changes);
            Assert.Equal(ch.ProfileMode.Normal, profiles.GetProfile().GetMode());
        }
    }
}
