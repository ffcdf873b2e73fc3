using Polenter.DesktopReminder.Data;

namespace Polenter.DesktopReminder.Services.Core
{
    /// <summary>
    /// Reads the task file of the older version.
    /// </summary>
    public interface ITaskStorage
    {
        TaskCollection LoadTasks(string fileName);
    }
}
