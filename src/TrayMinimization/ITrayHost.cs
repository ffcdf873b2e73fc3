using System;
using Counting;

namespace TrayMinimization
{
    /// <summary>
    /// Hides the main window to the tray icon, shows it again and shows the task counts there.
    /// </summary>
    internal interface ITrayHost
    {
        event EventHandler MinimizeToTrayCompleted;

        void ShowWindow();

        void HideWindow();

        bool ShowTasksBalloon(TaskCounts message, int timeout);

        void DisplayReminders();
    }
}
