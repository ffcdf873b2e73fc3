/*
 * Decides once per notification interval whether to show the tray reminders, based on counts of
 * missed, today and urgent tasks from the sync service. The minute notifier drives
 * HandleNewMinute, which counts tasks, checks the start-mode setting and the displayed flag, then
 * calls the tray host.
 */
namespace Scheduling3
{
    using System;

    using Polenter.DesktopReminder.Model;
    using Polenter.DesktopReminder.Properties;
    using Polenter.Services;

    using App.Events;
    using Counting;
    using DateProviders;
    using Synchronization2;
    using TimeEvents;
    using TrayMinimization;


    internal class ReminderScheduler
    {
        /// <summary>
        /// Read once per instance from the settings, as a number of hours.
        /// </summary>
        private readonly TimeSpan NOTIFICATION_INTERVAL =
                TimeSpan.FromHours(Settings.Default.NotificationInterval);
        
        [Service]
        private SyncManager tss;
        
        private bool shouldBeUpdated;
        
        private DateTime lastUpdateTime;
        
        [Service]
        private IDateSource dateSource;

        private ITimeNotifier ces;

        [Service]
        private ITrayHost trayHost;

        [Service]
        private ITimeNotifier Ces
        {
            get
            {
                return ces;
            }
            // Unhooks the handler from the previous notifier before hooking the new one, so
            // replacing the notifier does not leave two subscriptions firing.
            set
            {
                if (ces != null)
                {
                    ces.NewMinuteHasCome -= HandleNewMinute;
                }
                ces = value;

                if (ces != null)
                {
                    ces.NewMinuteHasCome += HandleNewMinute;
                }
            }
        }


        private bool UpdateIsNecessary(TaskCounts oldSummary)
        {
            // Once reminders have been displayed this flag is set, and while it stays set no later
            // tick displays them again.
            if (shouldBeUpdated)
            {
                return false;
            }

            // In mode 1 a display needs at least one counted task, and a null summary means none.
            // Mode 2 always displays; any other mode never does.
            if (Settings.Default.StartMode == 1)
            {
                if (oldSummary == null)
                {
                    return false;
                }

                return !oldSummary.IsEmpty();
            }

            if (Settings.Default.StartMode == 2)
            {
                return true;
            }

            return false;
        }


        private void HandleNewMinute(object sender, TimeTickEventArgs e)
        {
            // lastUpdateTime starts at DateTime.MinValue, so the first tick passes; with a 2 hour
            // interval and a last check at 10:00, an 11:59 tick returns and a 12:00 tick proceeds.
            bool isNotificatioNecessary = (lastUpdateTime.Add(NOTIFICATION_INTERVAL) <= e.GetTime());
            if (!isNotificatioNecessary)
            {
                return;
            }

            var summary = GetCurrentSummary();

            if (UpdateIsNecessary(summary))
            {
                shouldBeUpdated = true;
                trayHost.DisplayReminders();
            }

            // The time advances on every check that passes the interval, even when nothing is
            // displayed.
            lastUpdateTime = e.GetTime();
        }


        public TaskCounts GetCounts()
        {
            var summary = GetCurrentSummary();
            if (summary == null)
            {
                // Callers get a zero-filled object instead of null.
                return new TaskCounts { MissedCount = 0, TodayCount = 0, UrgentCount = 0 };
            }

            return summary;
        }


        private TaskCounts GetCurrentSummary()
        {
            int missedTasksCount = 0;
            int todayTasksCount = 0;
            int urgentTasksCounts =0;

            if (tss.Tasks == null)
            {
                return null;
            }

            foreach (var task in tss.Tasks)
            {
                switch (task.Context_Status)
                {
                    case TaskStatus.Today:
                        todayTasksCount++;
                        break;
                    case TaskStatus.Missed:
                        missedTasksCount++;
                        break;
                    case TaskStatus.Urgent:
                        urgentTasksCounts++;
                        break;
                    default:
                        break;
                }
            }

            // Tasks of other statuses are ignored, so a list holding only those also yields null.
            if ((missedTasksCount == 0) && (urgentTasksCounts == 0) && (todayTasksCount == 0))
            {
                return null;
            }

            return new TaskCounts { MissedCount = missedTasksCount, TodayCount = todayTasksCount, UrgentCount = urgentTasksCounts };
        }
    }
}
