using System;
using Polenter.DesktopReminder.Model;

namespace TaskSelection
{
    /// <summary>
    /// The tasks selected in the active view.
    /// </summary>
    public interface ITaskSelection
    {
        Task[] GetSelectedTasks();

        void SetSelectedTasks(Task[] tasks);

        event EventHandler SelectedTasksChanged;
    }
}
