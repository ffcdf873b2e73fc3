using System;
using Polenter.DesktopReminder.Model;

namespace TaskActions
{
    /// <summary>
    /// Opens, moves and closes the reminder pop-ups of due tasks.
    /// </summary>
    internal interface ITaskCommands
    {
        void ScheduleTask(Task task);

        void SetDate(DateTime date);

        void ClearAll();
    }
}
