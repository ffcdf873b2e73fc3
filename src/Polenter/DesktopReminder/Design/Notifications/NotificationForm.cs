/*
 * Shows one task's reminder in a window and turns the user's choice into a result that the caller
 * reads through GetFormState and GetTaskId. OnLoad injects the service fields and then subscribes
 * to timer, sound, sync, command and notepad events. OnShown fills in the texts, sets a default
 * alarm time, runs one clock tick and starts the sound. Every second the window closes itself once
 * the task is no longer due within 24 hours. Done, Dismiss and Snooze each record a state, set
 * DialogResult to OK and close; OnClosing unsubscribes the outside events and stops the sound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using ae;
using App.Events;
using App.Tasks.Events;
using ch;
using DateProviders;
using DateUtilities;
using Dialogs;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Xpo;
using NoteEvents;
using p;
using Polenter.DesktopReminder.Design.Controls;
using Polenter.DesktopReminder.Design.Notepad;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using DevExpress.XtraEditors.Controls;
using Reminders;
using Resources2;
using Resources3;
using SoundProfiles;
using StatusColors;
using Synchronization2;
using TaskActions;
using TaskScheduling;
using TaskSnapshots;
using TaskSelection;
using Tasks.Commands;
using TaskViews;
using TimeEvents;
using TrayMinimization;

namespace Polenter.DesktopReminder.Design.Notifications
{
    public class NotificationForm : XtraForm
    {
        #region Services

        /// <summary>
        /// Every [Service] field stays null until OnLoad calls InjectServices, so nothing that runs
        /// before OnLoad, such as the constructors or the Task setter, may use them.
        /// </summary>
        [Service]
        private ReminderSounds SoundService;

        [Service]
        private SyncManager SyncService;

        [Service]
        private TaskCommandHandler TaskCommandService;

        [Service]
        private IDateSource DateService;

        [Service]
        private ITimeNotifier TimeNotifier;

        [Service]
        private SoundProfileController ProfileService;

        [Service]
        private StatusColorProvider ColorService;

        [Service]
        private ITrayHost TrayHost;

        [Service]
        private SelectionForwarder SelectionService;

        [Service]
        private ITaskCommands TaskCommands;

        #endregion Services

        /// <summary>
        /// The task instance shown by the form; UpdateNoteList also reads its Session to load the
        /// notes.
        /// </summary>
        private Task _task;

        /// <summary>
        /// Set at the start of OnClosing, so a handler that runs while the form closes, such as the
        /// snooze that OnClosing itself triggers, does not call Close a second time; volatile
        /// because the flag is read outside the closing call chain.
        /// </summary>
        private volatile Boolean _closeThreadIsRunning;

        /// <summary>
        /// Keeps its default value until Done, Dismiss or ScheduleAlarm records how the reminder
        /// ended.
        /// </summary>
        private NotificationState _formState;

        /// <summary>
        /// Always set through the Task setter, so it is null whenever Task is null;
        /// OnSyncService_QueuedChanged uses it to find the task again after a sync.
        /// </summary>
        private String _taskId;

        public NotificationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Task is assigned after InitializeComponent, but the controls are filled only later in
        /// OnShown.
        /// </summary>
        public NotificationForm(Task task) : this()
        {
            Task = task;
        }

        private Task Task
        {
            get { return _task; }
            // Keeps _taskId in step with the task, including resetting it to null.
            set
            {
                _task = value;
                SetTaskId(Task != null ? Task.Id : null);
            }
        }

        internal NotificationState GetFormState()
        {
            return _formState;
        }

        private void SetFormState(NotificationState value)
        {
            _formState = value;
        }

        internal String GetTaskId()
        {
            return _taskId;
        }

        private void SetTaskId(String value)
        {
            _taskId = value;
        }

        /// <summary>
        /// Swaps in a task (possibly null) and redraws; with null, UpdateTexts returns at once and
        /// UpdateTimeInformation stops after enabling the buttons, because GetTaskStartTime yields
        /// DateTime.MaxValue.
        /// </summary>
        internal void UpdateCurrentTask(Task task)
        {
            Task = task;
            UpdateTexts();
            UpdateTimeInformation();
        }

        #region Event Handlers

        /// <summary>
        /// Runs from OnLoad after injection, because it dereferences the service fields; OnClosing
        /// removes each handler attached to an object outside the form, while the handlers on the
        /// form's own controls are left in place.
        /// </summary>
        private void SubscribeEvents()
        {
            SimpleButton_Done.Click += OnSimpleButton_Done_Click;
            DropDownButton_Dismiss.Click += OnDropDownButton_Dismiss_Click;
            DropDownButton_Snooze.Click += OnDropDownButton_Snooze_Click;
            SimpleButton_StopSound.Click += OnSimpleButton_StopSound_Click;
            SimpleButton_ShowTask.Click += OnSimpleButton_ShowTask_Click;
            BarItemSnooze.ItemClick += OnBarItemSnooze_ItemClick;
            BarItemMoveTask.ItemClick += OnBarItemMoveTask_ItemClick;
            BarItemDismiss.ItemClick += OnBarItemDismiss_ItemClick;
            BarItemDelete.ItemClick += OnBarItemDelete_ItemClick;
            LookUpEdit_Notes.EditValueChanged += OnLookUpEdit_Notes_EditValueChanged;
            LookUpEdit_Notes.NewNoteButtonClick += OnLookUpEdit_Notes_NewNoteButtonClick;
            LookUpEdit_Notes.OpenNoteButtonClick += OnLookUpEdit_Notes_OpenNoteButtonClick;
            TimeNotifier.NewSecondHasCome += OnNewSecondHasCome;
            TimeNotifier.NewMinuteHasCome += OnTimerEvents_NewMinuteHasCome;
            SoundService.Changed += OnSoundService_Changed;
            ProfileService.ProfileChanged += OnProfileService_ProfileChanged;
            SyncService.QueuedChanged += OnSyncService_QueuedChanged;
            TaskCommandService.TasksDeleted += OnTasksDeleted;
            Edit_AlarmTime.ButtonClick += OnEditAlarmTime_ButtonClick;
            Edit_AlarmTime.EditValueChanged += OnEditAlarmTime_EditValueChanged;
            SharedState.NotepadXtraUserControl.NotesDeleted += OnNotesDeleted;
        }

        private void OnTimerEvents_NewMinuteHasCome(object sender, TimeTickEventArgs e)
        {
            UpdateTimeInformation();
        }

        /// <summary>
        /// Also drives the auto-close: a null task, a task without time of day, or one starting
        /// more than 24 hours ahead closes the form. It tests the in-memory Task, not a database
        /// copy.
        /// </summary>
        private void OnNewSecondHasCome(object sender, TimeTickEventArgs e)
        {
            if (!IsTaskDueSoon(Task))
            {
                CloseIfNotClosing();
                return;
            }

            TextEdit_CurrentTime.Text = e.GetTime().ToLongTimeString();
            UpdateStopSoundButton();
        }

        private void OnTasksDeleted(object sender, TasksEventArgs e)
        {
            UpdateTexts();
        }

        /// <summary>
        /// Passes the chosen time to TaskCommands.SetDate without recording a state or closing the
        /// form.
        /// </summary>
        private void OnBarItemMoveTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            var time = Edit_AlarmTime.Time;
            TaskCommands.SetDate(time);
        }

        private void OnBarItemSnooze_ItemClick(object sender, ItemClickEventArgs e)
        {
            ScheduleAlarm(Edit_AlarmTime.Time);
        }

        private void OnBarItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteCurrentTask();
        }

        private void OnBarItemDismiss_ItemClick(object sender, ItemClickEventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Acts only when the note selected in the lookup is among the deleted ones; the note and
        /// the task are reloaded so the task's Note reflects the deletion before the list is
        /// rebuilt.
        /// </summary>
        private void OnNotesDeleted(object sender, NoteListEventArgs e)
        {
            var selectedNote = LookUpEdit_Notes.FindSelectedNote();
            if (selectedNote == null)
                return;

            if (e.Notes.All(note => note.Id != selectedNote.Id))
                return;

            selectedNote.Reload();
            Task.Reload();
            UpdateNoteList();
        }

        private void OnLookUpEdit_Notes_OpenNoteButtonClick(object sender, EventArgs e)
        {
            var selectedNote = LookUpEdit_Notes.FindSelectedNote();
            if (selectedNote == null)
                return;

            SharedState.NotepadXtraUserControl.OpenNote(selectedNote, false, null);
        }

        /// <summary>
        /// Returns when the primary store has no note collection.
        /// </summary>
        private void OnLookUpEdit_Notes_NewNoteButtonClick(object sender, EventArgs e)
        {
            if (SharedState.GetPrimaryStore().GetNotes() == null)
                return;
            CreateNote();
        }

        /// <summary>
        /// Works in its own UnitOfWork; over the note limit it continues only if
        /// RequestProActivation returns true. If the dialog is not confirmed, the unit of work is
        /// disposed without saving, so the new note is dropped. The task is fetched again inside
        /// the same unit of work because XPO references must belong to one session, and a task that
        /// is missing or deleted there is left alone.
        /// </summary>
        private void CreateNote()
        {
            try
            {
                using (var unitOfWork = new UnitOfWork(SyncService.GetDataLayer()))
                {
                    var notes = new NoteXpCollection(unitOfWork);
                    if (!NotepadXtraUserControl.IsWithinNoteLimit(notes.Count) && !NotepadXtraUserControl.RequestProActivation())
                        return;

                    var note = new Note(unitOfWork);
                    using (var newNoteForm = new NewNoteXtraForm(note))
                    {
                        if (newNoteForm.ShowDialog() != DialogResult.OK)
                            return;

                        var task = unitOfWork.GetObjectByKey<Task>(Task.Id);
                        if (task == null || task.IsDeleted)
                            return;

                        task.Note = note;
                        SyncService.SaveUnitOfWork(unitOfWork);
                        SharedState.GetPrimaryStore().Synchronize(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageDialogs.ShowException(ex);
            }
        }

        /// <summary>
        /// NoteChanged reloads Task before UpdateLowerNoteText reads Task.Note, so this order keeps
        /// the lower text in step with the new selection.
        /// </summary>
        private void OnLookUpEdit_Notes_EditValueChanged(object sender, EventArgs e)
        {
            NoteChanged();
            UpdateLowerNoteText(Task);
        }

        /// <summary>
        /// Returns without writing when the selected object is the very instance the task already
        /// references. Otherwise the task and the note are both loaded by key into a fresh unit of
        /// work, saved, and Task is reloaded to see the change. Clearing the selection stores a
        /// null note.
        /// </summary>
        private void NoteChanged()
        {
            try
            {
                var selectedNote = LookUpEdit_Notes.FindSelectedNote();
                if (ReferenceEquals(Task.Note, selectedNote))
                    return;

                using (var unitOfWork = new UnitOfWork(SyncService.GetDataLayer()))
                {
                    var task = unitOfWork.GetObjectByKey<Task>(Task.Id);
                    if (task == null || task.IsDeleted)
                        return;

                    if (selectedNote == null)
                        task.Note = null;
                    else
                        task.Note = unitOfWork.GetObjectByKey<Note>(selectedNote.Id);

                    SyncService.SaveUnitOfWork(unitOfWork);
                    Task.Reload();
                }
            }
            catch (Exception ex)
            {
                MessageDialogs.ShowException(ex);
            }
        }

        /// <summary>
        /// Selects only this task in the main view, when a selection object exists, and shows the
        /// main window; the reminder stays open.
        /// </summary>
        private void OnSimpleButton_ShowTask_Click(object sender, EventArgs e)
        {
            var taskSelection = SelectionService.TaskSelection;
            if (taskSelection != null)
                taskSelection.SetSelectedTasks(new[] {Task});

            TrayHost.ShowWindow();
        }

        /// <summary>
        /// Ignored while the sync is still queued. Afterwards the task is looked up by id among the
        /// synced tasks and the form closes if the task is gone or not due. After the first close
        /// has set _closeThreadIsRunning, a later CloseIfNotClosing does nothing.
        /// </summary>
        private void OnSyncService_QueuedChanged(object sender, EventArgs e)
        {
            var syncManager = (SyncManager) sender;
            if (syncManager.IsQueued())
                return;

            if (GetTaskId() == null)
                CloseIfNotClosing();

            var task = syncManager.Tasks.FirstOrDefault(item => item.Id == GetTaskId());
            UpdateCurrentTask(task);

            if (!IsTaskDueSoon(task))
                CloseIfNotClosing();
        }

        private void OnEditAlarmTime_EditValueChanged(object sender, EventArgs e)
        {
            UpdateTimeInformation();
        }

        /// <summary>
        /// Nothing happens for a task with no time of day. Offsets build on the later of the edited
        /// time and now, so repeated presses add to an alarm that already lies in the future rather
        /// than to a past one.
        /// </summary>
        private void OnEditAlarmTime_ButtonClick(Object sender, ButtonPressedEventArgs e)
        {
            var taskStartTime = GetTaskStartTime();
            if (taskStartTime == DateTime.MaxValue)
                return;

            var now = DateService.GetCurrentTime(true);
            var currentTime = Edit_AlarmTime.Time > now
                ? Edit_AlarmTime.Time
                : now;
            var tag = ((String) e.Button.Tag);

            // These two checks are not exclusive with the ones below; after either of them,
            // execution goes on and ends in UpdateTimeInformation.
            if (tag == StringTable.DecodeString(944))
                Edit_AlarmTime.Time = taskStartTime;

            if (tag == StringTable.DecodeString(940))
                Edit_AlarmTime.Time = now;

            // Rounds up to the next full hour and keeps the seconds: 14:25:30 becomes 15:25:30
            // minus 25 minutes, which is 15:00:30. A time already on the hour is left unchanged,
            // and the early return skips UpdateTimeInformation.
            if (tag == StringTable.DecodeString(2440))
            {
                if (currentTime.Minute != 0)
                    Edit_AlarmTime.Time = currentTime.AddHours(1).AddMinutes(-currentTime.Minute);
                return;
            }

            // The whole tag is parsed as a minute count, so such tags must be plain integers. A
            // result before now is raised to now: with currentTime 10:10, offset -30 and now
            // 10:00, the result 9:40 becomes 10:00.
            if (tag.StartsWith(StringTable.DecodeString(932)) || tag.StartsWith(StringTable.DecodeString(544)))
            {
                var newTime = currentTime.AddMinutes(int.Parse(tag));
                if (newTime < now)
                    newTime = now;
                Edit_AlarmTime.Time = newTime;
            }

            UpdateTimeInformation();
        }

        /// <summary>
        /// A change of sound profile stops whatever reminder sound is playing.
        /// </summary>
        private void OnProfileService_ProfileChanged(object sender, EventArgs e)
        {
            SoundService.CloseSoundPlayer();
        }

        /// <summary>
        /// Only disables the button; the next second tick re-evaluates it through
        /// UpdateStopSoundButton.
        /// </summary>
        private void OnSoundService_Changed(object sender, EventArgs e)
        {
            SimpleButton_StopSound.Enabled = false;
        }

        private void OnSimpleButton_StopSound_Click(object sender, EventArgs e)
        {
            SoundService.CloseSoundPlayer();
            SimpleButton_StopSound.Enabled = false;
        }

        private void OnDropDownButton_Snooze_Click(object sender, EventArgs e)
        {
            ScheduleAlarm(Edit_AlarmTime.Time);
        }

        private void OnDropDownButton_Dismiss_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Deletes the task, then records Deleted and sets DialogResult to OK so that OnClosing
        /// does not snooze it again. Nothing happens when the primary store has no task collection.
        /// </summary>
        private void OnSimpleButton_Done_Click(object sender, EventArgs e)
        {
            if (SharedState.GetPrimaryStore().Tasks == null)
                return;

            TaskCommandService.DeleteTask(Task);
            SetFormState(NotificationState.Deleted);
            DialogResult = DialogResult.OK;
            CloseIfNotClosing();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Synchronized locks on the form instance, as does SaveAlarmTime, so the two never run at
        /// the same time. The database copy receives a snapshot of the in-memory task's context,
        /// which carries values such as Context_AlarmTime over. Any exception while loading yields
        /// null, which callers treat like a missing task.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private Task GetCompleteTaskFromDb(Session session)
        {
            if (Task == null)
                return null;

            Task taskFromDb = null;
            try
            {
                var task = session.GetObjectByKey<Task>(Task.Id);
                if (task != null)
                {
                    task.SetContext(new TaskSnapshot(Task.GetContext()));
                    taskFromDb = task;
                }
            }
            catch (Exception)
            {
                taskFromDb = null;
            }
            return taskFromDb;
        }

        /// <summary>
        /// A task already started counts as due, so an overdue reminder stays open. Otherwise the
        /// limit is inclusive: a start exactly 24 hours ahead gives TotalHours 24 and returns true,
        /// while 24 hours and one second returns false.
        /// </summary>
        private Boolean IsTaskDueSoon(Task task)
        {
            if (task == null)
                return false;

            var taskStartTime = GetStartTimeOfTask(task);
            if (taskStartTime == DateTime.MaxValue)
                return false;

            var now = DateService.GetCurrentTime();
            if (taskStartTime <= now)
                return true;

            var timeBetweenNowAndTask = taskStartTime - now;
            return !(timeBetweenNowAndTask.TotalHours > 24);
        }

        /// <summary>
        /// Gibt den von der Enddatenhaltung gespeicherten Starttermin aus,
        /// ist dieser undefiniert, wird der Termin in der "Zukunft" geliefert
        /// </summary>
        private DateTime GetTaskStartTime()
        {
            // A short-lived Session gives a fresh copy from the data layer instead of the possibly
            // stale in-memory task.
            using (var session = new Session(SyncService.GetDataLayer()))
            {
                var taskFromDb = GetCompleteTaskFromDb(session);
                return GetStartTimeOfTask(taskFromDb);
            }
        }

        /// <summary>
        /// DateTime.MaxValue is the sentinel for "no usable start time", and every caller compares
        /// against it.
        /// </summary>
        private DateTime GetStartTimeOfTask(Task taskFromDb)
        {
            if (taskFromDb == null)
                return DateTime.MaxValue;

            if (!taskFromDb.IsTimeOfDayDefined)
                return DateTime.MaxValue;

            return taskFromDb.StartTime;
        }

        /// <summary>
        /// Internal, so code outside the form can snooze it. The order matters: DialogResult OK
        /// must be set before closing, or OnClosing would snooze a second time.
        /// </summary>
        internal void ScheduleAlarm(DateTime alarmTime)
        {
            SaveAlarmTime(alarmTime);
            SetFormState(NotificationState.Snoozed);
            DialogResult = DialogResult.OK;
            CloseIfNotClosing();
        }

        /// <summary>
        /// Writes only to the in-memory task's context and saves nothing to a session itself. A
        /// task without time of day gets null, so a Dismiss with DateTime.MaxValue also stores null
        /// for such a task.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void SaveAlarmTime(DateTime timeToShow)
        {
            if (Task == null)
                return;

            if (Task.IsTimeOfDayDefined)
                Task.Context_AlarmTime = timeToShow;
            else
                Task.Context_AlarmTime = null;
        }

        private void CloseIfNotClosing()
        {
            if (!_closeThreadIsRunning)
                Close();
        }

        /// <summary>
        /// Nothing happens when the primary store has no task collection.
        /// </summary>
        private void Dismiss()
        {
            if (SharedState.GetPrimaryStore().Tasks == null)
                return;

            // No alarm is left due, so the reminder does not come back on the next tick.
            SaveAlarmTime(DateTime.MaxValue);
            SetFormState(NotificationState.Dismissed);
            DialogResult = DialogResult.OK;
            CloseIfNotClosing();
        }

        /// <summary>
        /// Unlike Done, this sets no state and does not close the form; the TasksDeleted event then
        /// triggers UpdateTexts.
        /// </summary>
        private void DeleteCurrentTask()
        {
            if (SharedState.GetPrimaryStore().Tasks == null)
                return;

            if (Task != null)
                TaskCommandService.DeleteTasks(new[] {Task});
        }

        /// <summary>
        /// The default alarm is now plus the remind-later setting, never less than one minute: a
        /// setting of 0 gives now + 1 minute. The immediate tick shows the clock at once and closes
        /// the form if the task is no longer due. TopMost is set and then cleared, which brings the
        /// window to the front without keeping it always on top.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            UpdateTexts();

            var remindLaterMinutes = Settings.Default.RemindLaterMinuteCount;
            if (remindLaterMinutes < 1)
                remindLaterMinutes = 1;
            Edit_AlarmTime.Time = DateService.GetCurrentTime(true).AddMinutes(remindLaterMinutes);

            OnNewSecondHasCome(TimeNotifier, new TimeTickEventArgs(DateService.GetCurrentTime()));
            UpdateTimeInformation();
            Refresh();
            PlayReminderSound();

            TopMost = true;
            Activate();
            SimpleButton_ShowTask.Focus();
            TopMost = false;
        }

        /// <summary>
        /// Enabled only while the profile is not silent and a player is still active.
        /// </summary>
        private void UpdateStopSoundButton()
        {
            SimpleButton_StopSound.Enabled = ProfileService.GetProfile().GetMode() != ProfileMode.Silent && SoundService.IsPlayerActive();
        }

        /// <summary>
        /// Done, Dismiss and the note lookup need the primary store's task collection. Without a
        /// start time the method stops early and leaves the remaining labels unchanged. Negative
        /// spans, meaning the task is overdue or the alarm lies in the past, are drawn in the back
        /// color; other spans use the border color. Snooze is allowed only for an alarm that is not
        /// in the past.
        /// </summary>
        private void UpdateTimeInformation()
        {
            var hasTasks = SharedState.GetPrimaryStore().Tasks != null;
            SimpleButton_Done.Enabled = hasTasks;
            DropDownButton_Dismiss.Enabled = hasTasks;
            LookUpEdit_Notes.Enabled = hasTasks;
            LookUpEdit_Notes.UpdateNoteButtonState();

            var currentTaskAlarmTime = GetTaskStartTime();
            if (currentTaskAlarmTime == DateTime.MaxValue)
                return;

            var now = DateService.GetCurrentTime(true);
            var timeBetweenNowAndTask = currentTaskAlarmTime - now;
            TextEdit_TimeToTask.Text = DateHelper.FormatDuration(timeBetweenNowAndTask);
            TextEdit_TimeToTask.Properties.Appearance.ForeColor = timeBetweenNowAndTask < TimeSpan.Zero
                ? ColorService.GetBackColor()
                : ColorService.GetBorderColor();

            var editTime = (DateTime) Edit_AlarmTime.EditValue;
            var timeBetweenNowAndAlarm = editTime - now;
            LabelItem_TimeUntilAlarm.Text = String.Format(Resources.Notification_InX, DateHelper.FormatDuration(timeBetweenNowAndAlarm));

            if (timeBetweenNowAndAlarm < TimeSpan.Zero)
            {
                LabelItem_TimeUntilAlarm.AppearanceItemCaption.ForeColor = ColorService.GetBackColor();
            }
            else
            {
                LabelItem_TimeUntilAlarm.AppearanceItemCaption.ForeColor = ColorService.GetBorderColor();
            }

            DropDownButton_Snooze.Enabled = timeBetweenNowAndAlarm >= TimeSpan.Zero;
            LabelItem_AlarmOffset.AppearanceItemCaption.ForeColor = ColorService.GetBorderColor();

            // Offset is start minus alarm: with start 10:00 and alarm 10:15 it is -15 minutes,
            // which selects the "after start" text; with an alarm of 9:45 it is +15 minutes, which
            // selects the "before start" text.
            if (editTime == currentTaskAlarmTime)
            {
                LabelItem_AlarmOffset.Text = Resources.TaskEditor_ShowAlarmWhenTaskStarts;
            }
            else
            {
                var alarmOffset = currentTaskAlarmTime - editTime;
                if (alarmOffset < TimeSpan.Zero)
                    LabelItem_AlarmOffset.Text = String.Format(Resources.TaskEditor_ShowAlarmXAfterTaskStarts,
                        DateHelper.FormatDurationWithOptions(alarmOffset, true));
                else
                    LabelItem_AlarmOffset.Text = String.Format(Resources.TaskEditor_ShowAlarmXBeforeTaskStarts,
                        DateHelper.FormatDuration(alarmOffset));
            }

            ((RepositoryItemButtonEdit) Edit_AlarmTime.Properties).Buttons[1].Enabled =
                now < currentTaskAlarmTime;
            ((RepositoryItemButtonEdit) Edit_AlarmTime.Properties).Buttons[3].Enabled = editTime.Minute != 0;
        }

        /// <summary>
        /// Here the button follows the playback state reported after PlayReminder, which is a
        /// different check from the profile mode used in UpdateStopSoundButton.
        /// </summary>
        private void PlayReminderSound()
        {
            SoundService.PlayReminder();
            SimpleButton_StopSound.Enabled = SoundService.GetPlaybackState() == ProfileMode.Sound && SoundService.IsPlayerActive();
        }

        /// <summary>
        /// In the designer no services exist, so injection and subscription are skipped. Injection
        /// must come first because SubscribeEvents uses the service fields.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;

            AppServices.Instance.InjectServices(this);
            InitializeEditors();
            SubscribeEvents();
        }

        private void InitializeEditors()
        {
            Edit_Alarm_EditValueChangedDelay();
        }

        /// <summary>
        /// Applies the configured delay before EditValueChanged fires, so typing in the time editor
        /// does not recompute on every keystroke.
        /// </summary>
        private void Edit_Alarm_EditValueChangedDelay()
        {
            Edit_AlarmTime.Properties.EditValueChangedDelay = Settings.Default.EditValueChangedDelay;
        }

        /// <summary>
        /// The flag is set first so that the snooze below, which calls CloseIfNotClosing, does not
        /// start a second close. A form closed without an OK result, such as through the window's
        /// close box, is snoozed to the edited time, but only while the sync service is not active.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _closeThreadIsRunning = true;

            if (!SyncService.IsActive() && DialogResult != DialogResult.OK)
                OnDropDownButton_Snooze_Click(DropDownButton_Snooze, EventArgs.Empty);

            TimeNotifier.NewSecondHasCome -= OnNewSecondHasCome;
            TimeNotifier.NewMinuteHasCome -= OnTimerEvents_NewMinuteHasCome;
            SoundService.Changed -= OnSoundService_Changed;
            ProfileService.ProfileChanged -= OnProfileService_ProfileChanged;
            SyncService.QueuedChanged -= OnSyncService_QueuedChanged;
            TaskCommandService.TasksDeleted -= OnTasksDeleted;
            SharedState.NotepadXtraUserControl.NotesDeleted -= OnNotesDeleted;
            SoundService.CloseSoundPlayer();

            base.OnClosing(e);
        }

        /// <summary>
        /// Title vom Dialog muß sich ändern, falls sich der Titel vom Aufgabe ändert
        /// </summary>
        private void UpdateTexts()
        {
            // Both the texts and the lower note are built from the fresh database copy; if it
            // cannot be loaded, the previous texts stay. The title is the first line of the task
            // text, or the start time when the text is empty.
            using (var session = new Session(SyncService.GetDataLayer()))
            {
                var task = GetCompleteTaskFromDb(session);
                if (task == null)
                    return;

                Text = GetTitle(task);
                TextEdit_Date.Text = GetTextOfDateAndTime(task);
                MemoEditControl_Text.Text = TaskScheduleHelpers.GetTaskText(task);
                UpdateNoteList();
                UpdateLowerNoteText(task);
            }
        }

        private void UpdateLowerNoteText(Task task)
        {
            LabelItem_LowerNote.Text = GetLowerNoteText(task);
        }

        /// <summary>
        /// Returns an empty string for a null task. When the task has a note, an extra line comes
        /// before the notification message, which is built for the current time.
        /// </summary>
        private String GetLowerNoteText(Task task)
        {
            if (task == null)
                return String.Empty;

            StringBuilder contentText = new StringBuilder();
            if (task.Note != null)
                contentText.AppendLine(Resources.Notification_TaskContentWillBeAddedToNote);

            contentText.Append(TaskScheduleHelpers.GetNotificationMessage(task, DateService.GetCurrentTime(true)));
            return contentText.ToString();
        }

        /// <summary>
        /// Notes are loaded from the in-memory task's session, and the task's current note is then
        /// selected.
        /// </summary>
        private void UpdateNoteList()
        {
            var notes = new NoteXpCollection(Task.Session);
            LookUpEdit_Notes.PopulateNotes(notes);
            LookUpEdit_Notes.SelectNote(Task.Note);
        }

        private String GetTitle(Task task)
        {
            if (task == null)
                throw new ArgumentNullException(StringTable.DecodeString(4264));

            if (String.IsNullOrEmpty(task.Text))
                return task.StartTime.ToString();
            else
                return TaskScheduleHelpers.GetFirstLine(task.Text);
        }

        /// <summary>
        /// The long date is always shown; only for tasks with a time of day is the formatted time
        /// appended through a format string from the string table.
        /// </summary>
        private String GetTextOfDateAndTime(Task task)
        {
            if (task == null)
                throw new ArgumentNullException(StringTable.DecodeString(4264));

            var text = new StringBuilder();
            text.Append(task.StartTime.ToLongDateString());
            if (task.IsTimeOfDayDefined)
            {
                var timeText = String.Format(Resources.Notification_atX, Task.StartTime.ToShortTimeString());
                text.Append(String.Format(StringTable.DecodeString(4268), timeText));
            }

            return text.ToString();
        }

        #endregion Private Methods

        /// <summary>
        /// Disposes the designer's component container, which owns the popup menus and the bar
        /// manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout. The snooze button is the AcceptButton, so pressing Enter snoozes.
        /// The alarm editor gets a default button plus ten buttons configured from resources, and
        /// UpdateTimeInformation toggles entries 1 and 3 of that list. The bar items use ids 0 to
        /// 3, with MaxItemId set to 4.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            this.PictureBox_Icon = new System.Windows.Forms.PictureBox();
            this.LayoutControl_Main = new DevExpress.XtraLayout.LayoutControl();
            this.LookUpEdit_Notes = new Polenter.DesktopReminder.Design.Controls.NoteSearchLookUpEdit();
            this.GridView_Notes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SimpleButton_ShowTask = new DevExpress.XtraEditors.SimpleButton();
            this.Edit_AlarmTime = new DevExpress.XtraEditors.TimeEdit();
            this.SimpleButton_StopSound = new DevExpress.XtraEditors.SimpleButton();
            this.DropDownButton_Snooze = new DevExpress.XtraEditors.DropDownButton();
            this.PopupMenu_Snooze = new DevExpress.XtraBars.PopupMenu(this.components);
            this.BarItemSnooze = new DevExpress.XtraBars.BarButtonItem();
            this.BarItemMoveTask = new DevExpress.XtraBars.BarButtonItem();
            this.BarManager_Main = new DevExpress.XtraBars.BarManager(this.components);
            this.BarDockControl_Top = new DevExpress.XtraBars.BarDockControl();
            this.BarDockControl_Bottom = new DevExpress.XtraBars.BarDockControl();
            this.BarDockControl_Left = new DevExpress.XtraBars.BarDockControl();
            this.BarDockControl_Right = new DevExpress.XtraBars.BarDockControl();
            this.BarItemDismiss = new DevExpress.XtraBars.BarButtonItem();
            this.BarItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.DropDownButton_Dismiss = new DevExpress.XtraEditors.DropDownButton();
            this.PopupMenu_Dismiss = new DevExpress.XtraBars.PopupMenu(this.components);
            this.SimpleButton_Done = new DevExpress.XtraEditors.SimpleButton();
            this.TextEdit_TimeToTask = new DevExpress.XtraEditors.TextEdit();
            this.TextEdit_CurrentTime = new DevExpress.XtraEditors.TextEdit();
            this.TextEdit_Date = new DevExpress.XtraEditors.TextEdit();
            this.MemoEditControl_Text = new DevExpress.XtraEditors.MemoEdit();
            this.LayoutGroup_Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.LayoutItem_Date = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutGroup_Actions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.LayoutItem_Done = new DevExpress.XtraLayout.LayoutControlItem();
            this.LabelItem_LowerNote = new DevExpress.XtraLayout.SimpleLabelItem();
            this.LayoutItem_Dismiss = new DevExpress.XtraLayout.LayoutControlItem();
            this.EmptySpace_Dismiss = new DevExpress.XtraLayout.EmptySpaceItem();
            this.LayoutItem_Snooze = new DevExpress.XtraLayout.LayoutControlItem();
            this.EmptySpace_BelowDone = new DevExpress.XtraLayout.EmptySpaceItem();
            this.EmptySpace_BelowDismiss = new DevExpress.XtraLayout.EmptySpaceItem();
            this.LabelItem_TimeUntilAlarm = new DevExpress.XtraLayout.SimpleLabelItem();
            this.LabelItem_AlarmOffset = new DevExpress.XtraLayout.SimpleLabelItem();
            this.LayoutItem_AlarmTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.EmptySpace_AlarmTime = new DevExpress.XtraLayout.EmptySpaceItem();
            this.LayoutItem_TimeToTask = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutItem_Text = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutItem_CurrentTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.EmptySpace_CurrentTime = new DevExpress.XtraLayout.EmptySpaceItem();
            this.LayoutItem_StopSound = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutItem_Icon = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutItem_ShowTask = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutItem_Notes = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl_Main)).BeginInit();
            this.LayoutControl_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LookUpEdit_Notes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_Notes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Edit_AlarmTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PopupMenu_Snooze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarManager_Main)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PopupMenu_Dismiss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_TimeToTask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_CurrentTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_Date.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditControl_Text.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup_Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Date)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup_Actions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Done)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_LowerNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Dismiss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_Dismiss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Snooze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_BelowDone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_BelowDismiss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_TimeUntilAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_AlarmOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_AlarmTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_AlarmTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_TimeToTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Text)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_CurrentTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_CurrentTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_StopSound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_ShowTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Notes)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBox_Icon
            // 
            this.PictureBox_Icon.Image = Polenter.DesktopReminder.Properties.Resources.TaskNotification48x48;
            resources.ApplyResources(this.PictureBox_Icon, StringTable.DecodeString(4272));
            this.PictureBox_Icon.Name = StringTable.DecodeString(4272);
            this.PictureBox_Icon.TabStop = false;
            // 
            // LayoutControl_Main
            // 
            this.LayoutControl_Main.Controls.Add(this.LookUpEdit_Notes);
            this.LayoutControl_Main.Controls.Add(this.SimpleButton_ShowTask);
            this.LayoutControl_Main.Controls.Add(this.Edit_AlarmTime);
            this.LayoutControl_Main.Controls.Add(this.SimpleButton_StopSound);
            this.LayoutControl_Main.Controls.Add(this.DropDownButton_Snooze);
            this.LayoutControl_Main.Controls.Add(this.PictureBox_Icon);
            this.LayoutControl_Main.Controls.Add(this.DropDownButton_Dismiss);
            this.LayoutControl_Main.Controls.Add(this.SimpleButton_Done);
            this.LayoutControl_Main.Controls.Add(this.TextEdit_TimeToTask);
            this.LayoutControl_Main.Controls.Add(this.TextEdit_CurrentTime);
            this.LayoutControl_Main.Controls.Add(this.TextEdit_Date);
            this.LayoutControl_Main.Controls.Add(this.MemoEditControl_Text);
            resources.ApplyResources(this.LayoutControl_Main, StringTable.DecodeString(88));
            this.LayoutControl_Main.Name = StringTable.DecodeString(88);
            this.LayoutControl_Main.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1008, 236, 355, 588);
            this.LayoutControl_Main.Root = this.LayoutGroup_Root;
            // 
            // LookUpEdit_Notes
            // 
            resources.ApplyResources(this.LookUpEdit_Notes, StringTable.DecodeString(952));
            this.LookUpEdit_Notes.Name = StringTable.DecodeString(952);
            this.LookUpEdit_Notes.Properties.ActionButtonIndex = 1;
            this.LookUpEdit_Notes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(956)))), resources.GetString(StringTable.DecodeString(960)), ((int)(resources.GetObject(StringTable.DecodeString(964)))), ((bool)(resources.GetObject(StringTable.DecodeString(968)))), ((bool)(resources.GetObject(StringTable.DecodeString(972)))), ((bool)(resources.GetObject(StringTable.DecodeString(976)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(980)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(984)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString(StringTable.DecodeString(988)), resources.GetString(StringTable.DecodeString(992)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(996)))), ((bool)(resources.GetObject(StringTable.DecodeString(1000))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(1004))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(1008)))), resources.GetString(StringTable.DecodeString(1012)), ((int)(resources.GetObject(StringTable.DecodeString(1016)))), ((bool)(resources.GetObject(StringTable.DecodeString(1020)))), ((bool)(resources.GetObject(StringTable.DecodeString(1024)))), ((bool)(resources.GetObject(StringTable.DecodeString(1028)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(1032)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(1036)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString(StringTable.DecodeString(1040)), resources.GetString(StringTable.DecodeString(1044)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(1048)))), ((bool)(resources.GetObject(StringTable.DecodeString(1052)))))});
            this.LookUpEdit_Notes.Properties.DisplayMember = StringTable.DecodeString(308);
            this.LookUpEdit_Notes.Properties.NullText = resources.GetString(StringTable.DecodeString(1056));
            this.LookUpEdit_Notes.Properties.ValueMember = StringTable.DecodeString(304);
            this.LookUpEdit_Notes.Properties.View = this.GridView_Notes;
            this.LookUpEdit_Notes.StyleController = this.LayoutControl_Main;
            // 
            // GridView_Notes
            // 
            this.GridView_Notes.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.GridView_Notes.Name = StringTable.DecodeString(1224);
            this.GridView_Notes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.GridView_Notes.OptionsView.ShowGroupPanel = false;
            // 
            // SimpleButton_ShowTask
            // 
            this.SimpleButton_ShowTask.Image = Glyphs.DesktopReminderIcon_48_48_32;
            resources.ApplyResources(this.SimpleButton_ShowTask, StringTable.DecodeString(4276));
            this.SimpleButton_ShowTask.Name = StringTable.DecodeString(4276);
            this.SimpleButton_ShowTask.StyleController = this.LayoutControl_Main;
            // 
            // Edit_AlarmTime
            // 
            resources.ApplyResources(this.Edit_AlarmTime, StringTable.DecodeString(4280));
            this.Edit_AlarmTime.Name = StringTable.DecodeString(4280);
            this.Edit_AlarmTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4284)))), resources.GetString(StringTable.DecodeString(4288)), ((int)(resources.GetObject(StringTable.DecodeString(4292)))), ((bool)(resources.GetObject(StringTable.DecodeString(4296)))), ((bool)(resources.GetObject(StringTable.DecodeString(4300)))), ((bool)(resources.GetObject(StringTable.DecodeString(4304)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4308)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4312)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString(StringTable.DecodeString(4316)), resources.GetString(StringTable.DecodeString(4320)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4324)))), ((bool)(resources.GetObject(StringTable.DecodeString(4328))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4332)))), resources.GetString(StringTable.DecodeString(4336)), ((int)(resources.GetObject(StringTable.DecodeString(4340)))), ((bool)(resources.GetObject(StringTable.DecodeString(4344)))), ((bool)(resources.GetObject(StringTable.DecodeString(4348)))), ((bool)(resources.GetObject(StringTable.DecodeString(4352)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4356)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4360)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString(StringTable.DecodeString(4364)), resources.GetString(StringTable.DecodeString(4368)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4372)))), ((bool)(resources.GetObject(StringTable.DecodeString(4376))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4380)))), resources.GetString(StringTable.DecodeString(4384)), ((int)(resources.GetObject(StringTable.DecodeString(4388)))), ((bool)(resources.GetObject(StringTable.DecodeString(4392)))), ((bool)(resources.GetObject(StringTable.DecodeString(4396)))), ((bool)(resources.GetObject(StringTable.DecodeString(4400)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4404)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4408)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString(StringTable.DecodeString(4412)), resources.GetString(StringTable.DecodeString(4416)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4420)))), ((bool)(resources.GetObject(StringTable.DecodeString(4424))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4428)))), resources.GetString(StringTable.DecodeString(4432)), ((int)(resources.GetObject(StringTable.DecodeString(4436)))), ((bool)(resources.GetObject(StringTable.DecodeString(4440)))), ((bool)(resources.GetObject(StringTable.DecodeString(4444)))), ((bool)(resources.GetObject(StringTable.DecodeString(4448)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4452)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4456)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, resources.GetString(StringTable.DecodeString(4460)), resources.GetString(StringTable.DecodeString(4464)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4468)))), ((bool)(resources.GetObject(StringTable.DecodeString(4472))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4476)))), resources.GetString(StringTable.DecodeString(4480)), ((int)(resources.GetObject(StringTable.DecodeString(4484)))), ((bool)(resources.GetObject(StringTable.DecodeString(4488)))), ((bool)(resources.GetObject(StringTable.DecodeString(4492)))), ((bool)(resources.GetObject(StringTable.DecodeString(4496)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4500)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4504)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, resources.GetString(StringTable.DecodeString(4508)), resources.GetString(StringTable.DecodeString(4512)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4516)))), ((bool)(resources.GetObject(StringTable.DecodeString(4520))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4524)))), resources.GetString(StringTable.DecodeString(4528)), ((int)(resources.GetObject(StringTable.DecodeString(4532)))), ((bool)(resources.GetObject(StringTable.DecodeString(4536)))), ((bool)(resources.GetObject(StringTable.DecodeString(4540)))), ((bool)(resources.GetObject(StringTable.DecodeString(4544)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4548)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4552)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject8, resources.GetString(StringTable.DecodeString(4556)), resources.GetString(StringTable.DecodeString(4560)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4564)))), ((bool)(resources.GetObject(StringTable.DecodeString(4568))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4572)))), resources.GetString(StringTable.DecodeString(4576)), ((int)(resources.GetObject(StringTable.DecodeString(4580)))), ((bool)(resources.GetObject(StringTable.DecodeString(4584)))), ((bool)(resources.GetObject(StringTable.DecodeString(4588)))), ((bool)(resources.GetObject(StringTable.DecodeString(4592)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4596)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4600)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, resources.GetString(StringTable.DecodeString(4604)), resources.GetString(StringTable.DecodeString(4608)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4612)))), ((bool)(resources.GetObject(StringTable.DecodeString(4616))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4620)))), resources.GetString(StringTable.DecodeString(4624)), ((int)(resources.GetObject(StringTable.DecodeString(4628)))), ((bool)(resources.GetObject(StringTable.DecodeString(4632)))), ((bool)(resources.GetObject(StringTable.DecodeString(4636)))), ((bool)(resources.GetObject(StringTable.DecodeString(4640)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4644)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4648)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject10, resources.GetString(StringTable.DecodeString(4652)), resources.GetString(StringTable.DecodeString(4656)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4660)))), ((bool)(resources.GetObject(StringTable.DecodeString(4664))))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(StringTable.DecodeString(4668)))), resources.GetString(StringTable.DecodeString(4672)), ((int)(resources.GetObject(StringTable.DecodeString(4676)))), ((bool)(resources.GetObject(StringTable.DecodeString(4680)))), ((bool)(resources.GetObject(StringTable.DecodeString(4684)))), ((bool)(resources.GetObject(StringTable.DecodeString(4688)))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject(StringTable.DecodeString(4692)))), ((System.Drawing.Image)(resources.GetObject(StringTable.DecodeString(4696)))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject11, resources.GetString(StringTable.DecodeString(4700)), resources.GetString(StringTable.DecodeString(4704)), ((DevExpress.Utils.SuperToolTip)(resources.GetObject(StringTable.DecodeString(4708)))), ((bool)(resources.GetObject(StringTable.DecodeString(4712)))))});
            this.Edit_AlarmTime.Properties.Mask.EditMask = resources.GetString(StringTable.DecodeString(4716));
            this.Edit_AlarmTime.StyleController = this.LayoutControl_Main;
            // 
            // SimpleButton_StopSound
            // 
            resources.ApplyResources(this.SimpleButton_StopSound, StringTable.DecodeString(4720));
            this.SimpleButton_StopSound.Name = StringTable.DecodeString(4720);
            this.SimpleButton_StopSound.StyleController = this.LayoutControl_Main;
            // 
            // DropDownButton_Snooze
            // 
            this.DropDownButton_Snooze.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DropDownButton_Snooze.DropDownControl = this.PopupMenu_Snooze;
            resources.ApplyResources(this.DropDownButton_Snooze, StringTable.DecodeString(4724));
            this.DropDownButton_Snooze.Name = StringTable.DecodeString(4724);
            this.DropDownButton_Snooze.StyleController = this.LayoutControl_Main;
            // 
            // PopupMenu_Snooze
            // 
            this.PopupMenu_Snooze.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BarItemSnooze),
            new DevExpress.XtraBars.LinkPersistInfo(this.BarItemMoveTask)});
            this.PopupMenu_Snooze.Manager = this.BarManager_Main;
            this.PopupMenu_Snooze.Name = StringTable.DecodeString(4728);
            // 
            // BarItemSnooze
            // 
            resources.ApplyResources(this.BarItemSnooze, StringTable.DecodeString(4732));
            this.BarItemSnooze.Id = 0;
            this.BarItemSnooze.Name = StringTable.DecodeString(4732);
            // 
            // BarItemMoveTask
            // 
            resources.ApplyResources(this.BarItemMoveTask, StringTable.DecodeString(4736));
            this.BarItemMoveTask.Id = 1;
            this.BarItemMoveTask.Name = StringTable.DecodeString(4736);
            // 
            // BarManager_Main
            // 
            this.BarManager_Main.DockControls.Add(this.BarDockControl_Top);
            this.BarManager_Main.DockControls.Add(this.BarDockControl_Bottom);
            this.BarManager_Main.DockControls.Add(this.BarDockControl_Left);
            this.BarManager_Main.DockControls.Add(this.BarDockControl_Right);
            this.BarManager_Main.Form = this;
            this.BarManager_Main.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.BarItemSnooze,
            this.BarItemMoveTask,
            this.BarItemDismiss,
            this.BarItemDelete});
            this.BarManager_Main.MaxItemId = 4;
            // 
            // BarDockControl_Top
            // 
            this.BarDockControl_Top.CausesValidation = false;
            resources.ApplyResources(this.BarDockControl_Top, StringTable.DecodeString(424));
            // 
            // BarDockControl_Bottom
            // 
            this.BarDockControl_Bottom.CausesValidation = false;
            resources.ApplyResources(this.BarDockControl_Bottom, StringTable.DecodeString(428));
            // 
            // BarDockControl_Left
            // 
            this.BarDockControl_Left.CausesValidation = false;
            resources.ApplyResources(this.BarDockControl_Left, StringTable.DecodeString(432));
            // 
            // BarDockControl_Right
            // 
            this.BarDockControl_Right.CausesValidation = false;
            resources.ApplyResources(this.BarDockControl_Right, StringTable.DecodeString(436));
            // 
            // BarItemDismiss
            // 
            resources.ApplyResources(this.BarItemDismiss, StringTable.DecodeString(4740));
            this.BarItemDismiss.Id = 2;
            this.BarItemDismiss.Name = StringTable.DecodeString(4740);
            // 
            // BarItemDelete
            // 
            resources.ApplyResources(this.BarItemDelete, StringTable.DecodeString(4744));
            this.BarItemDelete.Id = 3;
            this.BarItemDelete.Name = StringTable.DecodeString(4744);
            // 
            // DropDownButton_Dismiss
            // 
            this.DropDownButton_Dismiss.DropDownControl = this.PopupMenu_Dismiss;
            resources.ApplyResources(this.DropDownButton_Dismiss, StringTable.DecodeString(4748));
            this.DropDownButton_Dismiss.Name = StringTable.DecodeString(4748);
            this.BarManager_Main.SetPopupContextMenu(this.DropDownButton_Dismiss, this.PopupMenu_Dismiss);
            this.DropDownButton_Dismiss.StyleController = this.LayoutControl_Main;
            // 
            // PopupMenu_Dismiss
            // 
            this.PopupMenu_Dismiss.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BarItemDismiss),
            new DevExpress.XtraBars.LinkPersistInfo(this.BarItemDelete)});
            this.PopupMenu_Dismiss.Manager = this.BarManager_Main;
            this.PopupMenu_Dismiss.Name = StringTable.DecodeString(4752);
            // 
            // SimpleButton_Done
            // 
            resources.ApplyResources(this.SimpleButton_Done, StringTable.DecodeString(4756));
            this.SimpleButton_Done.Name = StringTable.DecodeString(4756);
            this.SimpleButton_Done.StyleController = this.LayoutControl_Main;
            // 
            // TextEdit_TimeToTask
            // 
            resources.ApplyResources(this.TextEdit_TimeToTask, StringTable.DecodeString(4760));
            this.TextEdit_TimeToTask.Name = StringTable.DecodeString(4760);
            this.TextEdit_TimeToTask.Properties.ReadOnly = true;
            this.TextEdit_TimeToTask.StyleController = this.LayoutControl_Main;
            // 
            // TextEdit_CurrentTime
            // 
            resources.ApplyResources(this.TextEdit_CurrentTime, StringTable.DecodeString(4764));
            this.TextEdit_CurrentTime.Name = StringTable.DecodeString(4764);
            this.TextEdit_CurrentTime.Properties.ReadOnly = true;
            this.TextEdit_CurrentTime.StyleController = this.LayoutControl_Main;
            // 
            // TextEdit_Date
            // 
            resources.ApplyResources(this.TextEdit_Date, StringTable.DecodeString(4768));
            this.TextEdit_Date.Name = StringTable.DecodeString(4768);
            this.TextEdit_Date.Properties.ReadOnly = true;
            this.TextEdit_Date.StyleController = this.LayoutControl_Main;
            // 
            // MemoEditControl_Text
            // 
            resources.ApplyResources(this.MemoEditControl_Text, StringTable.DecodeString(4772));
            this.MemoEditControl_Text.Name = StringTable.DecodeString(4772);
            this.MemoEditControl_Text.Properties.ReadOnly = true;
            this.MemoEditControl_Text.StyleController = this.LayoutControl_Main;
            this.MemoEditControl_Text.UseOptimizedRendering = true;
            // 
            // LayoutGroup_Root
            // 
            resources.ApplyResources(this.LayoutGroup_Root, StringTable.DecodeString(96));
            this.LayoutGroup_Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.LayoutGroup_Root.GroupBordersVisible = false;
            this.LayoutGroup_Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.LayoutItem_Date,
            this.LayoutGroup_Actions,
            this.LayoutItem_TimeToTask,
            this.LayoutItem_Text,
            this.LayoutItem_CurrentTime,
            this.EmptySpace_CurrentTime,
            this.LayoutItem_StopSound,
            this.LayoutItem_Icon,
            this.LayoutItem_ShowTask,
            this.LayoutItem_Notes});
            this.LayoutGroup_Root.Location = new System.Drawing.Point(0, 0);
            this.LayoutGroup_Root.Name = StringTable.DecodeString(348);
            this.LayoutGroup_Root.Size = new System.Drawing.Size(539, 457);
            this.LayoutGroup_Root.TextVisible = false;
            // 
            // LayoutItem_Date
            // 
            this.LayoutItem_Date.Control = this.TextEdit_Date;
            resources.ApplyResources(this.LayoutItem_Date, StringTable.DecodeString(2404));
            this.LayoutItem_Date.Location = new System.Drawing.Point(0, 140);
            this.LayoutItem_Date.Name = StringTable.DecodeString(2404);
            this.LayoutItem_Date.Size = new System.Drawing.Size(519, 24);
            this.LayoutItem_Date.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.LayoutItem_Date.TextSize = new System.Drawing.Size(120, 13);
            this.LayoutItem_Date.TextToControlDistance = 5;
            // 
            // LayoutGroup_Actions
            // 
            resources.ApplyResources(this.LayoutGroup_Actions, StringTable.DecodeString(4776));
            this.LayoutGroup_Actions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.LayoutGroup_Actions.GroupBordersVisible = false;
            this.LayoutGroup_Actions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.LayoutItem_Done,
            this.LabelItem_LowerNote,
            this.LayoutItem_Dismiss,
            this.EmptySpace_Dismiss,
            this.LayoutItem_Snooze,
            this.EmptySpace_BelowDone,
            this.EmptySpace_BelowDismiss,
            this.LabelItem_TimeUntilAlarm,
            this.LabelItem_AlarmOffset,
            this.LayoutItem_AlarmTime,
            this.EmptySpace_AlarmTime});
            this.LayoutGroup_Actions.Location = new System.Drawing.Point(0, 236);
            this.LayoutGroup_Actions.Name = StringTable.DecodeString(4776);
            this.LayoutGroup_Actions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            this.LayoutGroup_Actions.Size = new System.Drawing.Size(519, 201);
            this.LayoutGroup_Actions.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 12, 2);
            // 
            // LayoutItem_Done
            // 
            this.LayoutItem_Done.Control = this.SimpleButton_Done;
            resources.ApplyResources(this.LayoutItem_Done, StringTable.DecodeString(4780));
            this.LayoutItem_Done.Location = new System.Drawing.Point(0, 0);
            this.LayoutItem_Done.MaxSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Done.MinSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Done.Name = StringTable.DecodeString(4780);
            this.LayoutItem_Done.Size = new System.Drawing.Size(129, 40);
            this.LayoutItem_Done.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_Done.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_Done.TextToControlDistance = 0;
            this.LayoutItem_Done.TextVisible = false;
            // 
            // LabelItem_LowerNote
            // 
            this.LabelItem_LowerNote.AllowHotTrack = false;
            this.LabelItem_LowerNote.AppearanceItemCaption.Options.UseTextOptions = true;
            this.LabelItem_LowerNote.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.LabelItem_LowerNote, StringTable.DecodeString(4784));
            this.LabelItem_LowerNote.Location = new System.Drawing.Point(129, 0);
            this.LabelItem_LowerNote.MaxSize = new System.Drawing.Size(0, 40);
            this.LabelItem_LowerNote.MinSize = new System.Drawing.Size(217, 40);
            this.LabelItem_LowerNote.Name = StringTable.DecodeString(4784);
            this.LabelItem_LowerNote.Size = new System.Drawing.Size(386, 40);
            this.LabelItem_LowerNote.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LabelItem_LowerNote.TextSize = new System.Drawing.Size(156, 13);
            // 
            // LayoutItem_Dismiss
            // 
            this.LayoutItem_Dismiss.Control = this.DropDownButton_Dismiss;
            resources.ApplyResources(this.LayoutItem_Dismiss, StringTable.DecodeString(4788));
            this.LayoutItem_Dismiss.Location = new System.Drawing.Point(0, 48);
            this.LayoutItem_Dismiss.MaxSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Dismiss.MinSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Dismiss.Name = StringTable.DecodeString(4788);
            this.LayoutItem_Dismiss.Size = new System.Drawing.Size(129, 40);
            this.LayoutItem_Dismiss.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_Dismiss.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_Dismiss.TextToControlDistance = 0;
            this.LayoutItem_Dismiss.TextVisible = false;
            // 
            // EmptySpace_Dismiss
            // 
            this.EmptySpace_Dismiss.AllowHotTrack = false;
            resources.ApplyResources(this.EmptySpace_Dismiss, StringTable.DecodeString(360));
            this.EmptySpace_Dismiss.Location = new System.Drawing.Point(129, 48);
            this.EmptySpace_Dismiss.MaxSize = new System.Drawing.Size(0, 40);
            this.EmptySpace_Dismiss.MinSize = new System.Drawing.Size(104, 40);
            this.EmptySpace_Dismiss.Name = StringTable.DecodeString(360);
            this.EmptySpace_Dismiss.Size = new System.Drawing.Size(386, 40);
            this.EmptySpace_Dismiss.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpace_Dismiss.TextSize = new System.Drawing.Size(0, 0);
            // 
            // LayoutItem_Snooze
            // 
            this.LayoutItem_Snooze.Control = this.DropDownButton_Snooze;
            resources.ApplyResources(this.LayoutItem_Snooze, StringTable.DecodeString(4792));
            this.LayoutItem_Snooze.Location = new System.Drawing.Point(0, 96);
            this.LayoutItem_Snooze.MaxSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Snooze.MinSize = new System.Drawing.Size(129, 40);
            this.LayoutItem_Snooze.Name = StringTable.DecodeString(4792);
            this.LayoutItem_Snooze.Size = new System.Drawing.Size(129, 40);
            this.LayoutItem_Snooze.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_Snooze.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_Snooze.TextToControlDistance = 0;
            this.LayoutItem_Snooze.TextVisible = false;
            // 
            // EmptySpace_BelowDone
            // 
            this.EmptySpace_BelowDone.AllowHotTrack = false;
            resources.ApplyResources(this.EmptySpace_BelowDone, StringTable.DecodeString(464));
            this.EmptySpace_BelowDone.Location = new System.Drawing.Point(0, 40);
            this.EmptySpace_BelowDone.MaxSize = new System.Drawing.Size(0, 8);
            this.EmptySpace_BelowDone.MinSize = new System.Drawing.Size(104, 8);
            this.EmptySpace_BelowDone.Name = StringTable.DecodeString(464);
            this.EmptySpace_BelowDone.Size = new System.Drawing.Size(515, 8);
            this.EmptySpace_BelowDone.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpace_BelowDone.TextSize = new System.Drawing.Size(0, 0);
            // 
            // EmptySpace_BelowDismiss
            // 
            this.EmptySpace_BelowDismiss.AllowHotTrack = false;
            resources.ApplyResources(this.EmptySpace_BelowDismiss, StringTable.DecodeString(2652));
            this.EmptySpace_BelowDismiss.Location = new System.Drawing.Point(0, 88);
            this.EmptySpace_BelowDismiss.MaxSize = new System.Drawing.Size(0, 8);
            this.EmptySpace_BelowDismiss.MinSize = new System.Drawing.Size(104, 8);
            this.EmptySpace_BelowDismiss.Name = StringTable.DecodeString(2652);
            this.EmptySpace_BelowDismiss.Size = new System.Drawing.Size(515, 8);
            this.EmptySpace_BelowDismiss.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpace_BelowDismiss.TextSize = new System.Drawing.Size(0, 0);
            // 
            // LabelItem_TimeUntilAlarm
            // 
            this.LabelItem_TimeUntilAlarm.AllowHotTrack = false;
            resources.ApplyResources(this.LabelItem_TimeUntilAlarm, StringTable.DecodeString(4796));
            this.LabelItem_TimeUntilAlarm.Location = new System.Drawing.Point(129, 96);
            this.LabelItem_TimeUntilAlarm.Name = StringTable.DecodeString(4796);
            this.LabelItem_TimeUntilAlarm.Size = new System.Drawing.Size(386, 40);
            this.LabelItem_TimeUntilAlarm.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.LabelItem_TimeUntilAlarm.TextSize = new System.Drawing.Size(144, 13);
            // 
            // LabelItem_AlarmOffset
            // 
            this.LabelItem_AlarmOffset.AllowHotTrack = false;
            this.LabelItem_AlarmOffset.AppearanceItemCaption.Options.UseTextOptions = true;
            this.LabelItem_AlarmOffset.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.LabelItem_AlarmOffset.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.LabelItem_AlarmOffset, StringTable.DecodeString(4800));
            this.LabelItem_AlarmOffset.Location = new System.Drawing.Point(0, 160);
            this.LabelItem_AlarmOffset.Name = StringTable.DecodeString(4800);
            this.LabelItem_AlarmOffset.Size = new System.Drawing.Size(515, 17);
            this.LabelItem_AlarmOffset.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.LabelItem_AlarmOffset.TextSize = new System.Drawing.Size(172, 13);
            // 
            // LayoutItem_AlarmTime
            // 
            this.LayoutItem_AlarmTime.Control = this.Edit_AlarmTime;
            resources.ApplyResources(this.LayoutItem_AlarmTime, StringTable.DecodeString(4804));
            this.LayoutItem_AlarmTime.Location = new System.Drawing.Point(128, 136);
            this.LayoutItem_AlarmTime.Name = StringTable.DecodeString(4804);
            this.LayoutItem_AlarmTime.Size = new System.Drawing.Size(387, 24);
            this.LayoutItem_AlarmTime.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_AlarmTime.TextToControlDistance = 0;
            this.LayoutItem_AlarmTime.TextVisible = false;
            // 
            // EmptySpace_AlarmTime
            // 
            this.EmptySpace_AlarmTime.AllowHotTrack = false;
            resources.ApplyResources(this.EmptySpace_AlarmTime, StringTable.DecodeString(2412));
            this.EmptySpace_AlarmTime.Location = new System.Drawing.Point(0, 136);
            this.EmptySpace_AlarmTime.MaxSize = new System.Drawing.Size(128, 24);
            this.EmptySpace_AlarmTime.MinSize = new System.Drawing.Size(128, 24);
            this.EmptySpace_AlarmTime.Name = StringTable.DecodeString(2412);
            this.EmptySpace_AlarmTime.Size = new System.Drawing.Size(128, 24);
            this.EmptySpace_AlarmTime.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.EmptySpace_AlarmTime.TextSize = new System.Drawing.Size(0, 0);
            // 
            // LayoutItem_TimeToTask
            // 
            this.LayoutItem_TimeToTask.Control = this.TextEdit_TimeToTask;
            resources.ApplyResources(this.LayoutItem_TimeToTask, StringTable.DecodeString(4808));
            this.LayoutItem_TimeToTask.Location = new System.Drawing.Point(0, 164);
            this.LayoutItem_TimeToTask.MaxSize = new System.Drawing.Size(0, 24);
            this.LayoutItem_TimeToTask.MinSize = new System.Drawing.Size(199, 24);
            this.LayoutItem_TimeToTask.Name = StringTable.DecodeString(4808);
            this.LayoutItem_TimeToTask.Size = new System.Drawing.Size(519, 24);
            this.LayoutItem_TimeToTask.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_TimeToTask.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.LayoutItem_TimeToTask.TextSize = new System.Drawing.Size(120, 13);
            this.LayoutItem_TimeToTask.TextToControlDistance = 5;
            // 
            // LayoutItem_Text
            // 
            this.LayoutItem_Text.Control = this.MemoEditControl_Text;
            resources.ApplyResources(this.LayoutItem_Text, StringTable.DecodeString(4812));
            this.LayoutItem_Text.Location = new System.Drawing.Point(0, 58);
            this.LayoutItem_Text.Name = StringTable.DecodeString(4812);
            this.LayoutItem_Text.Size = new System.Drawing.Size(519, 82);
            this.LayoutItem_Text.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_Text.TextToControlDistance = 0;
            this.LayoutItem_Text.TextVisible = false;
            // 
            // LayoutItem_CurrentTime
            // 
            this.LayoutItem_CurrentTime.Control = this.TextEdit_CurrentTime;
            this.LayoutItem_CurrentTime.ControlAlignment = System.Drawing.ContentAlignment.TopRight;
            resources.ApplyResources(this.LayoutItem_CurrentTime, StringTable.DecodeString(4816));
            this.LayoutItem_CurrentTime.Location = new System.Drawing.Point(0, 188);
            this.LayoutItem_CurrentTime.Name = StringTable.DecodeString(4816);
            this.LayoutItem_CurrentTime.Size = new System.Drawing.Size(209, 24);
            this.LayoutItem_CurrentTime.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.LayoutItem_CurrentTime.TextSize = new System.Drawing.Size(120, 13);
            this.LayoutItem_CurrentTime.TextToControlDistance = 5;
            // 
            // EmptySpace_CurrentTime
            // 
            this.EmptySpace_CurrentTime.AllowHotTrack = false;
            resources.ApplyResources(this.EmptySpace_CurrentTime, StringTable.DecodeString(364));
            this.EmptySpace_CurrentTime.Location = new System.Drawing.Point(209, 188);
            this.EmptySpace_CurrentTime.Name = StringTable.DecodeString(364);
            this.EmptySpace_CurrentTime.Size = new System.Drawing.Size(310, 24);
            this.EmptySpace_CurrentTime.TextSize = new System.Drawing.Size(0, 0);
            // 
            // LayoutItem_StopSound
            // 
            this.LayoutItem_StopSound.Control = this.SimpleButton_StopSound;
            resources.ApplyResources(this.LayoutItem_StopSound, StringTable.DecodeString(4820));
            this.LayoutItem_StopSound.Location = new System.Drawing.Point(60, 0);
            this.LayoutItem_StopSound.MinSize = new System.Drawing.Size(58, 26);
            this.LayoutItem_StopSound.Name = StringTable.DecodeString(4820);
            this.LayoutItem_StopSound.Size = new System.Drawing.Size(401, 58);
            this.LayoutItem_StopSound.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_StopSound.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_StopSound.TextToControlDistance = 0;
            this.LayoutItem_StopSound.TextVisible = false;
            // 
            // LayoutItem_Icon
            // 
            this.LayoutItem_Icon.Control = this.PictureBox_Icon;
            resources.ApplyResources(this.LayoutItem_Icon, StringTable.DecodeString(4824));
            this.LayoutItem_Icon.Location = new System.Drawing.Point(0, 0);
            this.LayoutItem_Icon.MaxSize = new System.Drawing.Size(60, 0);
            this.LayoutItem_Icon.MinSize = new System.Drawing.Size(54, 54);
            this.LayoutItem_Icon.Name = StringTable.DecodeString(4824);
            this.LayoutItem_Icon.Size = new System.Drawing.Size(60, 58);
            this.LayoutItem_Icon.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_Icon.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_Icon.TextToControlDistance = 0;
            this.LayoutItem_Icon.TextVisible = false;
            // 
            // LayoutItem_ShowTask
            // 
            this.LayoutItem_ShowTask.Control = this.SimpleButton_ShowTask;
            resources.ApplyResources(this.LayoutItem_ShowTask, StringTable.DecodeString(4828));
            this.LayoutItem_ShowTask.Location = new System.Drawing.Point(461, 0);
            this.LayoutItem_ShowTask.MaxSize = new System.Drawing.Size(58, 58);
            this.LayoutItem_ShowTask.MinSize = new System.Drawing.Size(58, 58);
            this.LayoutItem_ShowTask.Name = StringTable.DecodeString(4828);
            this.LayoutItem_ShowTask.Size = new System.Drawing.Size(58, 58);
            this.LayoutItem_ShowTask.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.LayoutItem_ShowTask.TextSize = new System.Drawing.Size(0, 0);
            this.LayoutItem_ShowTask.TextToControlDistance = 0;
            this.LayoutItem_ShowTask.TextVisible = false;
            // 
            // LayoutItem_Notes
            // 
            this.LayoutItem_Notes.Control = this.LookUpEdit_Notes;
            resources.ApplyResources(this.LayoutItem_Notes, StringTable.DecodeString(2424));
            this.LayoutItem_Notes.Location = new System.Drawing.Point(0, 212);
            this.LayoutItem_Notes.Name = StringTable.DecodeString(2424);
            this.LayoutItem_Notes.Size = new System.Drawing.Size(519, 24);
            this.LayoutItem_Notes.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.LayoutItem_Notes.TextSize = new System.Drawing.Size(120, 13);
            this.LayoutItem_Notes.TextToControlDistance = 5;
            // 
            // NotificationForm
            // 
            this.AcceptButton = this.DropDownButton_Snooze;
            resources.ApplyResources(this, StringTable.DecodeString(48));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl_Main);
            this.Controls.Add(this.BarDockControl_Left);
            this.Controls.Add(this.BarDockControl_Right);
            this.Controls.Add(this.BarDockControl_Bottom);
            this.Controls.Add(this.BarDockControl_Top);
            this.MaximizeBox = false;
            this.Name = StringTable.DecodeString(4832);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_Icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl_Main)).EndInit();
            this.LayoutControl_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LookUpEdit_Notes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_Notes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Edit_AlarmTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PopupMenu_Snooze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarManager_Main)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PopupMenu_Dismiss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_TimeToTask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_CurrentTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextEdit_Date.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEditControl_Text.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup_Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup_Actions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Done)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_LowerNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Dismiss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_Dismiss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Snooze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_BelowDone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_BelowDismiss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_TimeUntilAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelItem_AlarmOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_AlarmTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_AlarmTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_TimeToTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Text)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_CurrentTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmptySpace_CurrentTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_StopSound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_ShowTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutItem_Notes)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox PictureBox_Icon;
        private DevExpress.XtraLayout.LayoutControl LayoutControl_Main;
        private DevExpress.XtraEditors.MemoEdit MemoEditControl_Text;
        private DevExpress.XtraLayout.LayoutControlGroup LayoutGroup_Root;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Text;
        private DevExpress.XtraEditors.TextEdit TextEdit_Date;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Date;
        private DevExpress.XtraEditors.TextEdit TextEdit_CurrentTime;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_CurrentTime;
        private DevExpress.XtraEditors.TextEdit TextEdit_TimeToTask;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_TimeToTask;
        private DevExpress.XtraEditors.DropDownButton DropDownButton_Snooze;
        private DevExpress.XtraEditors.DropDownButton DropDownButton_Dismiss;
        private DevExpress.XtraEditors.SimpleButton SimpleButton_Done;
        private DevExpress.XtraLayout.LayoutControlGroup LayoutGroup_Actions;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Done;
        private DevExpress.XtraLayout.SimpleLabelItem LabelItem_LowerNote;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Dismiss;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpace_Dismiss;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Snooze;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Icon;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpace_CurrentTime;
        private DevExpress.XtraEditors.SimpleButton SimpleButton_StopSound;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_StopSound;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpace_BelowDone;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpace_BelowDismiss;
        /// <summary>
        /// Holds the alarm time the user picks; Snooze, Move and OnClosing all read it.
        /// </summary>
        private DevExpress.XtraEditors.TimeEdit Edit_AlarmTime;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_AlarmTime;
        private DevExpress.XtraLayout.SimpleLabelItem LabelItem_TimeUntilAlarm;
        private DevExpress.XtraLayout.SimpleLabelItem LabelItem_AlarmOffset;
        private DevExpress.XtraLayout.EmptySpaceItem EmptySpace_AlarmTime;
        private DevExpress.XtraEditors.SimpleButton SimpleButton_ShowTask;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_ShowTask;
        /// <summary>
        /// Note picker; its selection is written to the task in NoteChanged.
        /// </summary>
        private NoteSearchLookUpEdit LookUpEdit_Notes;
        private DevExpress.XtraGrid.Views.Grid.GridView GridView_Notes;
        private DevExpress.XtraLayout.LayoutControlItem LayoutItem_Notes;
        private DevExpress.XtraBars.PopupMenu PopupMenu_Snooze;
        private DevExpress.XtraBars.BarButtonItem BarItemSnooze;
        private DevExpress.XtraBars.BarButtonItem BarItemMoveTask;
        private DevExpress.XtraBars.BarManager BarManager_Main;
        private DevExpress.XtraBars.BarDockControl BarDockControl_Top;
        private DevExpress.XtraBars.BarDockControl BarDockControl_Bottom;
        private DevExpress.XtraBars.BarDockControl BarDockControl_Left;
        private DevExpress.XtraBars.BarDockControl BarDockControl_Right;
        private DevExpress.XtraBars.BarButtonItem BarItemDismiss;
        private DevExpress.XtraBars.PopupMenu PopupMenu_Dismiss;
        private DevExpress.XtraBars.BarButtonItem BarItemDelete;
    }
}
