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
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using Xunit;
using static Reminder.Tests.Members;

namespace Reminder.Tests
{
    public class TaskListTests
    {

        /// <summary>
        /// The editor that the ribbon shows for a bar edit item.
        /// </summary>
        private static TextEdit EditorOf(Control parent, BarEditItem item)
        {
            foreach (Control child in parent.Controls)
            {
                var strip = child as ToolStrip;
                if (strip != null)
                    foreach (var host in strip.Items.OfType<ToolStripControlHost>())
                        if (host.Tag is BarItemLink && ((BarItemLink) host.Tag).Item == item)
                            return (TextEdit) host.Control;
                var found = EditorOf(child, item);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Opens the main form on a database holding tasks in two categories.
        /// </summary>
        private static DesktopReminderMainRibbonForm OpenMainForm(out Task dentist)
        {
            TestApp.RegisterServices();
            var sync = AppServices.Instance.GetService<SyncManager>();
            var path = TestApp.NewDatabasePath();
            sync.Initialize(path);
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer(), new IDisposable[0]))
            {
                new Task(unitOfWork) { Text = "Dentist", StartTime = new DateTime(2030, 1, 7, 10, 0, 0), LabelId = 2 };
                new Task(unitOfWork) { Text = "Garden", StartTime = new DateTime(2030, 1, 8, 10, 0, 0), LabelId = 1 };
                new Task(unitOfWork) { Text = "Invoice", StartTime = new DateTime(2030, 1, 9, 10, 0, 0), LabelId = 2 };
                sync.SaveUnitOfWork(unitOfWork);
            }
            Settings.Default.CurrentDatabaseFilename = path;
            var form = new DesktopReminderMainRibbonForm();
            form.Show();
            Application.DoEvents();
            dentist = sync.Tasks.Single(t => t.Text == "Dentist");
            return form;
        }

        [Fact]
        public void TheSearchBoxFiltersTheListAndTheSelectionIsTheFocusedRow()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;
            var grid = Field<GridView>(tasks, "tasksGridView");
            var searchBox = EditorOf(form.Ribbon, Field<BarEditItem>(tasks, "_searchBarEditItem"));

            Assert.Equal(3, grid.RowCount);
            searchBox.EditValue = "dent";
            Application.DoEvents();
            Assert.Equal(1, grid.RowCount);
            Assert.Same(dentist, grid.GetRow(0));

            tasks.SetSelectedTasks(new[] { dentist });
            Assert.Equal(new[] { dentist }, tasks.GetSelectedTasks());
            form.Hide();
        }

        [Fact]
        public void GroupingByCategoryKeepsEachCategorysRowsTogether()
        {
            Task dentist;
            var form = OpenMainForm(out dentist);
            var tasks = SharedState.TasksXtraUserControl;
            var grid = Field<GridView>(tasks, "tasksGridView");

            Field<TaskListControl>(tasks, "_taskListControl").ApplyGroupingSetting("colLabelId");
            Application.DoEvents();

            Assert.Equal(1, grid.GroupCount);
            var labels = Enumerable.Range(0, grid.RowCount).Select(i => ((Task) grid.GetRow(i)).LabelId).ToArray();
            var changes = Enumerable.Range(1, labels.Length - 1).Count(i => labels[i] != labels[i - 1]);
            Assert.Equal(labels.Distinct().Count() - 1, changes);
            form.Hide();
        }
    }
}
