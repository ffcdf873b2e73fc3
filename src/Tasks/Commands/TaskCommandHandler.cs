/*
 * Turns toolbar clicks and selection changes into create, edit, delete, label, note and copy
 * operations on tasks and categories held by a SyncManager. The injected services are set through
 * [Service] properties, and the bar items through their own setters, which attach click handlers.
 * Selection changes and the end of queued repository work both re-run UpdateItemStates, which
 * enables or disables the bar items. Each operation that changes data follows the same steps: it
 * opens a fresh UnitOfWork on the repository's data layer and edits objects there, often through a
 * modal dialog. It then saves with Repository.SaveUnitOfWork and calls Repository.Refresh. Finally
 * it finds the affected objects again by id in the refreshed repository and raises an event
 * carrying those instances. Repository, TaskSelection and ContextProviderService are dereferenced
 * without null checks, so they must be assigned before any item state update or operation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Categories;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Domain;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using ae;
using bb;
using Ui;
using App.Core.State;
using App.Tasks.Events;
using Dialogs;
using Reminders.Editing;
using Synchronization2;
using TaskScheduling;
using TaskSnapshots;
using TaskViews;

namespace Tasks.Commands
{
    /// <summary>
    /// Holds no task data of its own; all state lives in the injected services and in the bar items
    /// it is wired to.
    /// </summary>
    internal class TaskCommandHandler
    {
        /// <summary>
        /// Every bar item is optional: UpdateItemStates skips any item left null, and each setter
        /// moves the click handler from the old item to the new one.
        /// </summary>
        private BarItem addTaskItem;
        private BarItem refreshItem;
        private BarItem viewTaskItem;
        private BarItem deleteTaskItem;
        /// <summary>
        /// Selection source whose Changed event triggers UpdateItemStates, and which every
        /// "selected task" helper reads from.
        /// </summary>
        private SelectionForwarder taskSelection;
        private SyncManager repository;
        private BarItem showTaskItem;
        private BarItem editTaskItem;
        private BarItem openTaskItem;
        private BarItem noteItem;
        /// <summary>
        /// Supplies the current time for new tasks' default day, for notification text and for
        /// UpdateContext calls after saves.
        /// </summary>
        private DateProviders.IDateSource contextProviderService;
        /// <summary>
        /// Consulted by OpenTaskById so that a task already shown in an editor is brought forward
        /// rather than opened a second time.
        /// </summary>
        private EditorRegistry formRegistryService;

        #region Services

        /// <summary>
        /// The setter removes the handler from the previous manager before it adds one to the new
        /// manager. Assigning the same instance twice therefore leaves exactly one subscription,
        /// and assigning null detaches cleanly.
        /// </summary>
        [Service]
        public SyncManager Repository
        {
            get { return repository; }
            set
            {
                if (repository != null)
                {
                    repository.QueuedChanged -= HandleRepositoryQueuedChanged;
                }

                repository = value;

                if (repository != null)
                {
                    repository.QueuedChanged += HandleRepositoryQueuedChanged;
                }
            }
        }

        /// <summary>
        /// Notifications are ignored while the manager still reports queued work. Item states are
        /// recomputed only once IsQueued returns false, so the buttons are not toggled repeatedly
        /// while work is pending.
        /// </summary>
        private void HandleRepositoryQueuedChanged(object sender, EventArgs e)
        {
            if (Repository.IsQueued())
            {
                return;
            }

            UpdateItemStates();
        }

        /// <summary>
        /// Assigned by the service container. It is read without a null check in AddTaskAt,
        /// DeleteTask, NewTask and CopyTasks.
        /// </summary>
        [Service]
        public DateProviders.IDateSource ContextProviderService
        {
            get { return contextProviderService; }
            set { contextProviderService = value; }
        }

        /// <summary>
        /// Assigned by the service container. OpenTaskById calls FindForm on it before it loads
        /// anything.
        /// </summary>
        [Service]
        public EditorRegistry FormRegistryService
        {
            get { return formRegistryService; }
            set { formRegistryService = value; }
        }

        /// <summary>
        /// Uses the same detach-then-attach pattern as Repository, so swapping forwarders never
        /// leaves HandleSelectionChanged subscribed to the old one.
        /// </summary>
        [Service]
        public SelectionForwarder TaskSelection
        {
            get { return taskSelection; }
            set
            {
                if (taskSelection != null)
                {
                    taskSelection.Changed -= HandleSelectionChanged;
                }

                taskSelection = value;

                if (taskSelection != null)
                {
                    taskSelection.Changed += HandleSelectionChanged;
                }
            }
        }

        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            UpdateItemStates();
        }

        #endregion

        /// <summary>
        /// If the forwarder has no selection object, the method returns before touching any item,
        /// so items keep their previous Enabled values. Add and Show depend only on whether the
        /// repository has a task list loaded. Refresh needs at least one selected task, and the
        /// other items need exactly one. With two tasks selected, Refresh stays enabled while Edit,
        /// Open, View, Note and Delete are disabled.
        /// </summary>
        public void UpdateItemStates()
        {
            var selection = TaskSelection.TaskSelection;
            if (selection == null)
            {
                return;
            }

            if (AddTaskItem != null)
            {
                AddTaskItem.Enabled = Repository.Tasks != null;
            }

            if (ShowTaskItem != null)
            {
                ShowTaskItem.Enabled = Repository.Tasks != null;
            }

            var tasks = selection.GetSelectedTasks();
            // A single task is picked only from a one-element array. Zero or three selected tasks
            // both give null here, which disables every single-task item below.
            var task = tasks.Length == 1 ? tasks.FirstOrDefault() : null;

            if (EditTaskItem != null)
            {
                // Edit also needs a loaded task list, because its click handler creates a new task
                // through AddTaskAt or the scheduler.
                EditTaskItem.Enabled = Repository.Tasks != null && task != null;
            }

            if (RefreshItem != null)
            {
                RefreshItem.Enabled = tasks.Length > 0;
            }

            if (OpenTaskItem != null)
            {
                OpenTaskItem.Enabled = task != null;
            }

            if (ViewTaskItem != null)
            {
                ViewTaskItem.Enabled = task != null;
            }

            if (NoteItem != null)
            {
                // Requires the one selected task to have a Note attached, which matches
                // HandleViewNoteClick returning silently when Note is null.
                NoteItem.Enabled = task != null && task.Note != null;
            }

            if (DeleteTaskItem != null)
            {
                DeleteTaskItem.Enabled = task != null;
            }
        }

        #region Bar items

        /// <summary>
        /// Each bar item setter follows the same steps: unhook the previous item's ItemClick, store
        /// the new item, then hook it. Reassigning a property therefore never leaves two items
        /// firing the same handler.
        /// </summary>
        public BarItem AddTaskItem
        {
            get { return addTaskItem; }
            set
            {
                if (addTaskItem != null)
                {
                    addTaskItem.ItemClick -= HandleNewTaskClick;
                }

                addTaskItem = value;

                if (addTaskItem != null)
                {
                    addTaskItem.ItemClick += HandleNewTaskClick;
                }
            }
        }

        /// <summary>
        /// Routed to HandleNewTaskClick, the same handler as AddTaskItem, so both items start a
        /// blank task.
        /// </summary>
        public BarItem ShowTaskItem
        {
            get { return showTaskItem; }
            set
            {
                if (showTaskItem != null)
                {
                    showTaskItem.ItemClick -= HandleNewTaskClick;
                }

                showTaskItem = value;

                if (showTaskItem != null)
                {
                    showTaskItem.ItemClick += HandleNewTaskClick;
                }
            }
        }

        /// <summary>
        /// Routed to HandleCopyTaskClick, which starts a new task using the selected one as a
        /// template rather than editing the selected task itself.
        /// </summary>
        public BarItem EditTaskItem
        {
            get { return editTaskItem; }
            set
            {
                if (editTaskItem != null)
                {
                    editTaskItem.ItemClick -= HandleCopyTaskClick;
                }

                editTaskItem = value;

                if (editTaskItem != null)
                {
                    editTaskItem.ItemClick += HandleCopyTaskClick;
                }
            }
        }

        /// <summary>
        /// Open and View both end in OpenSelectedTask, which opens only the first selected task.
        /// </summary>
        public BarItem OpenTaskItem
        {
            get { return openTaskItem; }
            set
            {
                if (openTaskItem != null)
                {
                    openTaskItem.ItemClick -= HandleOpenTaskClick;
                }

                openTaskItem = value;

                if (openTaskItem != null)
                {
                    openTaskItem.ItemClick += HandleOpenTaskClick;
                }
            }
        }

        public BarItem ViewTaskItem
        {
            get { return viewTaskItem; }
            set
            {
                if (viewTaskItem != null)
                {
                    viewTaskItem.ItemClick -= HandleViewTaskClick;
                }

                viewTaskItem = value;

                if (viewTaskItem != null)
                {
                    viewTaskItem.ItemClick += HandleViewTaskClick;
                }
            }
        }

        /// <summary>
        /// Routed to HandleViewNoteClick, which opens the selected task's note without changing any
        /// task data.
        /// </summary>
        public BarItem NoteItem
        {
            get { return noteItem; }
            set
            {
                if (noteItem != null)
                {
                    noteItem.ItemClick -= HandleViewNoteClick;
                }

                noteItem = value;

                if (noteItem != null)
                {
                    noteItem.ItemClick += HandleViewNoteClick;
                }
            }
        }

        /// <summary>
        /// Routed to RefreshActiveView, which passes the current selection to DeleteTasks.
        /// </summary>
        public BarItem RefreshItem
        {
            get { return refreshItem; }
            set
            {
                if (refreshItem != null)
                {
                    refreshItem.ItemClick -= HandleRefreshClick;
                }

                refreshItem = value;

                if (refreshItem != null)
                {
                    refreshItem.ItemClick += HandleRefreshClick;
                }
            }
        }

        /// <summary>
        /// Routed to DeleteSelectedTask, which shows its own OK/Cancel prompt before it calls
        /// DeleteTask.
        /// </summary>
        public BarItem DeleteTaskItem
        {
            get { return deleteTaskItem; }
            set
            {
                if (deleteTaskItem != null)
                {
                    deleteTaskItem.ItemClick -= HandleDeleteTaskClick;
                }

                deleteTaskItem = value;

                if (deleteTaskItem != null)
                {
                    deleteTaskItem.ItemClick += HandleDeleteTaskClick;
                }
            }
        }

        #endregion

        #region Tasks

        /// <summary>
        /// Builds an unsaved task in the given session. Seconds and smaller parts are dropped, so
        /// 09:30:45.500 becomes 09:30:00. IsTimeOfDayDefined is false only when the time passed in
        /// is exactly midnight, as it is for the .Date value that NewTask passes. It is tested on
        /// the original value, so 00:00:30 counts as a defined time even though the stored start
        /// becomes 00:00.
        /// </summary>
        public Task CreateTask(DateTime when, Session session, Task template = null)
        {
            var task = new Task(session);
            task.StartTime = new DateTime(when.Year, when.Month, when.Day, when.Hour, when.Minute, 0);
            task.IsTimeOfDayDefined = when.TimeOfDay != TimeSpan.Zero;

            // Copies from the template after StartTime is set, so any field that CopyFrom writes
            // overrides the values set above.
            if (template != null)
            {
                task.CopyFrom(template, false);
            }

            return task;
        }

        /// <summary>
        /// The form is disposed by the using block, and the method returns true only for
        /// DialogResult.OK; Cancel or closing the form gives false. SetHasText reports whether the
        /// task already carries text, which is true for a copy made from a template with text and
        /// false for a blank task.
        /// </summary>
        public bool ShowTaskDialog(Task task, bool mode = false)
        {
            using (var form = new TaskEditXtraForm(task))
            {
                form.SetMode(mode);
                form.SetHasText(!string.IsNullOrEmpty(task.Text));
                form.Text = Resources.TaskEditor_NewTask;
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Same as ShowTaskDialog but with the edit caption and without the SetHasText call.
        /// </summary>
        public bool ShowEditTaskDialog(Task task, bool mode = false)
        {
            using (var form = new TaskEditXtraForm(task))
            {
                form.SetMode(mode);
                form.Text = Resources.TaskEditor_EditTask;
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns the saved task as the repository holds it, or null when the user cancels or the
        /// save fails. If the dialog is cancelled, the unit of work is disposed unsaved, so the new
        /// task never reaches the data layer. If the save fails, the error is shown and the method
        /// returns without refreshing.
        /// </summary>
        public Task AddTaskAt(DateTime when, Task template = null)
        {
            Task editedTask;

            using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
            {
                editedTask = CreateTask(when, unitOfWork, template);
                if (!ShowTaskDialog(editedTask, false))
                {
                    return null;
                }

                try
                {
                    Repository.SaveUnitOfWork(unitOfWork);
                }
                catch (Exception exc)
                {
                    MessageDialogs.ShowException(exc);
                    return null;
                }
            }

            // Runs after the unit of work is disposed, so the reload sees the committed task.
            Repository.Refresh();

            // editedTask belongs to the disposed unit of work, so the repository's own instance is
            // found by Id. First throws if the refreshed list has no task with that id.
            var task = Repository.Tasks.First(t => t.Id == editedTask.Id);
            task.UpdateContext(ContextProviderService.GetCurrentTime(true));
            // Cleared after UpdateContext, so listeners receive the task with no alarm time
            // whatever UpdateContext left in that field.
            task.Context_AlarmTime = null;

            // Raises TasksSaved, then recomputes item states against the refreshed repository.
            OnTasksSaved(new TasksEventArgs(new[] { task }));
            UpdateItemStates();

            return task;
        }

        /// <summary>
        /// Returns null when nothing is selected, because GetSelectedTasks yields an empty array in
        /// that case.
        /// </summary>
        internal Task GetFirstSelectedTask()
        {
            var tasks = GetSelectedTasks();
            return tasks.FirstOrDefault();
        }

        /// <summary>
        /// Never returns null: callers can test Length or call FirstOrDefault without a null check,
        /// even when the forwarder has no selection object.
        /// </summary>
        internal Task[] GetSelectedTasks()
        {
            var selection = TaskSelection.TaskSelection;
            if (selection != null)
            {
                return selection.GetSelectedTasks();
            }

            return new Task[0];
        }

        /// <summary>
        /// Only the first of several selected tasks is opened; with no selection it returns false
        /// without touching the repository.
        /// </summary>
        public bool OpenSelectedTask()
        {
            var tasks = GetSelectedTasks();
            var task = tasks.FirstOrDefault();
            if (task == null)
            {
                return false;
            }

            return OpenTaskById(task.Id);
        }

        /// <summary>
        /// Returns true only after an edit has been saved. A null id, an editor already open for
        /// the id, a task that cannot be loaded, a cancelled dialog and a repository with no task
        /// list all return false, and none of them saves anything. Exceptions from loading, saving
        /// or the final lookup are shown and turned into false. On success the refreshed repository
        /// instance is passed to listeners through TasksDeleted.
        /// </summary>
        public bool OpenTaskById(string taskId)
        {
            if (taskId == null)
            {
                return false;
            }

            using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
            {
                // Checked before loading, so an id already open in an editor costs no database
                // read; the existing window is raised and the method reports false.
                var openForm = FormRegistryService.FindForm(taskId);
                if (openForm != null)
                {
                    openForm.BringToFront();
                    return false;
                }

                try
                {
                    var editedTask = TaskScheduleHelpers.LoadTaskById(taskId, unitOfWork, true);
                    if (editedTask == null)
                    {
                        return false;
                    }

                    if (!ShowEditTaskDialog(editedTask, false))
                    {
                        return false;
                    }

                    // Tested after the dialog closes, so an edit made while the repository had no
                    // task list is discarded when the unit of work is disposed.
                    if (Repository.Tasks == null)
                    {
                        return false;
                    }

                    Repository.SaveUnitOfWork(unitOfWork);
                    Repository.Refresh();

                    // First throws if the refreshed list lacks the id; the catch below shows that
                    // as an error and returns false.
                    var task = Repository.Tasks.First(t => t.Id == editedTask.Id);
                    task.UpdateContext(ContextProviderService.GetCurrentTime(true));
                    task.Context_AlarmTime = null;

                    OnTasksDeleted(new TasksEventArgs(new[] { task }));
                    return true;
                }
                catch (Exception exc)
                {
                    MessageDialogs.ShowException(exc);
                    return false;
                }
            }
        }

        /// <summary>
        /// Acts only when the task list or the calendar control is active and at least one task is
        /// selected. The whole selection then goes to DeleteTasks, which first asks the user to
        /// confirm.
        /// </summary>
        public void RefreshActiveView()
        {
            if (SharedState.TasksXtraUserControl.IsActive || SharedState.CalendarXtraUserControl.IsActive)
            {
                var tasks = GetSelectedTasks();
                if (tasks.Length > 0)
                {
                    DeleteTasks(tasks);
                }
            }
        }

        /// <summary>
        /// A null or empty collection returns false without showing a message box, so DeleteTasks
        /// does nothing for it. Otherwise the message is the formatted question, a blank line, and
        /// then each task's Text on its own line. Only Yes returns true; No or closing the box
        /// returns false.
        /// </summary>
        public bool ConfirmDeleteTasks(ICollection<Task> tasks)
        {
            if (tasks == null || tasks.Count == 0)
            {
                return false;
            }

            var builder = new StringBuilder();
            // The format string comes from the string table and receives the localized question as
            // its argument.
            builder.AppendFormat(Resources3.StringTable.GetString(2860), Resources.MainForm_AreYouSureToDeleteTheFollowingTasks);
            builder.AppendLine();
            builder.AppendLine();

            foreach (var task in tasks)
            {
                builder.AppendLine(task.Text);
            }

            var result = XtraMessageBox.Show(builder.ToString(), Resources.Captions_DeleteTasks, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Ends quietly when the user declines. The ids are copied out first, so the loads below
        /// work from plain strings rather than the caller's objects. Any exception in the load or
        /// save is shown, and no event is raised.
        /// </summary>
        public void DeleteTasks(ICollection<Task> tasks)
        {
            if (!ConfirmDeleteTasks(tasks))
            {
                return;
            }

            var ids = tasks.Select(t => t.Id).ToArray();

            using (new DisposableScope())
            {
                try
                {
                    Task[] updatedTasks;

                    using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                    {
                        // Only the ids that EnumerateTasksByIds returns go on to the next load.
                        // For example, if three ids are passed and one is no longer found, two
                        // remain.
                        var loadedTasks = TaskScheduleHelpers.EnumerateTasksByIds(ids, unitOfWork);
                        var loadedIds = loadedTasks.Select(t => t.Id).ToArray();

                        // Returning here disposes the unit of work without saving and skips both
                        // the event and Refresh.
                        if (Repository.Tasks == null)
                        {
                            return;
                        }

                        // These tasks are loaded into the repository's own session rather than the
                        // unit of work, so listeners get objects from the repository's session.
                        updatedTasks = TaskScheduleHelpers.LoadTasksByIds(loadedIds, Repository.Tasks.Session, false).ToArray();
                        Repository.SaveUnitOfWork(unitOfWork);
                    }

                    // Raised before Refresh, so listeners run while the repository still holds its
                    // pre-refresh contents.
                    OnTasksUpdated(new TasksEventArgs(updatedTasks));
                    Repository.Refresh();
                    UpdateItemStates();
                }
                catch (Exception exc)
                {
                    MessageDialogs.ShowException(exc);
                }
            }
        }

        /// <summary>
        /// Public entry point; ApplyLabel does the work and shows its own errors.
        /// </summary>
        public bool SetTasksLabel(IEnumerable<Task> tasks, int labelId)
        {
            return ApplyLabel(tasks, labelId);
        }

        public bool SetTasksNote(IEnumerable<Task> tasks, string noteId)
        {
            return ApplyNote(tasks, noteId);
        }

        /// <summary>
        /// Each task is reloaded by Id into a fresh unit of work, so the caller's instances are not
        /// modified directly. Ids that no longer load are skipped and left out of taskIds. Refresh
        /// and the lookup also sit inside the try, so any failure is shown and gives false. The
        /// method returns true even if no task was found, in which case the event carries an empty
        /// array.
        /// </summary>
        private bool ApplyLabel(IEnumerable<Task> tasks, int labelId)
        {
            try
            {
                using (new DisposableScope())
                {
                    string[] taskIds;

                    using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                    {
                        var changedTasks = new List<Task>();
                        foreach (var task in tasks)
                        {
                            var loadedTask = unitOfWork.GetObjectByKey<Task>(task.Id);
                            if (loadedTask != null)
                            {
                                loadedTask.LabelId = labelId;
                                changedTasks.Add(loadedTask);
                            }
                        }

                        taskIds = changedTasks.Select(t => t.Id).ToArray();
                        Repository.SaveUnitOfWork(unitOfWork);
                    }

                    Repository.Refresh();

                    // Matches each repository task against every changed id. With n tasks and m
                    // ids this makes n×m comparisons, and the result follows the repository's
                    // order, not the caller's.
                    var refreshedTasks = Repository.Tasks.Where(t => taskIds.Any(id => t.Id == id)).ToArray();
                    // The refreshed instances, carrying the new label, are passed to listeners
                    // through TasksDeleted.
                    OnTasksDeleted(new TasksEventArgs(refreshedTasks));
                    return true;
                }
            }
            catch (Exception exc)
            {
                MessageDialogs.ShowException(exc);
                return false;
            }
        }

        /// <summary>
        /// Works like ApplyLabel, but assigns a note. The note is loaded in the same unit of work
        /// as the tasks, so the reference stays within one session. If no note matches noteId,
        /// GetObjectByKey returns null and every found task has its Note cleared.
        /// </summary>
        private bool ApplyNote(IEnumerable<Task> tasks, string noteId)
        {
            try
            {
                using (new DisposableScope())
                {
                    string[] taskIds;

                    using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                    {
                        var note = unitOfWork.GetObjectByKey<Note>(noteId);
                        var changedTasks = new List<Task>();
                        foreach (var task in tasks)
                        {
                            var loadedTask = unitOfWork.GetObjectByKey<Task>(task.Id);
                            if (loadedTask != null)
                            {
                                loadedTask.Note = note;
                                changedTasks.Add(loadedTask);
                            }
                        }

                        taskIds = changedTasks.Select(t => t.Id).ToArray();
                        Repository.SaveUnitOfWork(unitOfWork);
                    }

                    Repository.Refresh();

                    var refreshedTasks = Repository.Tasks.Where(t => taskIds.Any(id => t.Id == id)).ToArray();
                    OnTasksDeleted(new TasksEventArgs(refreshedTasks));
                    return true;
                }
            }
            catch (Exception exc)
            {
                MessageDialogs.ShowException(exc);
                return false;
            }
        }

        /// <summary>
        /// An empty selection is a no-op with no dialog and no event; the bool result from
        /// SetTasksLabel is discarded.
        /// </summary>
        public void SetLabelForSelected(int labelId)
        {
            var tasks = GetSelectedTasks();
            if (tasks.Length > 0)
            {
                SetTasksLabel(tasks, labelId);
            }
        }

        /// <summary>
        /// Same as SetLabelForSelected; with nothing selected SetTasksNote is never reached.
        /// </summary>
        public void SetNoteForSelected(string noteId)
        {
            var tasks = GetSelectedTasks();
            if (tasks.Length > 0)
            {
                SetTasksNote(tasks, noteId);
            }
        }

        /// <summary>
        /// Only the first selected task is considered, and one already marked deleted is ignored
        /// without a prompt. The prompt shows the notification message for now, the task text and a
        /// continue question. Only OK leads to DeleteTask.
        /// </summary>
        public void DeleteSelectedTask()
        {
            var tasks = GetSelectedTasks();
            var task = tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }

            if (task.IsDeleted)
            {
                return;
            }

            var builder = new StringBuilder();
            var now = ContextProviderService.GetCurrentTime(true);
            builder.AppendLine(TaskScheduleHelpers.GetNotificationMessage(task, now) + Resources3.StringTable.GetString(4176));
            builder.AppendLine();
            builder.AppendLine(task.Text);
            builder.AppendLine();
            builder.AppendLine(Resources.Continue + Resources3.StringTable.GetString(8900));

            // Repeated tasks are rescheduled rather than deleted by DeleteTask, so the caption
            // changes to match.
            var caption = task.IsRepeated ? Resources.Question_RescheduleTask : Resources.Question_DeleteTask;
            if (XtraMessageBox.Show(builder.ToString(), caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                DeleteTask(task);
            }
        }

        /// <summary>
        /// Returns false for a null task, an already deleted task, a task missing from the data
        /// layer, or a failed save. A repeated task is not deleted; its alarm time is recalculated
        /// from now instead. After a successful save, the caller's instance receives the resulting
        /// context, so it stays current even if the repository no longer holds that task.
        /// </summary>
        public bool DeleteTask(Task task)
        {
            if (task == null)
            {
                return false;
            }

            if (task.IsDeleted)
            {
                return false;
            }

            // Runs before the unit of work opens, so it happens even when the later load or save
            // fails.
            SharedState.NotepadXtraUserControl.OpenNote(task.Note, true, task);

            // Captured once, so the alarm recalculation and the later UpdateContext both use the
            // same instant.
            var now = ContextProviderService.GetCurrentTime(true);

            using (new DisposableScope())
            {
                using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                {
                    try
                    {
                        var loadedTask = unitOfWork.GetObjectByKey<Task>(task.Id);
                        if (loadedTask == null)
                        {
                            return false;
                        }

                        // Copies the caller's context onto the freshly loaded object before Delete
                        // or UpdateAlarmTime runs on it.
                        loadedTask.SetContext(new TaskSnapshot(task.GetContext()));

                        if (!loadedTask.IsRepeated)
                        {
                            loadedTask.Delete();
                        }
                        else
                        {
                            TaskScheduleHelpers.UpdateAlarmTime(loadedTask, now);
                        }

                        Repository.SaveUnitOfWork(unitOfWork);
                        // Runs only after a successful save, so the caller's task is not updated
                        // when the save throws.
                        task.SetContext(new TaskSnapshot(loadedTask.GetContext()));
                    }
                    catch (Exception exc)
                    {
                        MessageDialogs.ShowException(exc);
                        return false;
                    }
                }

                // Refreshed is raised before the repository reloads, and DataChanged after it.
                OnRefreshed();
                Repository.Refresh();

                // FirstOrDefault rather than First, because a non-repeated task that was just
                // deleted may be absent. In that case the caller's instance is passed through
                // TasksUpdated; a rescheduled task present in the repository gets its context
                // updated and goes through TasksDeleted.
                var currentTask = Repository.Tasks.FirstOrDefault(t => t.Id == task.Id);
                if (currentTask == null)
                {
                    OnTasksUpdated(new TasksEventArgs(new[] { task }));
                }
                else
                {
                    currentTask.UpdateContext(now);
                    OnTasksDeleted(new TasksEventArgs(new[] { currentTask }));
                }

                OnDataChanged();
                UpdateItemStates();
                return true;
            }
        }

        #endregion

        #region Item click handlers

        private void HandleNewTaskClick(object sender, ItemClickEventArgs e)
        {
            NewTask(null);
        }

        /// <summary>
        /// Does nothing with no selection; otherwise the first selected task becomes the template
        /// for a new task.
        /// </summary>
        private void HandleCopyTaskClick(object sender, ItemClickEventArgs e)
        {
            var tasks = GetSelectedTasks();
            var task = tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }

            NewTask(task);
        }

        /// <summary>
        /// The task list control takes precedence when both controls report active; when neither
        /// does, nothing happens. From the task list the new task starts at today's date at
        /// midnight, so CreateTask marks its time of day undefined.
        /// </summary>
        private void NewTask(Task template)
        {
            var tasksControl = AppServices.Instance.GetService<TasksXtraUserControl>();
            var calendarControl = AppServices.Instance.GetService<CalendarXtraUserControl>();
            var scheduler = SharedState.GetSchedulerView();

            if (tasksControl.IsActive)
            {
                var day = ContextProviderService.GetCurrentTime().Date;
                AddTaskAt(day, template);
            }
            else if (calendarControl.IsActive)
            {
                scheduler.CreateAppointmentFromTask(template);
            }
        }

        private void HandleOpenTaskClick(object sender, ItemClickEventArgs e)
        {
            OpenSelectedTask();
        }

        /// <summary>
        /// Mirrors the Enabled rule for NoteItem: it needs a selected task that has a note, and it
        /// opens the note without a task argument.
        /// </summary>
        private void HandleViewNoteClick(object sender, ItemClickEventArgs e)
        {
            var tasks = GetSelectedTasks();
            var task = tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }

            if (task.Note == null)
            {
                return;
            }

            SharedState.NotepadXtraUserControl.OpenNote(task.Note, false, null);
        }

        private void HandleViewTaskClick(object sender, ItemClickEventArgs e)
        {
            OpenSelectedTask();
        }

        private void HandleRefreshClick(object sender, ItemClickEventArgs e)
        {
            RefreshActiveView();
        }

        private void HandleDeleteTaskClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedTask();
        }

        #endregion

        #region Categories

        /// <summary>
        /// The new id is the current maximum plus one, read in the same unit of work before the
        /// dialog opens: with a maximum of 7 the new category gets 8. Cancelling returns null, and
        /// disposing the unit discards the unsaved category. The id is kept in a local because the
        /// category object belongs to the disposed unit; after Refresh, the repository's own copy
        /// is looked up and passed to listeners.
        /// </summary>
        public Category CreateCategory()
        {
            using (new DisposableScope())
            {
                int categoryId;

                using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                {
                    try
                    {
                        var category = new Category(unitOfWork);
                        category.Id = CategoryStore.GetMaxCategoryId(unitOfWork) + 1;

                        using (var form = new CategoryEditXtraForm(category))
                        {
                            if (form.ShowDialog() != DialogResult.OK)
                            {
                                return null;
                            }
                        }

                        Repository.SaveUnitOfWork(unitOfWork);
                        categoryId = category.Id;
                    }
                    catch (Exception exc)
                    {
                        MessageDialogs.ShowException(exc);
                        return null;
                    }
                }

                Repository.Refresh();

                var createdCategory = Repository.GetCategories().FirstOrDefault(c => c.Id == categoryId);
                if (createdCategory == null)
                {
                    return null;
                }

                OnCategoriesAdded(new CategoryEvents.CategoryListEventArgs(new[] { createdCategory }));
                return createdCategory;
            }
        }

        /// <summary>
        /// Loads the category into a fresh unit of work, so the dialog edits an isolated copy that
        /// is discarded on cancel. A missing id, a cancelled dialog, a failed save, or a category
        /// absent after Refresh all give false. Listeners receive the repository's refreshed
        /// instance.
        /// </summary>
        public bool EditCategory(int categoryId)
        {
            using (new DisposableScope())
            {
                using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                {
                    try
                    {
                        var category = unitOfWork.GetObjectByKey<Category>(categoryId);
                        if (category == null)
                        {
                            return false;
                        }

                        using (var form = new CategoryEditXtraForm(category))
                        {
                            if (form.ShowDialog() != DialogResult.OK)
                            {
                                return false;
                            }
                        }

                        Repository.SaveUnitOfWork(unitOfWork);
                    }
                    catch (Exception exc)
                    {
                        MessageDialogs.ShowException(exc);
                        return false;
                    }
                }

                Repository.Refresh();

                var editedCategory = Repository.GetCategories().FirstOrDefault(c => c.Id == categoryId);
                if (editedCategory == null)
                {
                    return false;
                }

                OnCategoriesUpdated(new CategoryEvents.CategoryListEventArgs(new[] { editedCategory }));
                return true;
            }
        }

        /// <summary>
        /// Exceptions not caught further down, from the dialogs, loading or a deletion path, are
        /// shown here and give false.
        /// </summary>
        public bool DeleteCategory(int categoryId)
        {
            try
            {
                return DeleteCategoryCore(categoryId);
            }
            catch (Exception exc)
            {
                MessageDialogs.ShowException(exc);
                return false;
            }
        }

        /// <summary>
        /// Finds the tasks carrying this category in the same unit of work, so their changes and
        /// the category's deletion are saved together. When tasks exist, the confirmation form
        /// returns the choice. Otherwise a Yes/No box with No as the default is shown, and Yes
        /// selects DeleteTasks, which for zero tasks only removes the category.
        /// </summary>
        private bool DeleteCategoryCore(int categoryId)
        {
            using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
            {
                var category = unitOfWork.GetObjectByKey<Category>(categoryId);
                if (category == null)
                {
                    return false;
                }

                var tasks = TaskScheduleHelpers.LoadTasksWithValue(categoryId, unitOfWork);
                StatusHolder choice;

                if (tasks.Length > 0)
                {
                    using (var form = new DeleteCategoryConfirmationXtraForm(category, tasks.Length, unitOfWork))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }

                        choice = form.GetResult();
                    }
                }
                else
                {
                    var question = string.Format(Resources.Question_DeleteCategoryX, category.DisplayName);
                    var result = XtraMessageBox.Show(question, Resources.Captions_DeleteCategory, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result != DialogResult.Yes)
                    {
                        return false;
                    }

                    choice = new StatusHolder(DeleteAction.DeleteTasks);
                }

                using (new DisposableScope())
                {
                    // Counter is passed as the target category for moved tasks. An Endpoint other
                    // than the two handled cases returns false with nothing saved.
                    switch (choice.Endpoint)
                    {
                        case DeleteAction.DeleteTasks:
                            DeleteCategoryWithTasks(categoryId, tasks, unitOfWork);
                            return true;
                        case DeleteAction.MoveTasks:
                            MoveTasksAndDeleteCategory(categoryId, tasks, choice.Counter, unitOfWork);
                            return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// The tasks were loaded in unitOfWork, so their new LabelId values and the category
        /// deletion go out in one SaveUnitOfWork call. If the save fails, the error is shown and
        /// the method returns before Refresh, raising no events.
        /// </summary>
        private void MoveTasksAndDeleteCategory(int categoryId, IEnumerable<Task> tasks, int targetCategoryId, UnitOfWork unitOfWork)
        {
            foreach (var task in tasks)
            {
                task.LabelId = targetCategoryId;
            }

            var taskIds = tasks.Select(t => t.Id).ToArray();

            var category = unitOfWork.GetObjectByKey<Category>(categoryId);
            category.Delete();

            try
            {
                Repository.SaveUnitOfWork(unitOfWork);
            }
            catch (Exception exc)
            {
                MessageDialogs.ShowException(exc);
                return;
            }

            // This lookup runs before Refresh, so it reads the repository's category list from
            // before the deletion. The event is raised after Refresh, so listeners that rebuild
            // from the repository no longer see the category.
            var deletedCategory = Repository.GetCategories().FirstOrDefault(c => c.Id == categoryId);

            Repository.Refresh();

            if (deletedCategory != null)
            {
                OnCategoriesDeleted(new CategoryEvents.CategoryListEventArgs(new[] { deletedCategory }));
            }

            // Looked up after Refresh, so listeners receive repository instances that already
            // carry the target category.
            var movedTasks = Repository.Tasks.Where(t => taskIds.Any(id => t.Id == id)).ToArray();
            OnTasksDeleted(new TasksEventArgs(movedTasks));
        }

        /// <summary>
        /// Each task and the category are deleted in the same unit of work and saved in one call.
        /// As in the move path, a failed save is shown and ends the method before any refresh or
        /// event.
        /// </summary>
        private void DeleteCategoryWithTasks(int categoryId, IEnumerable<Task> tasks, UnitOfWork unitOfWork)
        {
            var taskIds = new List<string>();
            foreach (var task in tasks)
            {
                task.Delete();
                taskIds.Add(task.Id);
            }

            var category = unitOfWork.GetObjectByKey<Category>(categoryId);
            category.Delete();

            try
            {
                Repository.SaveUnitOfWork(unitOfWork);
            }
            catch (Exception exc)
            {
                MessageDialogs.ShowException(exc);
                return;
            }

            // As with the move path, the category list is read before Refresh and the event is
            // raised after it.
            var deletedCategory = Repository.GetCategories().FirstOrDefault(c => c.Id == categoryId);

            // The task lookup and TasksUpdated both come before Refresh, so listeners get the
            // instances the repository held when the deletion was saved.
            var removedTasks = Repository.Tasks.Where(t => taskIds.Any(id => t.Id == id)).ToArray();
            OnTasksUpdated(new TasksEventArgs(removedTasks));
            Repository.Refresh();

            if (deletedCategory != null)
            {
                OnCategoriesDeleted(new CategoryEvents.CategoryListEventArgs(new[] { deletedCategory }));
            }
        }

        #endregion

        /// <summary>
        /// Each source task is copied into a new Task in a fresh unit of work, with copyAll
        /// forwarded to CopyFrom. Ids are read only after the save succeeds; on failure the method
        /// returns before Refresh and raises no event. An empty input still saves an empty unit,
        /// refreshes, and raises TasksSaved with an empty array.
        /// </summary>
        public void CopyTasks(IEnumerable<Task> tasks, bool copyAll)
        {
            using (new DisposableScope())
            {
                var copies = new List<Task>();
                string[] taskIds;

                using (var unitOfWork = new UnitOfWork(Repository.GetDataLayer(), new IDisposable[0]))
                {
                    foreach (var task in tasks)
                    {
                        var copy = new Task(unitOfWork);
                        copy.CopyFrom(task, copyAll);
                        copies.Add(copy);
                    }

                    try
                    {
                        Repository.SaveUnitOfWork(unitOfWork);
                    }
                    catch (Exception exc)
                    {
                        MessageDialogs.ShowException(exc);
                        return;
                    }

                    taskIds = copies.Select(t => t.Id).ToArray();
                }

                Repository.Refresh();

                // Repository instances of the copies receive the same context update and cleared
                // alarm time as a task added through AddTaskAt.
                var copiedTasks = Repository.Tasks.Where(t => taskIds.Any(id => t.Id == id)).ToArray();
                foreach (var task in copiedTasks)
                {
                    task.UpdateContext(ContextProviderService.GetCurrentTime(true));
                    task.Context_AlarmTime = null;
                }

                OnTasksSaved(new TasksEventArgs(copiedTasks));
            }
        }

        #region Events

        public event EventHandler<TasksEventArgs> TasksAdded;

        /// <summary>
        /// Each raiser copies the delegate into a local, so an unsubscribe between the null check
        /// and the call cannot leave a null delegate to invoke.
        /// </summary>
        protected virtual void OnTasksAdded(TasksEventArgs e)
        {
            var handler = TasksAdded;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised by DeleteTasks, by DeleteTask when the task is gone after Refresh, and by
        /// DeleteCategoryWithTasks before its Refresh.
        /// </summary>
        public event EventHandler<TasksEventArgs> TasksUpdated;

        protected virtual void OnTasksUpdated(TasksEventArgs e)
        {
            var handler = TasksUpdated;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised after saves in OpenTaskById, ApplyLabel, ApplyNote, MoveTasksAndDeleteCategory,
        /// and DeleteTask when the task is still present.
        /// </summary>
        public event EventHandler<TasksEventArgs> TasksDeleted;

        protected virtual void OnTasksDeleted(TasksEventArgs e)
        {
            var handler = TasksDeleted;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised by AddTaskAt with one task and by CopyTasks with every copy found after Refresh.
        /// </summary>
        public event EventHandler<TasksEventArgs> TasksSaved;

        protected virtual void OnTasksSaved(TasksEventArgs e)
        {
            var handler = TasksSaved;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised by both category deletion paths after Refresh, carrying the instance read before
        /// the reload.
        /// </summary>
        public event EventHandler<CategoryEvents.CategoryListEventArgs> CategoriesDeleted;

        protected virtual void OnCategoriesDeleted(CategoryEvents.CategoryListEventArgs e)
        {
            var handler = CategoriesDeleted;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised only by EditCategory, with the repository instance found after Refresh.
        /// </summary>
        public event EventHandler<CategoryEvents.CategoryListEventArgs> CategoriesUpdated;

        protected virtual void OnCategoriesUpdated(CategoryEvents.CategoryListEventArgs e)
        {
            var handler = CategoriesUpdated;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised only by CreateCategory once the new id is found in the refreshed category list.
        /// </summary>
        public event EventHandler<CategoryEvents.CategoryListEventArgs> CategoriesAdded;

        protected virtual void OnCategoriesAdded(CategoryEvents.CategoryListEventArgs e)
        {
            var handler = CategoriesAdded;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised only at the end of a successful DeleteTask, after the task events.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        protected virtual void OnDataChanged()
        {
            var handler = DataChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised only by DeleteTask, after the save and before Repository.Refresh.
        /// </summary>
        public event EventHandler Refreshed;

        protected virtual void OnRefreshed()
        {
            var handler = Refreshed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
