/*
 * Mirrors task and category data into a scheduler storage and tells listeners when that storage or
 * its appointments change. Two injected services drive it: the sync manager supplies the current
 * categories and tasks, and the task command handler raises save, delete, update and category
 * events that are handled against the current storage. When syncing stops being busy, a fully
 * populated storage is built and swapped in, whereas when the queue empties the existing storage
 * is refilled in place. CreateStorage, called directly or through the busy handler, must run
 * before the event handlers, since they work on the storage it sets.
 */
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Polenter.DesktopReminder.Model;
using App.Tasks.Events;
using Synchronization2;
using Tasks.Commands;

namespace CalendarSync
{
    internal class CalendarSyncController
    {
        /// <summary>
        /// Null until CreateStorage runs, and replaced and disposed only through SetStorage.
        /// </summary>
        CustomSchedulerStorage _storage;
        TaskCommandHandler _taskCommandHandler;
        SyncManager _syncManager;

        public event EventHandler Changed;

        public event EventHandler Refreshed;

        public event EventHandler<CustomAppointmentEventArgs> AppointmentsUpdated;

        public event EventHandler<CustomAppointmentEventArgs> AppointmentsAdded;

        public event EventHandler<CustomAppointmentEventArgs> AppointmentsRemoved;

        [Service]
        public SyncManager ActiveTasks
        {
            get => _syncManager;
            // Detaching from the previous manager before storing the new one keeps a replaced
            // manager from still driving this controller. Assigning the same instance again ends
            // with a single subscription, and assigning null only detaches.
            set
            {
                if (_syncManager != null)
                {
                    _syncManager.BusyChanged -= OnBusyChanged;
                    _syncManager.QueuedChanged -= OnQueuedChanged;
                }

                _syncManager = value;

                if (_syncManager != null)
                {
                    _syncManager.BusyChanged += OnBusyChanged;
                    _syncManager.QueuedChanged += OnQueuedChanged;
                }
            }
        }

        [Service]
        public TaskCommandHandler Appointments
        {
            get => _taskCommandHandler;
            // Uses the same detach-then-attach pattern as the sync manager setter, here covering
            // six handler subscriptions.
            set
            {
                if (_taskCommandHandler != null)
                {
                    _taskCommandHandler.TasksSaved -= OnTasksSaved;
                    _taskCommandHandler.TasksDeleted -= OnTasksDeleted;
                    _taskCommandHandler.TasksUpdated -= OnTasksUpdated;
                    _taskCommandHandler.CategoriesAdded -= OnCategoriesAdded;
                    _taskCommandHandler.CategoriesUpdated -= OnCategoriesUpdated;
                    _taskCommandHandler.CategoriesDeleted -= OnCategoriesUpdated;
                }

                _taskCommandHandler = value;

                if (_taskCommandHandler != null)
                {
                    _taskCommandHandler.TasksSaved += OnTasksSaved;
                    _taskCommandHandler.TasksDeleted += OnTasksDeleted;
                    _taskCommandHandler.TasksUpdated += OnTasksUpdated;
                    _taskCommandHandler.CategoriesAdded += OnCategoriesAdded;
                    _taskCommandHandler.CategoriesUpdated += OnCategoriesUpdated;
                    // For a deleted category the labels are rebuilt from the repository, as for
                    // an edit.
                    _taskCommandHandler.CategoriesDeleted += OnCategoriesUpdated;
                }
            }
        }

        public CustomSchedulerStorage Storage()
        {
            return _storage;
        }

        void SetStorage(CustomSchedulerStorage storage)
        {
            // Assigning the current storage again returns here, so no events fire and that storage
            // is not disposed.
            if (_storage == storage)
            {
                return;
            }

            // Refreshed fires before the old storage is disposed, so its subscribers can still
            // reach it through Storage(). Changed fires only after the new one is in place.
            OnRefreshed(EventArgs.Empty);

            if (_storage != null)
            {
                _storage.Dispose();
            }

            _storage = storage;

            OnChanged(EventArgs.Empty);
        }

        void OnCategoriesUpdated(object sender, CategoryEvents.CategoryListEventArgs e)
        {
            // BeginUpdate and EndUpdate batch the label and appointment refresh, and the finally
            // block makes EndUpdate run even if either update throws, so the storage is not left
            // in update mode.
            _storage.BeginUpdate();
            try
            {
                _storage.UpdateLabels(ActiveTasks.GetCategories());
                _storage.UpdateAppointments(ActiveTasks.Tasks);
            }
            finally
            {
                _storage.EndUpdate();
            }
        }

        void OnCategoriesAdded(object sender, CategoryEvents.CategoryListEventArgs e)
        {
            Category[] categories = e.Categories;
            // Appends one label per new category to the existing collection without rebuilding
            // appointments; an empty array adds nothing.
            for (var i = 0; i < categories.Length; i++)
            {
                Category category = categories[i];
                CustomAppointmentLabel label = new CustomAppointmentLabel(category);
                _storage.Appointments.Labels.Add(label);
            }
        }

