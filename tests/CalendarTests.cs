/*
 * Drives the calendar tab of the reminder program through its scheduler and ribbon, checking that
 * tasks saved to a new database appear as appointments and that edits made in the calendar reach
 * the tasks. CalendarTab fills the process-wide SharedState the control reads, then initializes
 * the control and enters its tab; disposing it exits the tab. Each test opens a fresh database
 * through TestApp and saves tasks with SaveTask, which commits and synchronizes before reading the
 * task back from sync.Tasks. It then moves the scheduler to a view and date and inspects what is
 * shown. Modal dialogs are answered by 50 ms timers (DialogAnswer, AnswerMessageBox) that must be
 * started before the call that blocks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ae;
using DevExpress.Xpo;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.UI;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Design;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Design.Notepad;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Synchronization2;
using Xunit;

namespace Reminder.Tests
{
    /// <summary>
    /// The calendar tab as the main form runs it: Initialize at load, TabEnter when its tab is
    /// selected (the Pro check of the main form stays in front of it), TabExit when left.
    /// </summary>
    internal sealed class CalendarTab : IDisposable
    {
        /// <summary>
        /// The fixed size gives the scheduler an area to lay out cells and appointments; the tests
        /// pick points such as (500, 600) inside it.
        /// </summary>
        public readonly CalendarXtraUserControl Control = new CalendarXtraUserControl { Size = new Size(1000, 700) };

        public CalendarTab()
        {
            // The control follows the main form's caption; a bare instance stands for the form.
            if (SharedState.GetMainRibbon() == null)
            {
                // GetUninitializedObject makes the form without running its constructor, so no
                // window or controls are built; only its reference is needed in SharedState.
                var form = (DesktopReminderMainRibbonForm)FormatterServices.GetUninitializedObject(typeof(DesktopReminderMainRibbonForm));
                // The constructor never ran, so the form's finalizer is suppressed rather than
                // left to run on a half-built object.
                GC.SuppressFinalize(form);
                // Set only when empty, so a second CalendarTab in the same run, as in
                // ActiveViewAndLayoutComeBackOnTheNextStart, reuses the same form.
                SharedState.SetMainRibbon(form);
            }
            // the tabs the main form holds next to it
            SharedState.CalendarXtraUserControl = Control;
            // The ?? keeps sibling tabs created by earlier tests, since SharedState lives for the
            // whole process.
            SharedState.TasksXtraUserControl = SharedState.TasksXtraUserControl ?? new TasksXtraUserControl();
            SharedState.NotepadXtraUserControl = SharedState.NotepadXtraUserControl ?? new NotepadXtraUserControl();
            // Initialize runs before TabEnter, the same order as form load followed by selecting
            // the tab.
            Control.Initialize();
            Control.TabEnter(new RibbonTabContext { Ribbon = new RibbonControl(), StatusBar = new RibbonStatusBar() });
        }

        /// <summary>
        /// Single throws if the control holds no scheduler or more than one.
        /// </summary>
        public CustomSchedulerControl Scheduler => Control.Controls.OfType<CustomSchedulerControl>().Single();

        /// <summary>Clicks the calendar's own ribbon item of that type.</summary>
        public void Click<T>() where T : DevExpress.XtraBars.BarItem
        {
            // Searches the control's own ribbon, not the RibbonControl passed to TabEnter; with
            // several items of type T the first one is clicked.
            Control.Controls.OfType<RibbonControl>().Single().Items.OfType<T>().First().PerformClick();
        }

        /// <summary>Clicks the calendar's own ribbon item of that name.</summary>
        public void Click(string name)
        {
            // Single throws when no item or more than one item carries that name.
            Control.Controls.OfType<RibbonControl>().Single().Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == name).PerformClick();
        }

        /// <summary>
        /// The view is switched before GoToDate so the date is placed in the new view; the result
        /// is what that view draws around the day.
        /// </summary>
        public AppointmentViewInfo[] Shown(DateTime day, SchedulerViewType view)
        {
            Scheduler.ActiveViewType = view;
            Scheduler.GoToDate(day);
            return Scheduler.GetAppointmentViewInfos();
        }

        public void Dispose()
        {
            // TabExit before Dispose mirrors leaving the tab before the form closes.
            Control.TabExit();
            Control.Dispose();
        }
    }

    public class CalendarTests
    {
        /// <summary>
        /// Every task starts as "Standup" with a time of day; set runs afterwards, so its values
        /// win over these defaults.
        /// </summary>
        private static Task SaveTask(SyncManager sync, Action<Task> set)
        {
            string id;
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer()))
            {
                var task = new Task(unitOfWork) { Text = "Standup", IsTimeOfDayDefined = true };
                set(task);
                sync.SaveUnitOfWork(unitOfWork);
                // The id is read while the unit of work is still open; the object itself is not
                // returned.
                id = task.Id;
            }
            // what the program does when the database changes under it
            sync.Synchronize(true);
            // Returns the instance held by sync.Tasks, the one whose Appointment the tests read;
            // Single throws if synchronizing did not bring the task in.
            return sync.Tasks.Single(t => t.Id == id);
        }

        [Fact]
        public void WeeklyTaskIsARecurringAppointmentOnItsDaysOfTheWeekView()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                var task = SaveTask(sync, t =>
                {
                    // 4 March 2030 is a Monday, so both chosen weekdays follow it.
                    t.StartTime = new DateTime(2030, 3, 4, 9, 0, 0);
                    t.IsRepeated = true;
                    t.RepeatInterval = TimeUnit.Week;
                    t.RepeatDaysOfWeek = DaysOfWeek.Monday | DaysOfWeek.Thursday;
                });

                calendar.Click<SwitchToWeekViewItem>();
                // Wednesday 13 March lies in the week holding Monday 11 and Thursday 14; the first
                // occurrence on 4 March falls in the week before.
                calendar.Scheduler.GoToDate(new DateTime(2030, 3, 13));
                var shown = calendar.Scheduler.GetAppointmentViewInfos();

                // One Pattern appointment stands for the whole series; the week view shows its
                // occurrences.
                Assert.Equal(AppointmentType.Pattern, task.Appointment.Type);
                Assert.Equal(RecurrenceType.Weekly, task.Appointment.RecurrenceInfo.Type);
                Assert.Equal(WeekDays.Monday | WeekDays.Thursday, task.Appointment.RecurrenceInfo.WeekDays);
                Assert.Equal(SchedulerViewType.Week, calendar.Scheduler.ActiveViewType);
                Assert.Equal(new[] { new DateTime(2030, 3, 11, 9, 0, 0), new DateTime(2030, 3, 14, 9, 0, 0) },
                             shown.Select(a => a.Appointment.Start));
                Assert.All(shown, a => Assert.Contains("Standup", a.DisplayText));
            }
        }

        [Fact]
        public void EveryLineAfterTheFirstOfATasksTextGoesIntoItsAppointmentsDescription()
        {
            // Four lines: "Call Bob", "about the car", an empty line and "and the house".
            var task = SaveTask(TestApp.OpenNewDatabase(), t => t.Text = string.Join(Environment.NewLine, "Call Bob", "about the car", "", "and the house"));

            Assert.Equal("Call Bob", task.Appointment.Subject);
            // The empty third line does not appear in the description; the two remaining lines are
            // joined by a newline.
            Assert.Equal("about the car" + Environment.NewLine + "and the house", task.Appointment.Description);
        }

        [Fact]
        public void MonthlyTasksFallOnTheirDayOrOnTheirWeekdayOfTheMonth()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                // One task per mode; its text is the mode's name, so the two appointments can be
                // told apart by DisplayText.
                foreach (var mode in new[] { RepeatMode.Absolute, RepeatMode.Relative })
                    SaveTask(sync, t =>
                    {
                        // Tuesday 12 March: the 12th, or the second Tuesday
                        t.Text = mode.ToString();
                        t.StartTime = new DateTime(2030, 3, 12, 9, 0, 0);
                        t.IsRepeated = true;
                        t.RepeatInterval = TimeUnit.Month;
                        t.RepeatMode = mode;
                    });

                // The month view around 1 April also draws March days holding the 12 March
                // occurrences; the filter keeps April only.
                var april = calendar.Shown(new DateTime(2030, 4, 1), SchedulerViewType.Month)
                                    .Where(a => a.Appointment.Start.Month == 4).ToArray();

                // Absolute keeps the day number: 12 April.
                Assert.Equal(new DateTime(2030, 4, 12, 9, 0, 0), april.Single(a => a.DisplayText.Contains("Absolute")).Appointment.Start);
                // Relative keeps "second Tuesday": 2 April is the first Tuesday, 9 April the
                // second.
                Assert.Equal(new DateTime(2030, 4, 9, 9, 0, 0), april.Single(a => a.DisplayText.Contains("Relative")).Appointment.Start);
            }
        }

        [Fact]
        public void WorkWeekWithSundayFirstShowsTheWorkDaysAfterTheSelectedSunday()
        {
            using (new OptionsTests.SettingsSnapshot())
            {
                Settings.Default.FirstDayOfWeek2 = (int) DayOfWeek.Sunday;
                var sync = TestApp.OpenNewDatabase();
                using (var calendar = new CalendarTab())
                {
                    SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 11, 9, 0, 0));

                    // Sunday 10 March is selected; the work week shows the days after it, so the
                    // Monday 11 task is the one appointment shown.
                    var shown = calendar.Shown(new DateTime(2030, 3, 10), SchedulerViewType.WorkWeek);

                    Assert.Equal(new[] { new DateTime(2030, 3, 11, 9, 0, 0) }, shown.Select(a => a.Appointment.Start));
                }
            }
        }

        [Fact]
        public void NewTaskFromTheSelectedCellIsSavedAtThatTime()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                var cell = new DateTime(2030, 3, 13, 14, 30, 0);
                calendar.Shown(cell.Date, SchedulerViewType.Day);
                // A 30-minute selection starting 14:30 on 13 March stands for the clicked cell.
                calendar.Scheduler.SelectedInterval = new TimeInterval(cell, TimeSpan.FromMinutes(30));
                var menu = calendar.Scheduler.CreatePopupMenu(new Point(500, 600));

                // The answer must be armed before the click, because the click waits in ShowDialog
                // until the timer fills notesMemo and sets OK.
                using (new DialogAnswer<TaskEditXtraForm>(f =>
                {
                    f.Controls.Find("notesMemo", true).Single().Text = "Dentist";
                    f.DialogResult = DialogResult.OK;
                }))
                    menu.GetMenuItemById(SchedulerMenuItemId.NewAppointment).PerformClick();

                // Single proves exactly one task was saved.
                var task = sync.Tasks.Single();
                Assert.Equal("Dentist", task.Text);
                Assert.Equal(cell, task.StartTime);
                Assert.Equal(cell, calendar.Scheduler.GetVisibleAppointments().Single().Start);
            }
        }

        [Fact]
        public void EditingAnAppointmentsTimeMovesTheTask()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                var task = SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 13, 9, 0, 0));
                var appointment = calendar.Shown(task.StartTime.Date, SchedulerViewType.Day).Single().Appointment;

                // The timer sets the editor's alarmTimeEdit to 16:15 and confirms, while
                // ShowEditAppointmentForm waits.
                using (new DialogAnswer<TaskEditXtraForm>(f =>
                {
                    ((DevExpress.XtraEditors.TimeEdit)f.Controls.Find("alarmTimeEdit", true).Single()).Time = new DateTime(2030, 3, 13, 16, 15, 0);
                    f.DialogResult = DialogResult.OK;
                }))
                    calendar.Scheduler.ShowEditAppointmentForm(appointment);

                Assert.Equal(new DateTime(2030, 3, 13, 16, 15, 0), sync.Tasks.Single().StartTime);
                Assert.Equal(new DateTime(2030, 3, 13, 16, 15, 0), calendar.Scheduler.GetVisibleAppointments().Single().Start);
            }
        }

        /// <summary>Answers the next message box (the program asks through XtraMessageBox).</summary>
        private static void AnswerMessageBox(DialogResult answer)
        {
            // Polls every 50 ms until a visible open form whose type name contains "MessageBox"
            // appears, and must be started before the call that shows the box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                // The timer is disposed on the first match, so it answers one box only.
                timer.Dispose();
                // Setting DialogResult closes the modal box with that answer.
                box.DialogResult = answer;
            };
            timer.Start();
        }

        [Fact]
        public void DoneAndDeleteInTheCalendarTakeTheAppointmentsAway()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                // Two tasks on 12 and 13 March, both in the same week view; selectTheLast relies
                // on the last view info being the 13 March one while it exists.
                var other = SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 12, 8, 0, 0));
                SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 13, 9, 0, 0));
                Action<string, DialogResult> selectTheLast = (item, answer) =>
                {
                    var shown = calendar.Shown(new DateTime(2030, 3, 13), SchedulerViewType.Week);
                    // The 3-pixel offset moves the point inside the appointment's bounds so the
                    // hit lands on it, not on its edge.
                    calendar.Scheduler.SelectAt(shown.Last().Bounds.Location + new Size(3, 3));
                    AnswerMessageBox(answer);
                    calendar.Click(item);
                };

                selectTheLast("barButtonItemDone", DialogResult.OK);
                // After Done, only the 12 March task's appointment remains in storage.
                Assert.Equal(new[] { other.Appointment }, calendar.Scheduler.Storage.Appointments.Items.ToArray());

                // With one appointment left, Delete now acts on the 12 March task; the message box
                // is answered Yes.
                selectTheLast("barButtonItemDelete", DialogResult.Yes);
                Assert.Empty(calendar.Scheduler.Storage.Appointments.Items.ToArray());
                Assert.Empty(sync.Tasks);
            }
        }

        [Fact]
        public void ContextMenusOfferTheTaskCommandsInsteadOfTheAppointmentOnes()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                var task = SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 13, 9, 0, 0));
                var shown = calendar.Shown(task.StartTime.Date, SchedulerViewType.Day).Single();
                var onAppointment = shown.Bounds.Location + new Size(3, 3);
                calendar.Scheduler.SelectAt(onAppointment);

                var appointmentMenu = calendar.Scheduler.CreatePopupMenu(onAppointment);
                var emptyCellMenu = calendar.Scheduler.CreatePopupMenu(new Point(500, 600));

                // GetSelectedTasks maps the selected appointment back to its task.
                Assert.Equal(new[] { task }, calendar.Control.GetSelectedTasks());
                var visible = appointmentMenu.Items.ToArray().Where(i => i.Visible).ToArray();
                // Hidden items are filtered out first; the visible captions must match these five,
                // in this order.
                Assert.Equal(new[] { "Add", "Add extended", "Edit", "Delete", "Done" }, visible.Select(i => i.Caption));
                Assert.All(visible, i => Assert.True(i.Enabled));
                Assert.Equal(Resources.Command_NewTask, emptyCellMenu.GetMenuItemById(SchedulerMenuItemId.NewAppointment).Caption);
                Assert.False(emptyCellMenu.GetMenuItemById(SchedulerMenuItemId.NewAllDayEvent).Visible);
                Assert.False(emptyCellMenu.GetMenuItemById(SchedulerMenuItemId.NewRecurringAppointment).Visible);
            }
        }

        [Fact]
        public void AddLikeFromTheAppointmentMenuSavesASecondSuchTask()
        {
            var sync = TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                var task = SaveTask(sync, t => t.StartTime = new DateTime(2030, 3, 13, 9, 0, 0));
                var onAppointment = calendar.Shown(task.StartTime.Date, SchedulerViewType.Day).Single().Bounds.Location + new Size(3, 3);
                calendar.Scheduler.SelectAt(onAppointment);
                // Taken by position; the test relies on the menu's item order for the second
                // entry.
                var addLike = (SchedulerMenuItem)calendar.Scheduler.CreatePopupMenu(onAppointment).Items[1];

                using (var editor = new DialogAnswer<TaskEditXtraForm>(f => f.DialogResult = DialogResult.OK))
                {
                    addLike.PerformClick();
                    // Answered shows that the editor was really opened by the click.
                    Assert.True(editor.Answered);
                }

                Assert.Equal(new[] { "Standup", "Standup" }, sync.Tasks.Select(t => t.Text));
                // The copy is saved as a second task and shows as a second appointment that day.
                Assert.Equal(2, calendar.Scheduler.GetVisibleAppointments().Count);
            }
        }

        [Fact]
        public void ActiveViewAndLayoutComeBackOnTheNextStart()
        {
            TestApp.OpenNewDatabase();
            using (var calendar = new CalendarTab())
            {
                // Resetting first makes the outcome independent of layouts saved by earlier tests.
                calendar.Control.ResetLayout();
                calendar.Click<SwitchToMonthViewItem>();
                calendar.Click<ViewZoomInItem>();
                // Layout and settings are both saved before the tab is disposed; the next
                // CalendarTab reads them back in its constructor's Initialize.
                calendar.Control.SaveLayout();
                calendar.Control.SaveSettings();
            }

            using (var calendar = new CalendarTab())
            {
                Assert.Equal(SchedulerViewType.Month, calendar.Scheduler.ActiveViewType);
                // The zoomed-in month view comes back showing 4 weeks.
                Assert.Equal(4, calendar.Scheduler.Views.MonthView.WeekCount);

                calendar.Control.ResetLayout();
                // After a reset the active view is Week again.
                Assert.Equal(SchedulerViewType.Week, calendar.Scheduler.ActiveViewType);
                // Saving the reset state leaves the default layout for CalendarTab instances in
                // later tests.
                calendar.Control.SaveLayout();
                calendar.Control.SaveSettings();
            }
        }
    }
}
