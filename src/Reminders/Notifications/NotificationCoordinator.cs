/*
 * Shows a NotificationForm popup for each task whose alarm time has been reached and keeps the
 * open popups in a list so they can be closed, minimized or given a new alarm time together. The
 * collaborators arrive through the [Service] properties and must all be set before ScheduleTask
 * runs, since it uses Feed, Editors and Clock without checks. Popups are closed when the feed
 * becomes busy or when the notifier reports their tasks as updated. When a popup closes in the
 * Opened state and no editor is open for its task, the notifier is asked to open that task.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using App.Tasks.Events;
using DateProviders;
using p;
using Polenter.DesktopReminder.Design.Notifications;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Reminders.Editing;
using Synchronization2;
using TaskActions;
using Tasks.Commands;

#endregion
namespace Reminders.Notifications
{
    internal class NotificationCoordinator : ITaskCommands
    {
        #region Fields and properties

        /// <summary>
        /// Holds each popup that is shown; an entry is removed only in OnFormClosed.
        /// </summary>
        private readonly IList<NotificationForm> forms = new List<NotificationForm>();

        private SyncManager feed;

        private TaskCommandHandler notifier;

        private IDateSource clock;

        private EditorRegistry editors;

        [Service]
        public SyncManager Feed
        {
            get
            {
                return this.feed;
            }
            // Without a same-instance check, reassigning the current feed unsubscribes and then
            // resubscribes, still leaving exactly one handler.
            set
            {
                if (this.feed != null)
                {
                    this.feed.BusyChanged -= new EventHandler(this.OnBusyChanged);
                }
                this.feed = value;
                if (this.feed != null)
                {
                    this.feed.BusyChanged += new EventHandler(this.OnBusyChanged);
                }
            }
        }

        /// <summary>
        /// Closes every popup as soon as the feed turns busy.
        /// </summary>
        private void OnBusyChanged(object sender, EventArgs e)
        {
            if (this.feed.IsBusy())
            {
                this.RefreshAll();
            }
        }

        [Service]
        public IDateSource Clock
        {
            get
            {
                return this.clock;
            }
            set
            {
                this.clock = value;
            }
        }

        [Service]
        public EditorRegistry Editors
        {
            get
            {
                return this.editors;
            }
            set
            {
                this.editors = value;
            }
        }

        [Service]
        public TaskCommandHandler Notifier
        {
            get
            {
                return this.notifier;
            }
            set
            {
                if (this.notifier != null)
                {
                    this.notifier.TasksUpdated -= new EventHandler<TasksEventArgs>(this.OnTasksUpdated);
                }
                this.notifier = value;
                if (this.notifier != null)
                {
                    this.notifier.TasksUpdated += new EventHandler<TasksEventArgs>(this.OnTasksUpdated);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closing a popup here runs OnFormClosed, which may open the task if the popup was in the
        /// Opened state.
        /// </summary>
        private void OnTasksUpdated(object sender, TasksEventArgs e)
        {
            Task[] tasks = e.Tasks;
            for (int i = 0; i < tasks.Length; i++)
            {
                this.CancelTask(tasks[i]);
            }
        }

        public void ScheduleTask(Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(Resources3.StringTable.MdSjGGxXpi(4264));
            }
            // No popup is shown while the feed is active, for an id that already has an editing
            // form, or for a task that already has a popup, so each task gets at most one.
            if (this.Feed.IsActive())
            {
                return;
            }
            if (this.Editors.ContainsForm(task.Id))
            {
                return;
            }
            if (this.HasForm(task))
            {
                return;
            }

            DateTime? alarmTime = task.Context_AlarmTime;
            DateTime now = this.Clock.GetCurrentTime();
            // A missing alarm time or one equal to now lets the popup show; with the alarm at
            // 10:05 and the clock at 10:00 the method returns without showing anything.
            if (alarmTime.HasValue && alarmTime.GetValueOrDefault() > now)
            {
                return;
            }

            NotificationForm form = new NotificationForm(task);
            // Subscribing before Show ensures that closing the popup always removes it from the
            // list.
            form.Closed += new EventHandler(this.OnFormClosed);
            this.forms.Add(form);
            form.Show();
        }

        public void CancelTask(Task task)
        {
            NotificationForm form = this.FindForm(task);
            if (form != null)
            {
                form.Close();
            }
        }

        public void RefreshAll()
        {
            // Close raises Closed, and OnFormClosed removes the form from the list, so walking
            // from the end keeps the remaining indices valid.
            for (int i = this.forms.Count - 1; i >= 0; i--)
            {
                NotificationForm form = this.forms[i];
                form.Close();
            }
        }

        public void ClearAll()
        {
            for (int i = this.forms.Count - 1; i >= 0; i--)
            {
                NotificationForm form = this.forms[i];
                // Minimizing keeps the popups open and in the list, unlike RefreshAll.
                form.WindowState = FormWindowState.Minimized;
            }
        }

        public void SetDate(DateTime date)
        {
            for (int i = this.forms.Count - 1; i >= 0; i--)
            {
                NotificationForm form = this.forms[i];
                form.ScheduleAlarm(date);
            }
        }

        private void OnFormClosed(object sender, EventArgs e)
        {
            NotificationForm form = (NotificationForm)sender;
            // A popup closed in any state other than Opened, or whose task already has an editing
            // form, just leaves the list.
            if (form.GetFormState() == NotificationState.Opened && !this.Editors.ContainsForm(form.GetTaskId()))
            {
                this.Notifier.OpenTaskById(form.GetTaskId());
            }
            this.forms.Remove(form);
        }

        private bool HasForm(Task task)
        {
            NotificationForm form = this.FindForm(task);
            return form != null;
        }

        /// <summary>
        /// Linear search comparing the popup's task id with task.Id; a null task yields null.
        /// </summary>
        private NotificationForm FindForm(Task task)
        {
            if (task == null)
            {
                return null;
            }
            foreach (NotificationForm form in this.forms)
            {
                if (form.GetTaskId() == task.Id)
                {
                    return form;
                }
            }
            return null;
        }

        #endregion
    }
}
