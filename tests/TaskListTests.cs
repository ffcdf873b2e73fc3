/*
 * UI tests for the task list in the main ribbon form. Each test opens the form on a fresh database
 * seeded with three tasks and reaches the list's grid, columns and ribbon items by name through
 * Field and ViewOf. It then drives them as a user would, through search text, grouping, sorting,
 * clicks and keys, and checks the grid rows or the stored tasks. Application.DoEvents after a step
 * lets the form handle pending messages before the assertions read its state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ae;
using DevExpress.Data;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so opened holds at
    /// most the form that this one test opened.
    /// </summary>
    public class TaskListTests : IDisposable
    {
        private DesktopReminderMainRibbonForm opened;

        /// <summary>
        /// The strip item that the ribbon shows for a bar item.
        /// </summary>
        private static ToolStripItem ViewOf(Control parent, BarItem item)
        {
            // Depth-first walk of the control tree. Each ToolStrip is searched for an item whose
            // Tag is a link to the bar item, and every child is then searched in turn, strips
            // included. The first match wins, and null means none anywhere below parent.
            foreach (Control child in parent.Controls)
            {
                var strip = child as ToolStrip;
                if (strip != null)
                    foreach (ToolStripItem view in strip.Items)
                        if (view.Tag is BarItemLink && ((BarItemLink) view.Tag).Item == item)
                            return view;
                var found = ViewOf(child, item);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Opens the main form on a database holding tasks in two categories.
        /// </summary>
        private DesktopReminderMainRibbonForm OpenMainForm(out Task dentist)
        {
            // Services are registered before the SyncManager is fetched from AppServices.
            TestApp.RegisterServices();
            var sync = AppServices.Instance.GetService<SyncManager>();
            var path = TestApp.NewDatabasePath();
            // A new database path on every call means each test starts with only the three tasks
            // below.
            sync.Initialize(path);
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer(), new IDisposable[0]))
            {
                // The starts fall on 7, 8 and 9 January 2030 at 9:00, 11:00 and 10:00, with labels
                // 2, 1 and 2, so Dentist and Invoice share a category. The sorting and grouping
                // tests rely on exactly these values.
                new Task(unitOfWork) { Text = "Dentist", StartTime = new DateTime(2030, 1, 7, 9, 0, 0), IsTimeOfDayDefined = true, LabelId = 2 };
                new Task(unitOfWork) { Text = "Garden", StartTime = new DateTime(2030, 1, 8, 11, 0, 0), IsTimeOfDayDefined = true, LabelId = 1 };
                new Task(unitOfWork) { Text = "Invoice", StartTime = new DateTime(2030, 1, 9, 10, 0, 0), IsTimeOfDayDefined = true, LabelId = 2 };
                sync.SaveUnitOfWork(unitOfWork);
            }
            // Pointing this setting at the new file is what makes the form open this database.
            Settings.Default.CurrentDatabaseFilename = path;
            // The form is stored in opened before Show, so Dispose closes it even if a later step
            // throws.
            var form = opened = new DesktopReminderMainRibbonForm();
            form.Show();
            Application.DoEvents();
            // Dentist is taken from the sync manager's tasks so tests can compare grid rows with
            // it by reference.
            dentist = sync.Tasks.Single(t => t.Text == "Dentist");
            return form;
        }

        public void Dispose()
        {
            // This is null when the test failed before OpenMainForm created a form.
            if (opened != null)
                TestApp.CloseMainForm(opened);
        }

        [Fact]
        public void TheSearchBoxFiltersTheListAndTheSelectionIsTheFocusedRow()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;
            var grid = Field<GridView>(tasks, "tasksGridView");
            // The search box is the editor hosted in the strip item that the ribbon shows for
            // _searchBarEditItem, so the text goes where a user would type it.
            var searchBox = (TextEdit) ((ToolStripControlHost) ViewOf(form.Ribbon, Field<BarEditItem>(tasks, "_searchBarEditItem"))).Control;

            Assert.Equal(3, grid.RowCount);
            // "dent" matches only Dentist among Dentist, Garden and Invoice.
            searchBox.EditValue = "dent";
            Application.DoEvents();
            Assert.Equal(1, grid.RowCount);
            Assert.Same(dentist, grid.GetRow(0));

            // The selection set through the control must come back unchanged, with Dentist the
            // only row left.
            tasks.SetSelectedTasks(new[] { dentist });
            Assert.Equal(new[] { dentist }, tasks.GetSelectedTasks());
        }

        [Fact]
        public void GroupingByCategoryKeepsEachCategorysRowsTogether()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;
            var grid = Field<GridView>(tasks, "tasksGridView");

            // Grouping by colLabelId splits the labels 2, 1 and 2 into two groups.
            Field<TaskListControl>(tasks, "_taskListControl").ApplyGroupingSetting("colLabelId");
            Application.DoEvents();

            Assert.Equal(1, grid.GroupCount);
            // Each category whose rows stay together adds exactly one change between neighbours,
            // so changes must equal the distinct labels minus one. For example, 1, 2, 2 gives one
            // change for two labels, while 2, 1, 2 would give two.
            var labels = Enumerable.Range(0, grid.RowCount).Select(i => ((Task) grid.GetRow(i)).LabelId).ToArray();
            var changes = Enumerable.Range(1, labels.Length - 1).Count(i => labels[i] != labels[i - 1]);
            Assert.Equal(labels.Distinct().Count() - 1, changes);
        }

        /// <summary>
        /// The tasks' texts, top to bottom, once the list is sorted down by this column alone.
        /// </summary>
        private static string[] SortedDescending(GridView grid, GridColumn column)
        {
            // Clearing every column first leaves the chosen one as the only sort key, so a sort
            // from an earlier call in the same test cannot act as a tie-breaker.
            foreach (GridColumn other in grid.Columns) other.SortOrder = ColumnSortOrder.None;
            column.SortOrder = ColumnSortOrder.Descending;
            return Enumerable.Range(0, grid.RowCount).Select(i => ((Task) grid.GetRow(i)).Text).ToArray();
        }

        [Fact]
        public void TheDateColumnsShowTheTasksValuesAndEachSortsAsItMeans()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var grid = Field<GridView>(SharedState.TasksXtraUserControl, "tasksGridView");
            var list = Field<TaskListControl>(SharedState.TasksXtraUserControl, "_taskListControl");
            Func<string, GridColumn> column = name => Field<GridColumn>(list, name);

            // Dentist, on Monday 7 January 2030 at 9:00, is the first row before any sort, and it
            // yields the expected texts below.
            Assert.Same(dentist, grid.GetRow(0));
            var shown = new[] { "colStartDayOfWeek", "colStartTimeOfDay", "colWeekNumber", "colYear", "colMonth" }.Select(c => grid.GetRowCellDisplayText(0, column(c)));
            // The day name and time come from the current culture, so these expectations follow
            // whatever culture the test runs under.
            Assert.Equal(new[] { CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(DayOfWeek.Monday), new DateTime(2030, 1, 7, 9, 0, 0).ToShortTimeString(), "2", "2030", "1" }, shown);
            Assert.EndsWith(" " + Resources.Days, grid.GetRowCellDisplayText(0, column("colTimeToStartTask")));
            // Descending by weekday (Wed, Tue, Mon), date (9, 8, 7), text (reverse alphabetical)
            // or time to start (later is further away), every one of these columns gives Invoice,
            // Garden, Dentist.
            foreach (var name in new[] { "colStartDayOfWeek", "colStartDate", "colText", "colTimeToStartTask" })
                Assert.Equal(new[] { "Invoice", "Garden", "Dentist" }, SortedDescending(grid, column(name)));
            // By clock time alone the order is 11:00 Garden, 10:00 Invoice, 9:00 Dentist. This
            // differs from date order, so the column must sort by time of day, not by the full
            // start.
            Assert.Equal(new[] { "Garden", "Invoice", "Dentist" }, SortedDescending(grid, column("colStartTimeOfDay")));
        }

        [Fact]
        public void AWidthGivenToAShownColumnStaysAfterTheListIsLaidOutAndReachesTheColumn()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var text = Field<GridColumn>(Field<TaskListControl>(SharedState.TasksXtraUserControl, "_taskListControl"), "colText");
            // Single requires exactly one DataGridView inside the grid control, and the next line
            // one column tagged with colText; otherwise the test throws.
            var grid = Field<GridView>(SharedState.TasksXtraUserControl, "tasksGridView").GridControl.Controls.OfType<DataGridView>().Single();
            var shown = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.Tag == text);

            var widened = shown.Width + 60;
            shown.Width = widened;
            // A forced layout pass checks that laying out the list does not reset the width.
            grid.PerformLayout();

            Assert.Equal(widened, shown.Width);
            // The new width must also be written back to the colText column itself.
            Assert.Equal(widened, text.Width);
        }

        [Fact]
        public void GroupingInFreeModeBringsTheProDialogAtTheLicenceCheckAfterATabChangeAndIsRemoved()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;

            // The answer closes ActivateProForm if it appears, and Answered records whether it
            // did.
            using (var answer = new DialogAnswer<ActivateProForm>(f => f.Close()))
            {
                Field<TaskListControl>(tasks, "_taskListControl").ApplyGroupingSetting("colLabelId");
                // The tab change to the notepad page, then a refresh tick, are the steps after
                // which the pro dialog is expected.
                Field<XtraTabControl>(form, "tabControl").SelectedTabPage = Field<XtraTabPage>(form, "notepadTabPage");
                // OnRefreshTick is private, so it is invoked by reflection with the tick timer as
                // sender, as the timer itself would call it.
                form.GetType().GetMethod("OnRefreshTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Field<Timer>(form, "tickTimer"), EventArgs.Empty });
                Assert.True(answer.Answered);
            }

            // Once the dialog has been closed, the grouping must be gone.
            Assert.Equal(0, Field<GridView>(tasks, "tasksGridView").GroupCount);
        }

        [Fact]
        public void AClickOnAddTaskOpensOneEditor()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            // The add-task button is a split button in the ribbon strip. Its tab page is selected
            // first so the strip is visible and can take the click.
            var button = (ToolStripSplitButton) ViewOf(form.Ribbon, Field<BarItem>(SharedState.TasksXtraUserControl, "_buttonAddTask"));
            ((TabControl) button.Owner.Parent.Parent).SelectedTab = (TabPage) button.Owner.Parent;
            Application.DoEvents();
            var editors = new System.Collections.Generic.List<Form>();
            // The timer fires every 50 ms while the click is being handled. Each visible editor
            // not seen before is recorded once, given notes and closed.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var editor = Application.OpenForms.OfType<TaskEditXtraForm>().FirstOrDefault(f => f.Visible && !editors.Contains(f));
                    if (editor == null) return;
                    editors.Add(editor);
                    Field<MemoEdit>(editor, "notesMemo").Text = "Buy milk";
                    Field<SimpleButton>(editor, "closeButton").PerformClick();
                };
                timer.Start();
                var bounds = button.ButtonBounds;
                // Clicking the middle of ButtonBounds hits the main part of the split button, not
                // its drop-down arrow.
                Mouse.Click(button.Owner, new System.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
            }

            // Exactly one editor and exactly one saved task with these notes show that one click
            // made one task.
            Assert.Single(editors);
            Assert.Single(AppServices.Instance.GetService<SyncManager>().Tasks, t => t.Text == "Buy milk");
        }

        [Fact]
        public void SpaceInTheListOpensTheSelectedTaskThroughTheEditButtonsMenu()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;
            // Dentist is selected first so Space has a task to open.
            tasks.SetSelectedTasks(new[] { dentist });
            var grid = Field<GridView>(tasks, "tasksGridView").GridControl.Controls.OfType<DataGridView>().Single();
            // A Space key message aimed at the grid's window handle.
            var key = Message.Create(grid.Handle, 0x100, (IntPtr) Keys.Space, IntPtr.Zero);
            string shown = null;
            using (var answer = new DialogAnswer<TaskEditXtraForm>(f =>
            {
                shown = Field<MemoEdit>(f, "notesMemo").Text;
                Field<SimpleButton>(f, "closeButton").PerformClick();
            }))
            {
                // PreProcessMessage passes the key to the grid before normal dispatch, and the
                // editor it opens must have been read and closed by the time the call returns.
                grid.PreProcessMessage(ref key);
                Assert.True(answer.Answered);
            }

            // The notes box showing Dentist ties the opened editor to the selected task.
            Assert.Equal("Dentist", shown);
        }
    }
}
