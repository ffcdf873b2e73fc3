/*
 * Exercises the task commands against a fresh database in each test. Tasks and notes are seeded
 * through a unit of work, saved, and then reloaded with Synchronize, so the tests work on the
 * instances the database hands back. Editor and repeat dialogs are driven by DialogAnswer
 * callbacks that set the form's controls and press a button, and MessageBoxAnswer supplies
 * confirmation answers. While these answers are in scope the handler call runs, and the result is
 * then read back from sync.Tasks. The last tests check TaskScheduleHelpers.FindNextOccurrence for
 * each repeat unit.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Polenter.DesktopReminder.Design.Controls;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Synchronization2;
using TaskScheduling;
using Tasks.Commands;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class TaskCommandTests
    {

        /// <summary>
        /// Opens a new database; the notepad is handed to the editor and to mark-done through
        /// SharedState, as the main form does.
        /// </summary>
        private static TaskCommandHandler OpenHandler(out SyncManager sync)
        {
            sync = TestApp.OpenNewDatabase();
            // The notepad control sits in shared static state, so it is built only the first time
            // and later tests reuse it.
            if (ae.SharedState.NotepadXtraUserControl == null)
            {
                ae.SharedState.NotepadXtraUserControl = new Polenter.DesktopReminder.Design.Notepad.NotepadXtraUserControl();
            }
            return AppServices.Instance.GetService<TaskCommandHandler>();
        }

        /// <summary>
        /// Stores a task and reloads the database as the program does, so the calendar builds its
        /// appointment (with the recurrence) as for tasks read from the file.
        /// </summary>
        internal static Task Seed(SyncManager sync, Action<Task> setup)
        {
            // The defaults (text, a Monday 10:00 start with a time of day) are set before setup
            // runs, so setup can override any of them. After saving, Synchronize(true) reloads the
            // data and the task is looked up again by Id. The caller therefore gets the reloaded
            // instance rather than the one from the disposed unit of work, and First throws if the
            // task was not stored.
            string id;
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer(), new IDisposable[0]))
            {
                var task = new Task(unitOfWork) { Text = "Seeded", StartTime = new DateTime(2030, 1, 7, 10, 0, 0), IsTimeOfDayDefined = true };
                setup(task);
                sync.SaveUnitOfWork(unitOfWork);
                id = task.Id;
            }
            sync.Synchronize(true);
            return sync.Tasks.First(t => t.Id == id);
        }

        private static Note SeedNote(SyncManager sync, string title)
        {
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer(), new IDisposable[0]))
            {
                new Note(unitOfWork) { Title = title };
                sync.SaveUnitOfWork(unitOfWork);
            }
            sync.Synchronize(true);
            // Single matches on the title, so two notes with the same title would throw; each test
            // gives its notes distinct titles.
            return sync.GetNotes().Cast<Note>().Single(n => n.Title == title);
        }

        private static Task Stored(SyncManager sync, string id)
        {
            // Returns null once the task has been deleted, which the delete tests rely on.
            return sync.Tasks.SingleOrDefault(t => t.Id == id);
        }

        private static DialogAnswer<TaskEditXtraForm> EditorAnswer(Action<TaskEditXtraForm> edit)
        {
            return new DialogAnswer<TaskEditXtraForm>(f =>
            {
                edit(f);
                // Tests that add or open a task through this answer expect this close click to
                // keep the edits.
                Field<SimpleButton>(f, "closeButton").PerformClick();
            });
        }

        private static void PressButton(Control editor, EditorButton button)
        {
            var args = new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(button);
            // Calls the editor's non-public OnClickButton with info built for the given button, so
            // that button's click handling runs without a mouse; the index into Properties.Buttons
            // picks which button.
            editor.GetType().GetMethod("OnClickButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { args });
        }

        /// <summary>
        /// With no template, the task gets the given date at midnight and no time of day, and it
        /// already has an Appointment when read back.
        /// </summary>
        [Fact]
        public void AddingATaskSavesWhatTheEditorHolds()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);

            Task created;
            using (EditorAnswer(f => Field<MemoEdit>(f, "notesMemo").Text = "Buy milk"))
            {
                created = handler.AddTaskAt(new DateTime(2030, 5, 6), null);
            }

            var stored = Stored(sync, created.Id);
            Assert.Equal("Buy milk", stored.Text);
            Assert.Equal(new DateTime(2030, 5, 6), stored.StartTime);
            Assert.False(stored.IsTimeOfDayDefined);
            Assert.NotNull(stored.Appointment);
        }

        /// <summary>
        /// The editor holds unsaved text when it is cancelled, and a message box must appear; once
        /// it is answered Yes, AddTaskAt returns null and nothing is stored.
        /// </summary>
        [Fact]
        public void CancellingTheEditorOfANewTaskStoresNothing()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);

            Task created;
            using (var closeAnyway = new MessageBoxAnswer(DialogResult.Yes))
            using (new DialogAnswer<TaskEditXtraForm>(f =>
            {
                Field<MemoEdit>(f, "notesMemo").Text = "Never saved";
                f.DialogResult = DialogResult.Cancel;
            }))
            {
                created = handler.AddTaskAt(new DateTime(2030, 5, 6), null);
                Assert.True(closeAnyway.Answered);
            }

            Assert.Null(created);
            Assert.Empty(sync.Tasks);
        }

        /// <summary>
        /// The template carries label 4 and urgency 3. The copy gets its own Id but the same text,
        /// label, urgency and start, so two tasks exist afterwards.
        /// </summary>
        [Fact]
        public void AddingLikeASelectedTaskCopiesItsValues()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var template = Seed(sync, t => { t.LabelId = 4; t.UrgencyCount = 3; });

            Task copy;
            using (EditorAnswer(f => { }))
            {
                copy = handler.AddTaskAt(new DateTime(2030, 5, 6), template);
            }

            Assert.NotEqual(template.Id, copy.Id);
            Assert.Equal(2, sync.Tasks.Count);
            Assert.Equal("Seeded", copy.Text);
            Assert.Equal(4, copy.LabelId);
            Assert.Equal(3, copy.UrgencyCount);
            Assert.Equal(template.StartTime, copy.StartTime);
        }

        [Fact]
        public void EditingWithThePickersSetsTextDateTimeAlarmUrgencyCategoryAndNote()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { t.StartTime = new DateTime(2030, 1, 1); t.IsTimeOfDayDefined = false; });
            var note = SeedNote(sync, "Teeth");

            using (EditorAnswer(f =>
            {
                Field<NoteSearchLookUpEdit>(f, "noteSearchLookUp").SelectNote(note);
                Field<MemoEdit>(f, "notesMemo").Text = "Dentist";
                var date = Field<DateEdit>(f, "startDateEdit");
                using (new DialogAnswer<CalendarForm>(c =>
                {
                    c.SetSelectedDate(new DateTime(2030, 6, 10));
                    c.DialogResult = DialogResult.OK;
                }))
                {
                    // The date edit's third button opens a CalendarForm, which is answered with
                    // the chosen date and OK.
                    PressButton(date, date.Properties.Buttons[2]);
                }
                Field<SimpleButton>(f, "setTimeOfDayButton").PerformClick();
                // alarmTimeEdit holds the start's time of day and startTimeEdit the alarm's.
                Field<TimeEdit>(f, "alarmTimeEdit").Time = new DateTime(2030, 6, 10, 14, 30, 0);
                Field<TimeEdit>(f, "startTimeEdit").Time = new DateTime(2030, 6, 10, 14, 0, 0);
                Field<CategoryComboBoxEdit>(f, "categoryComboBox").SelectedCategoryId = 2;
                var urgency = Field<HyperLinkEdit>(f, "urgencyLink");
                // Two presses on the urgency link's third button leave UrgencyCount at 2 with the
                // unit Week, as asserted below.
                PressButton(urgency, urgency.Properties.Buttons[2]);
                PressButton(urgency, urgency.Properties.Buttons[2]);
            }))
            {
                Assert.True(handler.OpenTaskById(task.Id));
            }

            var stored = Stored(sync, task.Id);
            Assert.Equal("Dentist", stored.Text);
            // The calendar's date combined with the 14:30 time of day gives the start, and 14:00
            // on that day becomes the alarm.
            Assert.Equal(new DateTime(2030, 6, 10, 14, 30, 0), stored.StartTime);
            Assert.True(stored.IsTimeOfDayDefined);
            Assert.Equal(new DateTime(2030, 6, 10, 14, 0, 0), stored.AlarmTime);
            Assert.Equal(2, stored.LabelId);
            Assert.Equal("Teeth", stored.NoteTitle);
            Assert.Equal(2, stored.UrgencyCount);
            Assert.Equal(TimeUnit.Week, stored.UrgencyUnit);
        }

        /// <summary>
        /// Clicks the editor's repeat link; in the dialog it opens, picks weekly with Friday added
        /// and presses the given button.
        /// </summary>
        private static void RepeatWeeklyOnFriday(HyperLinkEdit link, string button)
        {
            Repeat(link, control =>
            {
                // The tab index is taken from the TimeUnit value, so this relies on the tabs being
                // in enum order; Single throws unless exactly one Friday item exists.
                Field<DevExpress.XtraTab.XtraTabControl>(control, "tabCtrlRepeatInterval").SelectedTabPageIndex = (int) TimeUnit.Week;
                Field<CheckedListBoxControl>(control, "chkDaysOfWeek").Items.Cast<CheckedListBoxItem>().Single(i => (int) i.Value == (int) DaysOfWeek.Friday).CheckState = CheckState.Checked;
            }, button);
        }

        /// <summary>
        /// Clicks the editor's repeat link; in the dialog it opens, edits the rule and presses the
        /// given button.
        /// </summary>
        private static void Repeat(HyperLinkEdit link, Action<RepeatOptionsControl> edit, string button)
        {
            using (new DialogAnswer<RepeatOptionsXtraForm>(r =>
            {
                edit(Field<RepeatOptionsControl>(r, "repeatOptionsControl"));
                Field<SimpleButton>(r, button).PerformClick();
            }))
            {
                // OnClick is non-public on Control, so it is called through reflection to raise
                // the link's Click event, which opens the dialog answered above.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { EventArgs.Empty });
            }
        }

        [Fact]
        public void TheRepeatDialogCommitsATypedFrequencyAndTheCurrentYearButton()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { });

            using (EditorAnswer(f => Repeat(Field<HyperLinkEdit>(f, "taskLink"), control =>
            {
                Field<DevExpress.XtraTab.XtraTabControl>(control, "tabCtrlRepeatInterval").SelectedTabPageIndex = (int) TimeUnit.Year;
                var every = Field<ComboBoxEdit>(control, "cmbYearFrequency");
                // Typed into the combo's own text box, as a user types.
                var typing = typeof(ComboBox).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(x => x.GetValue(every)).OfType<TextBox>().Single();
                typing.Text = "x";
                // The text first becomes a non-number and then 1, which is the frequency expected
                // in the stored task.
                typing.Text = "1";
                var year = Field<ComboBoxEdit>(control, "cmbAnniversaryYear");
                // The anniversary-year combo's second button fills in the current year, which must
                // match the year given by the IDateSource service.
                PressButton(year, year.Properties.Buttons[1]);
            }, "btnOk")))
            {
                Assert.True(handler.OpenTaskById(task.Id));
            }

            var stored = Stored(sync, task.Id);
            Assert.Equal(TimeUnit.Year, stored.RepeatInterval);
            Assert.Equal(1, stored.RepeatFrequency);
            Assert.Equal(AppServices.Instance.GetService<DateProviders.IDateSource>().GetCurrentTime().Year, stored.FirstOccurence);
        }

        [Fact]
        public void TheRepeatDialogStaysOpenOnOkWhileTheStartingYearIsNoNumberOnAnyTab()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { });

            bool stayedOpen = false;
            using (EditorAnswer(f => Repeat(Field<HyperLinkEdit>(f, "taskLink"), control =>
            {
                var tabs = Field<DevExpress.XtraTab.XtraTabControl>(control, "tabCtrlRepeatInterval");
                tabs.SelectedTabPageIndex = (int) TimeUnit.Year;
                var year = Field<ComboBoxEdit>(control, "cmbAnniversaryYear");
                year.SelectedIndex = 1;
                // A starting year that is not a number is typed while the Year tab is shown, then
                // the Month tab is selected before OK is pressed. DialogResult staying None shows
                // that OK was refused even though the bad field is not on the visible tab. The
                // outer Repeat then presses btnCancel, so the task stays unrepeated.
                typeof(ComboBox).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(x => x.GetValue(year)).OfType<TextBox>().Single().Text = "abc";
                tabs.SelectedTabPageIndex = (int) TimeUnit.Month;
                Field<SimpleButton>(control.FindForm(), "btnOk").PerformClick();
                stayedOpen = control.FindForm().DialogResult == DialogResult.None;
            }, "btnCancel")))
            {
                Assert.True(handler.OpenTaskById(task.Id));
            }

            Assert.True(stayedOpen);
            Assert.False(Stored(sync, task.Id).IsRepeated);
        }

        [Fact]
        public void TheRepeatLinkCommitsAWeeklyRuleOnOkAndChangesNothingOnCancel()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { });

            string linkAfterCancel = null;
            var daysAfterCancel = DaysOfWeek.Monday;
            using (EditorAnswer(f =>
            {
                var link = Field<HyperLinkEdit>(f, "taskLink");
                // Cancel leaves the link at the once text and the editor's task without weekdays.
                // OK then stores a weekly rule whose days hold Monday, the seeded start's weekday,
                // along with the checked Friday. The next occurrence after the Monday 10:00 start
                // is therefore that Friday at 10:00, four days later.
                RepeatWeeklyOnFriday(link, "btnCancel");
                linkAfterCancel = link.Text;
                daysAfterCancel = Field<Task>(f, "task").RepeatDaysOfWeek;
                RepeatWeeklyOnFriday(link, "btnOk");
            }))
            {
                Assert.True(handler.OpenTaskById(task.Id));
            }

            Assert.Equal(Polenter.DesktopReminder.Properties.Resources.Scheduled_Once, linkAfterCancel);
            Assert.Equal(DaysOfWeek.Nothing, daysAfterCancel);
            var stored = Stored(sync, task.Id);
            Assert.True(stored.IsRepeated);
            Assert.Equal(TimeUnit.Week, stored.RepeatInterval);
            Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Friday, stored.RepeatDaysOfWeek);
            Assert.Equal(new DateTime(2030, 1, 11, 10, 0, 0), TaskScheduleHelpers.FindNextOccurrence(stored, stored.StartTime));
        }

        /// <summary>
        /// DeleteTask on a task that does not repeat removes it, so Stored finds nothing.
        /// </summary>
        [Fact]
        public void MarkingAOneTimeTaskDoneDeletesIt()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { });

            Assert.True(handler.DeleteTask(task));

            Assert.Null(Stored(sync, task.Id));
        }

        /// <summary>
        /// A weekly task is not removed but moved on by one week. The start goes from Monday 10:00
        /// to the next Monday at 10:00, and the 9:45 alarm moves by the same seven days.
        /// </summary>
        [Fact]
        public void MarkingAWeeklyTaskDoneMovesItAndItsAlarmToTheNextWeek()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t =>
            {
                t.AlarmTime = new DateTime(2030, 1, 7, 9, 45, 0);
                t.IsRepeated = true;
                t.RepeatInterval = TimeUnit.Week;
            });

            Assert.True(handler.DeleteTask(task));

            var stored = Stored(sync, task.Id);
            Assert.Equal(new DateTime(2030, 1, 14, 10, 0, 0), stored.StartTime);
            Assert.Equal(new DateTime(2030, 1, 14, 9, 45, 0), stored.AlarmTime);
        }

        [Fact]
        public void DeletingSeveralTasksAfterYesRemovesExactlyThem()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var first = Seed(sync, t => { });
            var second = Seed(sync, t => { });
            var kept = Seed(sync, t => { });

            // The Yes answer confirms the deletion; only the two passed tasks go, leaving kept as
            // the single stored task.
            using (new MessageBoxAnswer(DialogResult.Yes))
            {
                handler.DeleteTasks(new[] { first, second });
            }

            Assert.Equal(new[] { kept.Id }, sync.Tasks.Select(t => t.Id).ToArray());
        }

        [Fact]
        public void DeletingTasksAnsweredNoKeepsThem()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var task = Seed(sync, t => { });

            // Answered shows that a confirmation was asked; after the No answer the task stays
            // stored.
            using (var answer = new MessageBoxAnswer(DialogResult.No))
            {
                handler.DeleteTasks(new[] { task });
                Assert.True(answer.Answered);
            }

            Assert.NotNull(Stored(sync, task.Id));
        }

        [Fact]
        public void CategoryAndNoteMenusSetTheSelectedTasksLabelAndNote()
        {
            SyncManager sync;
            var handler = OpenHandler(out sync);
            var tasks = new[] { Seed(sync, t => { }), Seed(sync, t => { }) };
            var note = SeedNote(sync, "Shopping");

            // Both calls must report success, and every stored task, here exactly the two seeded
            // ones, ends with label 5 and the note's title.
            Assert.True(handler.SetTasksLabel(tasks, 5));
            Assert.True(handler.SetTasksNote(tasks, note.Id));

            Assert.All(sync.Tasks, t => Assert.Equal(5, t.LabelId));
            Assert.All(sync.Tasks, t => Assert.Equal("Shopping", t.NoteTitle));
        }

        // 2030-01-07 is a Monday.
        [Theory]
        [InlineData(TimeUnit.Day, 1, DaysOfWeek.Nothing, "2030-01-07 10:00", "2030-01-08 10:00")]
        [InlineData(TimeUnit.Week, 1, DaysOfWeek.Monday | DaysOfWeek.Thursday, "2030-01-07 10:00", "2030-01-10 10:00")]
        [InlineData(TimeUnit.Month, 1, DaysOfWeek.Nothing, "2030-01-31 10:00", "2030-02-28 10:00")]
        [InlineData(TimeUnit.Year, 1, DaysOfWeek.Nothing, "2030-03-15 10:00", "2031-03-15 10:00")]
        [InlineData(TimeUnit.Week, 2, DaysOfWeek.Nothing, "2030-01-07 10:00", "2030-01-21 10:00")]
        public void NextOccurrenceFollowsTheRepeatRule(TimeUnit unit, int frequency, DaysOfWeek days, string start, string expected)
        {
            // The cases trace as follows. Daily gives the next day. Weekly with Monday and
            // Thursday from a Monday gives that Thursday. Monthly from the 31st of January lands
            // on February's last day, the 28th. Yearly gives the same day a year on. Every 2 weeks
            // with no weekdays gives 14 days later. Every case keeps the 10:00 time.
            var sync = TestApp.OpenNewDatabase();
            var task = Seed(sync, t =>
            {
                t.StartTime = DateTime.Parse(start);
                t.IsRepeated = true;
                t.RepeatInterval = unit;
                t.RepeatFrequency = frequency;
                t.RepeatDaysOfWeek = days;
            });

            Assert.Equal(DateTime.Parse(expected), TaskScheduleHelpers.FindNextOccurrence(task, task.StartTime));
        }

        [Fact]
        public void NextOccurrenceOfAOneTimeTaskIsNone()
        {
            var sync = TestApp.OpenNewDatabase();
            var task = Seed(sync, t => { });

            // A task that does not repeat has no next occurrence, which is reported as
            // DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, TaskScheduleHelpers.FindNextOccurrence(task, task.StartTime));
        }
    }
}