        void OnTasksUpdated(object sender, TasksEventArgs e)
        {
            Storage().BeginUpdate();

            CustomAppointment[] appointments = e.Tasks.Where(HasAppointment).Select(GetAppointment).ToArray();
            RaiseAppointmentsRemoved(new CustomAppointmentEventArgs(appointments));

            try
            {
                Task[] tasks = e.Tasks;
                for (var i = 0; i < tasks.Length; i++)
                {
                    Task task = tasks[i];
                    if (task.Appointment != null)
                    {
                        Storage().Appointments.Remove(task.Appointment);
                    }
                }
            }
            finally
            {
                Storage().EndUpdate();
            }
        }

        void OnTasksDeleted(object sender, TasksEventArgs e)
        {
            Storage().BeginUpdate();
            List<CustomAppointment> appointments = new List<CustomAppointment>();

            try
            {
                Task[] tasks = e.Tasks;
                for (var i = 0; i < tasks.Length; i++)
                {
                    CustomAppointment appointment = CreateAppointment(tasks[i], false);
                    appointments.Add(appointment);
                }

                RaiseAppointmentsAdded(new CustomAppointmentEventArgs(appointments.ToArray()));
            }
            finally
            {
                Storage().EndUpdate();
            }
        }

        void OnTasksSaved(object sender, TasksEventArgs e)
        {
            // Each saved task goes through CreateAppointment, and the results are announced as one
            // AppointmentsUpdated batch while the storage is still in update mode.
            Storage().BeginUpdate();
            List<CustomAppointment> appointments = new List<CustomAppointment>();

            try
            {
                Task[] tasks = e.Tasks;
                for (var i = 0; i < tasks.Length; i++)
                {
                    CustomAppointment appointment = CreateAppointment(tasks[i], false);
                    appointments.Add(appointment);
                }

                RaiseAppointmentsUpdated(new CustomAppointmentEventArgs(appointments.ToArray()));
            }
            finally
            {
                Storage().EndUpdate();
            }
        }

        void OnQueuedChanged(object sender, EventArgs e)
        {
            // The sender is cast to SyncManager, so this handler expects only the sync manager as
            // its source.
            SyncManager syncManager = (SyncManager)sender;
            // Returns while work is still queued. Once the queue is empty, labels and tasks are
            // reloaded into the current storage instead of a new one being built.
            if (syncManager.IsQueued())
            {
                return;
            }

            Storage().BeginUpdate();
            try
            {
                Storage().UpdateLabels(ActiveTasks.GetCategories());
                Storage().UpdateAppointments(ActiveTasks.Tasks);
            }
            finally
            {
                Storage().EndUpdate();
            }
        }

        void OnBusyChanged(object sender, EventArgs e)
        {
            // Checks the stored manager rather than the sender. While it reports busy nothing
            // happens, and each switch to not busy rebuilds the whole storage.
            if (_syncManager.IsBusy())
            {
                return;
            }

            CreateStorage();
        }

        internal void CreateStorage()
        {
            // The new storage is filled completely before SetStorage publishes it, so Changed
            // subscribers receive a populated storage and the old one stays in use until the swap.
            // ActiveTasks must be set, since the categories and tasks are read from it.
            CustomSchedulerStorage freshStorage = new CustomSchedulerStorage();

            freshStorage.BeginUpdate();
            try
            {
                freshStorage.UpdateLabels(ActiveTasks.GetCategories());
                freshStorage.UpdateAppointments(ActiveTasks.Tasks);
            }
            finally
            {
                freshStorage.EndUpdate();
            }

            SetStorage(freshStorage);
        }

        void OnRefreshed(EventArgs e)
        {
            Refreshed?.Invoke(this, e);
        }

        void OnChanged(EventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// Delegates to the current storage's UpdateAppointment, passes the flag through unchanged
        /// and returns the appointment it yields.
        /// </summary>
        public CustomAppointment CreateAppointment(Task task, bool e)
        {
            CustomAppointment appointment = _storage.UpdateAppointment(task, e);
            return appointment;
        }

        protected virtual void RaiseAppointmentsUpdated(CustomAppointmentEventArgs e)
        {
            AppointmentsUpdated?.Invoke(this, e);
        }

        protected virtual void RaiseAppointmentsAdded(CustomAppointmentEventArgs e)
        {
            AppointmentsAdded?.Invoke(this, e);
        }

        protected virtual void RaiseAppointmentsRemoved(CustomAppointmentEventArgs e)
        {
            AppointmentsRemoved?.Invoke(this, e);
        }

        /// <summary>
        /// Used with GetAppointment as a filter-and-project pair, so only tasks that carry an
        /// appointment contribute to event arguments.
        /// </summary>
        static bool HasAppointment(Task task)
        {
            return task.Appointment != null;
        }

        static CustomAppointment GetAppointment(Task task)
        {
            return task.Appointment;
        }
    }
}
