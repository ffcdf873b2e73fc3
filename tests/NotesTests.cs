/*
 * Drives the notepad tab of the main ribbon form through its real controls. OpenNotepad seeds a
 * new database, opens the form and switches to the notepad tab, and helpers reach named controls
 * and bar items to click them. Results are checked in a fresh unit of work, so only what was
 * actually saved counts, while editors that are still open are found through the notepad. Modal
 * prompts are answered by DialogAnswer, or by MessageBoxAnswer armed before the click that raises
 * them. Dispose closes every open editor, answering No to its save prompt, then closes the main
 * form.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ae;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Design.Notepad;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using Xunit;
using static Reminder.Tests.Members;
using Task = Polenter.DesktopReminder.Model.Task;

namespace Reminder.Tests
{
    public class NotesTests : IDisposable
    {
        private DesktopReminderMainRibbonForm form;
        private NotepadXtraUserControl notepad;
        private SyncManager sync;


        /// <summary>
        /// Takes the BarItem held in the owner's member of this name and clicks it as a user would.
        /// </summary>
        private static void Click(object owner, string item)
        {
            Field<BarItem>(owner, item).PerformClick();
        }

        /// <summary>
        /// Opens a new database holding what seed stores, then the main form on its notepad tab.
        /// </summary>
        private void OpenNotepad(Action<UnitOfWork> seed = null)
        {
            // Services are registered first so that the SyncManager fetched next, and the form
            // built below, can be resolved.
            TestApp.RegisterServices();
            sync = AppServices.Instance.GetService<SyncManager>();
            var path = TestApp.NewDatabasePath();
            sync.Initialize(path);
            // Seed data is saved before the form is created, so the note list loads it.
            if (seed != null)
                using (var uow = new UnitOfWork(sync.GetDataLayer()))
                {
                    seed(uow);
                    sync.SaveUnitOfWork(uow);
                }
            // The new path is stored as the current database before the form is built.
            Settings.Default.CurrentDatabaseFilename = path;
            form = new DesktopReminderMainRibbonForm();
            form.Show();
            // DoEvents after Show, and again after the tab switch, lets pending load and
            // activation handlers run before the notepad control is taken from SharedState.
            Application.DoEvents();
            var tabs = Field<DevExpress.XtraTab.XtraTabControl>(form, "tabControl");
            tabs.SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "notepadTabPage");
            Application.DoEvents();
            notepad = SharedState.NotepadXtraUserControl;
        }

        private static Note AddNote(UnitOfWork uow, string title, string content = "")
        {
            return new Note(uow) { Title = title, Content = content };
        }

        private static Task AddTask(UnitOfWork uow, Note note, string text)
        {
            // A start time of today gives the task the Today status that the list test expects.
            return new Task(uow) { Text = text, Note = note, StartTime = DateTime.Today };
        }

        private NoteListXtraUserControl NoteList
        {
            get { return Field<NoteListXtraUserControl>(notepad, "noteListXtraUserControl"); }
        }

        /// <summary>
        /// Selects the note with this title in the list and opens it with the Open button.
        /// </summary>
        private EditNoteXtraForm Open(string title)
        {
            // Selects by the note's id, found by title in the store; Single throws if the title is
            // missing or repeated.
            NoteList.SelectNoteById(sync.GetNotes().Single(n => n.Title == title).Id);
            Click(notepad, "barButtonItemCopy");
            // The returned editor is the only open one showing this title.
            return notepad.GetOpenForms().Single(f => f.Note.Title == title);
        }

        private UnitOfWork Stored()
        {
            // A new unit of work sees only stored data, not the objects still being edited;
            // callers dispose it.
            return new UnitOfWork(sync.GetDataLayer());
        }

        public void Dispose()
        {
            // Each editor is closed with a No answer ready, so a save prompt neither blocks the
            // test nor saves its edits.
            if (notepad != null)
                foreach (var editor in notepad.GetOpenForms())
                    using (new MessageBoxAnswer(DialogResult.No))
                        editor.Close();
            if (form != null)
                TestApp.CloseMainForm(form);
        }

        [Fact]
        public void ANotesTitleAndTextAreSavedAndReadBack()
        {
            OpenNotepad();

            // Add opens exactly one new editor; Save and Close must both store the note and close
            // that editor.
            Click(notepad, "barButtonItemAdd");
            var editor = notepad.GetOpenForms().Single();
            Field<TextEdit>(editor, "titleTextEdit").Text = "Shopping";
            Field<MemoEdit>(editor, "contentMemoEdit").Text = "Milk";
            Click(editor, "btnSaveAndClose");

            Assert.Empty(notepad.GetOpenForms());
            using (var uow = Stored())
            {
                var note = uow.Query<Note>().Single();
                Assert.Equal("Shopping", note.Title);
                Assert.Equal("Milk", note.Content);
            }
        }

        [Fact]
        public void ATaskAddedInsideANoteReachesTheDatabaseOnlyWhenTheNoteIsSaved()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            var editor = Open("Work");

            // The task dialog gets its text in notesMemo and closes with OK, which adds the task
            // to the note's editor only.
            using (new DialogAnswer<TaskEditXtraForm>(f =>
            {
                Field<MemoEdit>(f, "notesMemo").Text = "Call Bob";
                f.DialogResult = DialogResult.OK;
            }))
                Click(editor, "btnAddTask");

            // Before the note is saved the database holds no task; btnSave then stores the task,
            // linked to the note.
            using (var uow = Stored())
                Assert.Empty(uow.Query<Task>());
            Click(editor, "btnSave");
            using (var uow = Stored())
            {
                var task = uow.Query<Task>().Single();
                Assert.Equal("Call Bob", task.Text);
                Assert.Equal("Work", task.Note.Title);
            }
        }

        [Fact]
        public void ANotesTaskListShowsTheStatusAndTimeLeftOfTheMainList()
        {
            OpenNotepad(uow => AddTask(uow, AddNote(uow, "Work"), "Call Bob"));
            var grid = Field<TaskListControl>(Open("Work"), "taskListControl").GetGridView();

            // The row in the note's task grid must show the same status and time-left text as the
            // same task in the main list.
            var shown = (Task) grid.GetRow(0);
            Assert.Equal(TaskStatus.Today, sync.Tasks.Single().Context_Status);
            Assert.Equal(TaskStatus.Today, shown.Context_Status);
            Assert.Equal(sync.Tasks.Single().Context_TimeToStartTaskAsText, shown.Context_TimeToStartTaskAsText);
        }

        [Fact]
        public void DeletingANoteUnlinksItsTasks()
        {
            OpenNotepad(uow => AddTask(uow, AddNote(uow, "Work"), "Call Bob"));
            NoteList.SelectNoteById(sync.GetNotes().Single().Id);

            // The delete confirmation is answered Yes; Answered proves that a prompt was shown.
            using (var answer = new MessageBoxAnswer(DialogResult.Yes))
            {
                Click(notepad, "barButtonItemDelete");
                Assert.True(answer.Answered);
            }

            using (var uow = Stored())
            {
                Assert.Empty(uow.Query<Note>());
                // The task survives with its Note link cleared.
                Assert.Null(uow.Query<Task>().Single().Note);
            }
        }

        [Fact]
        public void ASixthNoteForAFreeUserOpensTheProDialogInstead()
        {
            // With five notes seeded, Add is expected to show the activation form instead of an
            // editor. The form is closed, and no editor must open.
            OpenNotepad(uow => { for (int i = 1; i <= 5; i++) AddNote(uow, "Note " + i); });

            using (var answer = new DialogAnswer<ActivateProForm>(f => f.Close()))
            {
                Click(notepad, "barButtonItemAdd");
                Assert.True(answer.Answered);
            }

            Assert.Empty(notepad.GetOpenForms());
        }

        [Fact]
        public void ClosingAnEditedNoteAsksCancelKeepsItOpenAndYesSavesIt()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            var editor = Open("Work");
            Field<TextEdit>(editor, "titleTextEdit").Text = "Job";

            // Cancel on the save prompt keeps the editor open; Yes then saves the new title and
            // closes it.
            using (new MessageBoxAnswer(DialogResult.Cancel))
                editor.Close();
            Assert.Single(notepad.GetOpenForms());
            using (new MessageBoxAnswer(DialogResult.Yes))
                editor.Close();

            Assert.Empty(notepad.GetOpenForms());
            using (var uow = Stored())
                Assert.Equal("Job", uow.Query<Note>().Single().Title);
        }

        [Fact]
        public void ConfirmSaveNotesCancelKeepsTheEditorsAndNoClosesThemWithoutSaving()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            var editor = Open("Work");
            Field<TextEdit>(editor, "titleTextEdit").Text = "Job";

            // Cancel in the save-changes list makes ConfirmSaveNotes return false and leaves the
            // editor open.
            using (new DialogAnswer<SaveChangesXtraForm>(f => Field<SimpleButton>(f, "btnCancel").PerformClick()))
                Assert.False(form.ConfirmSaveNotes());
            Assert.Single(notepad.GetOpenForms());
            // The message box answerer only watches here. No must close the editor without any
            // further prompt, so Answered stays false and the stored title stays Work.
            using (var question = new MessageBoxAnswer(DialogResult.Cancel))
            using (new DialogAnswer<SaveChangesXtraForm>(f => Field<SimpleButton>(f, "btnNo").PerformClick()))
            {
                Assert.True(form.ConfirmSaveNotes());
                Assert.False(question.Answered);
            }

            Assert.Empty(notepad.GetOpenForms());
            using (var uow = Stored())
                Assert.Equal("Work", uow.Query<Note>().Single().Title);
        }

        [Fact]
        public void ConfirmSaveNotesYesSavesEveryListedNoteAndClosesItsEditor()
        {
            OpenNotepad(uow => { AddNote(uow, "Work"); AddNote(uow, "Home"); });
            Field<MemoEdit>(Open("Work"), "contentMemoEdit").Text = "Report";
            Field<MemoEdit>(Open("Home"), "contentMemoEdit").Text = "Paint";

            // Yes saves both edited notes and closes both editors; the stored contents, sorted,
            // are Paint and Report.
            using (new DialogAnswer<SaveChangesXtraForm>(f => Field<SimpleButton>(f, "btnYes").PerformClick()))
                Assert.True(form.ConfirmSaveNotes());

            Assert.Empty(notepad.GetOpenForms());
            using (var uow = Stored())
                Assert.Equal(new[] { "Paint", "Report" }, uow.Query<Note>().Select(n => n.Content).OrderBy(c => c));
        }

        [Fact]
        public void ATaskDeletedInsideANoteLeavesTheDatabaseOnlyWhenTheNoteIsSaved()
        {
            OpenNotepad(uow => AddTask(uow, AddNote(uow, "Work"), "Call Bob"));
            var editor = Open("Work");
            var tasks = Field<TaskListControl>(editor, "taskListControl");
            // The first row's task is selected by its id; the Yes answer confirms the removal
            // inside the editor only.
            tasks.SelectTasks(tasks.GetTaskAtRow(0).Id);

            using (new MessageBoxAnswer(DialogResult.Yes))
                Click(editor, "btnDeleteTask");

            using (var uow = Stored())
                Assert.Single(uow.Query<Task>());
            Click(editor, "btnSave");
            using (var uow = Stored())
                Assert.Empty(uow.Query<Task>());
        }

        [Fact]
        public void FindNextAndPreviousWrapAroundTheMatches()
        {
            // Matches of ab start at 0, 5 and 10. Entering the search selects the first one (start
            // 0, length 2). Two Next clicks reach 10, a third wraps to 0, and Previous wraps back
            // to 10.
            OpenNotepad(uow => AddNote(uow, "Work", "ab x ab y ab"));
            var editor = Open("Work");
            var content = Field<MemoEdit>(editor, "contentMemoEdit");

            Field<BarEditItem>(editor, "findEditItem").EditValue = "ab";
            Assert.Equal(0, content.SelectionStart);
            Assert.Equal(2, content.SelectionLength);
            Click(editor, "btnFindNext");
            Click(editor, "btnFindNext");
            Assert.Equal(10, content.SelectionStart);
            Click(editor, "btnFindNext");
            Assert.Equal(0, content.SelectionStart);
            Click(editor, "btnFindPrevious");
            Assert.Equal(10, content.SelectionStart);
        }

        [Fact]
        public void TimeAndDateInsertedAfterTextStartOnLinesOfTheirOwn()
        {
            OpenNotepad(uow => AddNote(uow, "Work", "ab"));
            var editor = Open("Work");
            var content = Field<MemoEdit>(editor, "contentMemoEdit");
            // The caret is placed after ab so both inserts go at the end of the text.
            content.SelectionStart = content.Text.Length;

            Click(editor, "btnInsertTime");
            Click(editor, "btnInsertDate");

            // Each insert starts a line of its own: ab, then the time, then today's short date.
            var lines = content.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(3, lines.Length);
            Assert.Equal("ab", lines[0]);
            Assert.Equal(DateTime.Now.ToShortDateString(), lines[2]);
        }

        [Fact]
        public void TheEditedSeparatorLineIsTheOneInserted()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            var editor = Open("Work");
            var before = Settings.Default.SeparatorLine;
            // The setting is restored and saved in finally, so later tests see the previous
            // separator.
            try
            {
                using (new DialogAnswer<EditSeparatorLineXtraForm>(f =>
                {
                    Field<TextEdit>(f, "separatorTextEdit").Text = "=====";
                    f.DialogResult = DialogResult.OK;
                }))
                    Click(editor, "btnEditSeparator");
                Click(editor, "btnInsertSeparator");

                Assert.Equal("=====", Settings.Default.SeparatorLine);
                // Inserted into an empty note, the separator sits between two line breaks.
                Assert.Equal(Environment.NewLine + "=====" + Environment.NewLine, Field<MemoEdit>(editor, "contentMemoEdit").Text);
            }
            finally
            {
                Settings.Default.SeparatorLine = before;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void TheFilterNarrowsTheNoteListUntilItIsCleared()
        {
            OpenNotepad(uow => { AddNote(uow, "Work"); AddNote(uow, "Home"); });
            var view = (GridView) NoteList.GetGridControl().MainView;

            // Hom matches only Home, which leaves one row; the filter button clears the filter
            // back to two rows.
            Field<BarEditItem>(notepad, "barEditItemFilter").EditValue = "Hom";
            Assert.Equal(1, view.RowCount);
            Click(notepad, "barButtonItemFilter");
            Assert.Equal(2, view.RowCount);
        }

        [Fact]
        public void EnterOpensTheFocusedNoteWhileThePointerIsOffItsRow()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            NoteList.SelectNoteById(sync.GetNotes().Single().Id);
            var grid = NoteList.GetGridControl().Controls.OfType<DataGridView>().Single();
            // The pointer is moved near the grid's lower right corner, away from the single row at
            // the top. Enter must therefore act on the focused row, not on the one under the
            // pointer.
            Cursor.Position = grid.PointToScreen(new System.Drawing.Point(grid.Width - 2, grid.Height - 2));

            // 0x100 is the Windows key-down message; PreProcessMessage passes it to the grid's key
            // handling as a real Enter press would.
            var key = Message.Create(grid.Handle, 0x100, (IntPtr) Keys.Enter, IntPtr.Zero);
            grid.PreProcessMessage(ref key);

            Assert.Single(notepad.GetOpenForms(), f => f.Note.Title == "Work");
        }

        [Fact]
        public void ATaskMarkedDoneWritesItsSummaryIntoItsNote()
        {
            OpenNotepad(uow => AddTask(uow, AddNote(uow, "Work"), "Call Bob"));

            // DeleteTask on a task that belongs to a note is expected to open that note and write
            // the task text, "was done on" and today's short date into it.
            SharedState.GetAppSettings().DeleteTask(sync.Tasks.Single());

            var content = Field<MemoEdit>(notepad.GetOpenForms().Single(), "contentMemoEdit");
            Assert.Equal("Call Bob was done on " + DateTime.Now.ToShortDateString(), content.Text);
        }

        [Fact]
        public void OpeningAnOpenNoteAgainKeepsOneWindow()
        {
            OpenNotepad(uow => AddNote(uow, "Work"));
            var editor = Open("Work");

            // Opening the same note again must return the editor already shown.
            Assert.Same(editor, Open("Work"));
        }

        /// <summary>
        /// Answers the next message box (a MessageBox form under Mono) while the code waits for it.
        /// </summary>
        private sealed class MessageBoxAnswer : IDisposable
        {
            /// <summary>
            /// Polls every 50 ms on the UI thread for a visible message box form.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };
            public bool Answered { get; private set; }

            public MessageBoxAnswer(DialogResult result)
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    // Answered makes the answer fire only once; tests also read it to learn
                    // whether any box appeared.
                    if (box == null || Answered) return;
                    Answered = true;
                    timer.Stop();
                    // Setting DialogResult closes the modal box with this result.
                    box.DialogResult = result;
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}
