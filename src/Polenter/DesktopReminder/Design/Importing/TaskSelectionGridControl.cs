using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Model;
using TaskScheduling;

namespace Polenter.DesktopReminder.Design.Importing
{
    /// <summary>
    /// The tasks offered for import, each with a check box; all are checked at first.
    /// </summary>
    public class TaskSelectionGridControl : XtraUserControl
    {
        private readonly CheckedListBox taskList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, FormattingEnabled = true };

        public TaskSelectionGridControl()
        {
            // Each row names its task by date and text.
            taskList.Format += (s, e) => e.Value = ((Task)e.ListItem).StartDateAsText + "  " + TaskScheduleHelpers.GetTaskText((Task)e.ListItem);
            Controls.Add(taskList);
        }

        public int TaskCount
        {
            get { return taskList.Items.Count; }
        }

        public void LoadTasks(IEnumerable<Task> tasks)
        {
            taskList.Items.Clear();
            foreach (Task task in tasks)
            {
                taskList.Items.Add(task, true);
            }
        }

        public List<Task> GetCheckedTasks()
        {
            return taskList.CheckedItems.Cast<Task>().ToList();
        }
    }
}
