/*
 * Drives reminders from clock ticks. On each second it checks a snapshot of the stored tasks and
 * hands every timed task whose alarm moment has been reached to the notifier. On each minute it
 * refreshes the context of timed tasks, and on each new day that of date-only tasks. The clock,
 * notifier and task store arrive as injected services, and the handlers use the notifier and store
 * without null checks.
 */
using System;
using System.Collections.Generic;
using Polenter.Services;
using Polenter.DesktopReminder.Model;
using App.Events;
using Synchronization2;
using TaskActions;
using TimeEvents;

namespace App.Scheduling
{
    class ReminderScheduler
    {
        private ITimeNotifier _Clock;
        [Service]
        public ITimeNotifier Clock
        {
            get { return _Clock; }
            set
            {
                // Detaching from the previous clock first keeps a replaced clock from still
                // delivering ticks; removal with a fresh delegate works because delegates compare
                // by target and method.
                if (_Clock != null)
                {
                    _Clock.NewDayHasCome -= new EventHandler<TimeTickEventArgs>(this.ServeNewDayHasCome);
                    _Clock.NewMinuteHasCome -= new EventHandler<TimeTickEventArgs>(this.ServeNewMinuteHasCome);
                    _Clock.NewSecondHasCome -= new EventHandler<TimeTickEventArgs>(this.ServeNewSecondHasCome);
                }
                _Clock = value;
                if (_Clock != null)
                {
                    _Clock.NewDayHasCome += new EventHandler<TimeTickEventArgs>(this.ServeNewDayHasCome);
                    _Clock.NewMinuteHasCome += new EventHandler<TimeTickEventArgs>(this.ServeNewMinuteHasCome);
                    _Clock.NewSecondHasCome += new EventHandler<TimeTickEventArgs>(this.ServeNewSecondHasCome);
                }
            }
        }

        private ITaskCommands _Notifier;
        [Service]
        public ITaskCommands Notifier
        {
            get { return _Notifier; }
            set { _Notifier = value; }
        }

        private SyncManager _TaskStore;
        [Service]
        public SyncManager TaskStore
        {
            get { return _TaskStore; }
            set { _TaskStore = value; }
        }

        private void ServeNewSecondHasCome(object sender, TimeTickEventArgs e)
        {
            // While the store reports itself active, this second's scan is skipped; the next tick
            // tries again.
            if (TaskStore.IsActive())
                return;
            if (TaskStore.Tasks == null)
                return;
            // Iterating a copy keeps the loop valid even if the store's collection changes while
            // tasks are scheduled.
            List<Task> tasksCopy = new List<Task>(TaskStore.Tasks);
            foreach (Task task in tasksCopy)
            {
                if (!IsTaskToReminder(task, e.GetTime()))
                    continue;
                Notifier.ScheduleTask(task);
            }
        }

        private void ServeNewMinuteHasCome(object sender, TimeTickEventArgs e)
        {
            if (TaskStore.Tasks == null)
                return;
            foreach (Task actualTask in TaskStore.Tasks)
            {
                // Only timed tasks are refreshed here; date-only ones are refreshed by the day
                // handler, so each task has one refresh path.
                if (!actualTask.IsTimeOfDayDefined)
                    continue;
                actualTask.UpdateContext(e.GetTime());
            }
        }

        private void ServeNewDayHasCome(object sender, TimeTickEventArgs e)
        {
            if (TaskStore.Tasks == null)
                return;
            foreach (Task actualTask in TaskStore.Tasks)
            {
                if (actualTask.IsTimeOfDayDefined)
                    continue;
                actualTask.UpdateContext(e.GetTime());
            }
        }

        /// <summary>
        /// Date-only tasks are never due here. A context alarm time, when present, overrides
        /// GetAlarmTime. With an alarm at 09:00:00, the tick at exactly 09:00:00 already counts as
        /// due, since the comparison is inclusive.
        /// </summary>
        private static bool IsTaskToReminder(Task task, DateTime currentDateTime)
        {
            if (!task.IsTimeOfDayDefined)
                return false;
            if (task.Context_AlarmTime.HasValue)
                return (task.Context_AlarmTime.Value <= currentDateTime);
            return (task.GetAlarmTime() <= currentDateTime);
        }
    }
}
