/*
 * Edits a Model.Task in place, with editors that are both filled from the task and written back to
 * it. Services are injected in OnLoad, which then creates binders, loads each field into its
 * editor and subscribes to clock and notepad events. Button handlers and closing call
 * ApplyEditorValues to write the editors back, then reload the editors and button states. OnShown
 * copies the task into a nested unit of work. On a non-OK close, OnClosing compares that copy with
 * the task and asks before discarding; if the close proceeds it unsubscribes and unregisters, and
 * OnClosed disposes the copy's session.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using App.Events;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using TaskScheduling;

namespace Polenter.DesktopReminder.Design.Editing
{
    public partial class TaskEditXtraForm : RibbonForm
    {
        /// <summary>
        /// The task being edited; the editors write straight into it, and it is also handed to
        /// RepeatOptionsXtraForm and UrgencyHandler.
        /// </summary>
        private readonly Model.Task task;
        /// <summary>
        /// Copy of the task as it stood when the form was shown, compared in OnClosing and released
        /// in OnClosed.
        /// </summary>
        private Model.Task editedTask;
        private bool mode;
        private bool hasText;
        private CategoryEditBinder categoryBinder;
        private DateOffsetHandler dateEditBinder;
        private TimeSelectionHandler timeOfDayBinder;
        private TimeOffsetHandler timeEditBinder;
        private UrgencyHandler linkBinder;

        /// <summary>
        /// The injected services stay null until InjectServices runs in OnLoad, and every handler
        /// that uses them is attached after that.
        /// </summary>
        [Service]
        private Synchronization2.SyncManager categoryProvider;
        [Service]
        private DateProviders.IDateSource clockService;
        [Service]
        private TimeEvents.ITimeNotifier clockTicker;
        [Service]
        private Reminders.Editing.EditorRegistry reminderScheduler;

        public TaskEditXtraForm(Model.Task task)
        {
            this.task = task;
            InitializeComponent();
            // Paired with the Decrement in OnClosed: while an editor is open the gateway is busy.
            ae.SharedState.DefaultGateway.Increment();
        }

        /// <summary>
        /// True when the task is edited from a note, so its note cannot be changed here.
        /// </summary>
        public void SetMode(bool value)
        {
            mode = value;
        }

        /// <summary>
        /// True when a new task already has text, so the memo keeps it selected on Shown.
        /// </summary>
        public void SetHasText(bool value)
        {
            hasText = value;
        }

        private bool IsNoteSelectionLocked()
        {
            return mode;
        }

        private bool ShouldKeepSelection()
        {
            return hasText;
        }

        #region Methods

        private void AttachEvents()
        {
            clockTicker.NewMinuteHasCome += OnNewMinute;
            clockTicker.NewDayHasCome += OnNewDay;
            ae.SharedState.NotepadXtraUserControl.NotesDeleted += OnNotesChanged;
            notesMemo.PreviewKeyDown += OnPreviewKeyDown;
            resetDateButton.Click += OnResetDateButtonClick;
            setTimeOfDayButton.Click += OnSetTimeOfDayButtonClick;
            resetTimeButton.Click += OnResetTimeButtonClick;
            resetAlarmButton.Click += OnResetAlarmButtonClick;
            taskLink.Click += OnTaskLinkClick;
        }

        /// <summary>
        /// Only on OK is the summary text rebuilt from the task; the other editors are not
        /// reloaded.
        /// </summary>
        private void OnTaskLinkClick(object sender, EventArgs e)
        {
            // The repeat dialog works on the start the editors hold now.
            ApplyEditorValues();
            using (var form = new RepeatOptionsXtraForm(task))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateTaskLinkText();
                }
            }
        }

        private void OnNotesChanged(object sender, NoteEvents.NoteListEventArgs e)
        {
            // The selection is kept by id, so reloading the list leaves the chosen note selected.
            LoadNotes();
        }

        /// <summary>
        /// Only the date changes: ApplyEditorValues joins the new date with the time already in the
        /// editors. After it, start and today share a date, so UpdateButtonStates disables this
        /// button.
        /// </summary>
        private void OnResetDateButtonClick(object sender, EventArgs e)
        {
            startDateEdit.DateTime = clockService.GetCurrentTime(true).Date;
            ApplyEditorValues();
            UpdateButtonStates();
        }

        private void OnSetTimeOfDayButtonClick(object sender, EventArgs e)
        {
            // Without a time of day alarmTimeEdit shows the current time (LoadStartTime), which
            // becomes the start; the alarm starts out at the start.
            task.IsTimeOfDayDefined = true;
            ApplyEditorValues();
            task.AlarmTime = task.StartTime;
            LoadTimeOfDay();
            LoadAlarmTime();
            UpdateButtonStates();
        }

        /// <summary>
        /// The flag is cleared first so ApplyEditorValues drops the start to midnight. The alarm
        /// then equals that midnight, alarmTimeEdit shows the current time and startTimeEdit shows
        /// midnight.
        /// </summary>
        private void OnResetTimeButtonClick(object sender, EventArgs e)
        {
            task.IsTimeOfDayDefined = false;
            ApplyEditorValues();
            task.AlarmTime = task.StartTime;
            LoadStartTime(false);
            LoadTimeOfDay();
            LoadAlarmTime();
            UpdateButtonStates();
        }

        /// <summary>
        /// startTimeEdit holds the alarm, so the alarm becomes the start's date plus the current
        /// time of day; this button is enabled only when a time of day is set.
        /// </summary>
        private void OnResetAlarmButtonClick(object sender, EventArgs e)
        {
            startTimeEdit.Time = clockService.GetCurrentTime(true);
            ApplyEditorValues();
            UpdateButtonStates();
        }

        /// <summary>
        /// Writes the editors to the task. alarmTimeEdit holds the start's time of day and
        /// startTimeEdit the alarm's; a task without a time of day starts at midnight.
        /// </summary>
        private void ApplyEditorValues()
        {
            task.Text = notesMemo.Text;
            task.LabelId = categoryComboBox.SelectedCategoryId;
            task.Note = noteSearchLookUp.FindSelectedNote();
            // The date must be saved first because the lines below take the date from
            // task.StartTime. For example, with the date editor on day D, alarmTimeEdit at 14:30
            // and startTimeEdit at 14:15, the start becomes D 14:30 and the alarm D 14:15. Without
            // a time of day the alarm is not touched here.
            SaveStartDate();
            if (task.IsTimeOfDayDefined)
            {
                task.StartTime = task.StartTime.Date + alarmTimeEdit.Time.TimeOfDay;
                task.AlarmTime = task.StartTime.Date + startTimeEdit.Time.TimeOfDay;
            }
            else
            {
                task.StartTime = task.StartTime.Date;
            }
        }

        private void LoadStartTime(bool refresh)
        {
            // Without a time of day the editor shows the current time, ready for
            // setTimeOfDayButton; a refresh leaves a time of day the user set as it is.
            if (!task.IsTimeOfDayDefined)
            {
                alarmTimeEdit.Time = clockService.GetCurrentTime(true);
            }
            else if (!refresh)
            {
                alarmTimeEdit.Time = task.StartTime;
            }
        }

        private void RefreshStartTime()
        {
            LoadStartTime(true);
        }

        private void RefreshAlarmTime()
        {
            // Only an alarm without a time of day follows the task; a set alarm is left as it is.
            if (!task.IsTimeOfDayDefined)
            {
                LoadAlarmTime();
            }
        }

        private void LoadTimeOfDay()
        {
            // The time editors work only once the task has a time of day.
            timeOfDayBinder.SetEditorEnabled(task.IsTimeOfDayDefined);
            timeEditBinder.SetEditorEnabled(task.IsTimeOfDayDefined);
        }

        private void MakeControlsTheSameWidth()
        {
            // The buttons beside the editors take the widest one's width, so the editors line up.
            var buttons = new Control[] { resetDateButton, resetTimeButton, resetAlarmButton, ignoreButton };
            int width = buttons.Max(b => b.Width);
            foreach (var button in buttons)
            {
                button.Width = width;
            }
        }

        /// <summary>
        /// Detaches from the clock and notepad sources, which would otherwise keep this form
        /// referenced and call it after closing; the buttons' handlers belong to the form's own
        /// controls and are left alone.
        /// </summary>
        private void UnsubscribeClockEvents()
        {
            clockTicker.NewMinuteHasCome -= OnNewMinute;
            clockTicker.NewDayHasCome -= OnNewDay;
            ae.SharedState.NotepadXtraUserControl.NotesDeleted -= OnNotesChanged;
            categoryBinder.Presenter = null;
        }

        /// <summary>
        /// Runs each minute so the shown current time and the buttons that compare with now stay up
        /// to date. For example, an alarm at 09:00 keeps resetAlarmButton disabled at 09:00 and
        /// enables it at 09:01.
        /// </summary>
        private void OnNewMinute(object sender, TimeTickEventArgs e)
        {
            RefreshStartTime();
            RefreshAlarmTime();
            UpdateButtonStates();
        }

        /// <summary>
        /// Only the date binder is refreshed here; resetDateButton itself follows on the next
        /// minute tick through UpdateButtonStates.
        /// </summary>
        private void OnNewDay(object sender, TimeTickEventArgs e)
        {
            if (dateEditBinder != null)
            {
                dateEditBinder.UpdateButtonStates();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer there are no services, so injection and binding are skipped.
            if (DesignMode)
            {
                return;
            }

            SetupSuperTips();
            // Must run before AddForm, CreateBinders and BindControls, which use the injected
            // services.
            AppServices.Instance.InjectServices(this);
            // Registers the form under the task's id; OnClosing removes it only when the close
            // goes ahead.
            reminderScheduler.AddForm(task.Id, this);
            CreateBinders();
            // Gives the alarm a value before the editors are loaded, so it starts out equal to the
            // start.
            if (!task.AlarmTime.HasValue)
            {
                task.AlarmTime = task.StartTime;
            }
            BindControls();
            AttachEvents();
        }

        private void SetupSuperTips()
        {
            // Each tooltip gets its own setup args; the "Now" tooltip object is shared by three
            // controls.
            var args = new DevExpress.Utils.SuperToolTipSetupArgs();

            //"Ignore" SuperTip initialization
            args.Title.Text = Resources.TaskEditor_SuperTip_Ignore_Title;
            args.Contents.Text = Resources.TaskEditor_SuperTip_Ignore_Content;
            args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
            var ignoreSuperTip = new SuperToolTip();
            ignoreSuperTip.Setup(args);
            resetTimeButton.SuperTip = ignoreSuperTip;

            //"Now" SuperTip initialization
            args = new DevExpress.Utils.SuperToolTipSetupArgs();
            args.Title.Text = Resources.TaskEditor_SuperTip_Now_Title;
            args.Contents.Text = Resources.TaskEditor_SuperTip_Now_Content;
            args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
            var nowSuperTip = new SuperToolTip();
            nowSuperTip.Setup(args);
            setTimeOfDayButton.SuperTip = nowSuperTip;
            alarmTimeEdit.SuperTip = nowSuperTip;
            startTimeEdit.SuperTip = nowSuperTip;

            //"Urgency" SuperTip initialization
            args = new DevExpress.Utils.SuperToolTipSetupArgs();
            args.Title.Text = Resources.TaskEditor_SuperTip_Urgency_Title;
            args.Contents.Text = Resources.TaskEditor_SuperTip_Urgency_Content;
            args.Footer.Text = Resources.TaskEditor_SuperTip_Urgency_Footer;
            args.Footer.Image = Resources2.Glyphs.warning_32_32_32;
            args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
            var urgencySuperTip = new SuperToolTip();
            urgencySuperTip.Setup(args);
            ignoreButton.SuperTip = urgencySuperTip;
        }

        private void UpdateTaskLinkText()
        {
            taskLink.Text = GetTaskLinkText();
        }

        private void UpdateUrgencyLinkText()
        {
            urgencyLink.Text = GetUrgencyText();
        }

        private void CreateBinders()
        {
            // The categories and notes are loaded before the binders wrap the controls. The
            // urgency binder gets the task itself, and its Changed event rebuilds the urgency
            // text.
            categoryComboBox.Initialize(categoryProvider.GetCategories());
            LoadNotes();
            categoryBinder = new CategoryEditBinder(categoryComboBox);
            dateEditBinder = new DateOffsetHandler(startDateEdit);
            timeOfDayBinder = new TimeSelectionHandler(alarmTimeEdit);
            timeEditBinder = new TimeOffsetHandler(startTimeEdit, alarmTimeEdit);
            startDateEdit.Properties.ShowWeekNumbers = Settings.Default.ShowWeekNumbers;
            linkBinder = new UrgencyHandler(urgencyLink, task);
            linkBinder.Changed += OnLinkChanged;
        }

        private void LoadNotes()
        {
            //initialize xlookup
            var notes = new Model.NoteXpCollection(task.Session);
            noteSearchLookUp.PopulateNotes(notes);
        }

        private void OnLinkChanged(object sender, EventArgs e)
        {
            urgencyLink.Text = GetUrgencyText();
        }

        private void BindControls()
        {
            // Order matters: the start time is loaded before the editors are enabled and the alarm
            // is shown. Button states come last because they read the task and call into the
            // binders created earlier.
            notesMemo.Text = task.Text;
            categoryComboBox.SelectedCategoryId = task.LabelId;
            noteSearchLookUp.SelectNote(task.Note);
            LoadStartDate();
            LoadStartTime(false);
            LoadTimeOfDay();
            LoadAlarmTime();
            UpdateUrgencyLinkText();
            UpdateTaskLinkText();
            UpdateButtonStates();
        }

        private void LoadStartDate()
        {
            startDateEdit.DateTime = task.StartTime;
        }

        private void SaveStartDate()
        {
            // Stores the date editor's whole value; ApplyEditorValues then replaces its time part.
            task.StartTime = startDateEdit.DateTime;
        }

        private void UpdateButtonStates()
        {
            // Each state is computed from the task and the current time. timeOfDayLayoutItem is
            // visible only while the task has no time of day, and the note lookup is disabled when
            // SetMode(true) was called.
            DateTime now = clockService.GetCurrentTime(true);
            resetDateButton.Enabled = task.StartTime.Date != now.Date;
            setTimeOfDayButton.Enabled = !task.IsTimeOfDayDefined;
            resetTimeButton.Enabled = task.IsTimeOfDayDefined;

            if (task.IsTimeOfDayDefined)
            {
                timeOfDayLayoutItem.Visibility = LayoutVisibility.Never;
            }
            else
            {
                timeOfDayLayoutItem.Visibility = LayoutVisibility.Always;
            }

            resetAlarmButton.Enabled = task.IsTimeOfDayDefined && task.AlarmTime.HasValue &&
                                       task.AlarmTime.Value.TimeOfDay != now.TimeOfDay;
            noteSearchLookUp.Enabled = !IsNoteSelectionLocked();

            dateEditBinder.UpdateButtonStates();
            timeOfDayBinder.UpdateButtonStates();
            timeEditBinder.UpdateButtonStates();
            linkBinder.UpdateButtonState();
        }

        private void LoadAlarmTime()
        {
            // The editor shows midnight of the start day when there is no time of day, otherwise
            // the stored alarm, or the start if no alarm is stored.
            if (!task.IsTimeOfDayDefined)
            {
                startTimeEdit.Time = task.StartTime.Date;
            }
            else if (task.AlarmTime != null)
            {
                startTimeEdit.Time = task.AlarmTime.Value;
            }
            else
            {
                startTimeEdit.Time = task.StartTime;
            }
        }

        private string GetTaskLinkText()
        {
            return TaskScheduleHelpers.GetScheduleSummary(task);
        }

        #endregion

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Setting DialogResult starts closing a form shown as a dialog, so Escape goes through
            // OnClosing and its unsaved-changes question. Return clicks closeButton. The base
            // handler runs in both cases.
            if (e.KeyChar == (char) Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;

                e.Handled = true;
            }
            if (e.KeyChar == (char) Keys.Return)
            {
                closeButton.PerformClick();

                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        private string GetUrgencyText()
        {
            string caption;
            // A zero count uses the fixed "after task start" text. Otherwise the count and a unit
            // name are formatted into a string-table pattern, and the result is wrapped in the
            // "before task start" text. Any unit other than Week or Month, Day included, uses the
            // day name; for example, 2 with Week formats 2 together with the week name.
            if (task.UrgencyCount == 0)
            {
                return Resources.TaskEditor_Urgency_AfterTaskStart;
            }

            switch (task.UrgencyUnit)
            {
                default:
                    caption = string.Format(Resources3.StringTable.DecodeString(548), task.UrgencyCount, Resources.TimeUnit_Day);
                    break;
                case Model.TimeUnit.Week:
                    caption = string.Format(Resources3.StringTable.DecodeString(548), task.UrgencyCount, Resources.TimeUnit_Week);
                    break;
                case Model.TimeUnit.Month:
                    caption = string.Format(Resources3.StringTable.DecodeString(548), task.UrgencyCount, Resources.TimeUnit_Month);
                    break;
            }
            return string.Format(Resources.TaskEditor_Urgency_XBeforeTaskStart, caption);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The copy lives in a nested unit of work of the task's session, which OnClosed
            // disposes. ApplyEditorValues sets task.Text from the memo before the comparison, so a
            // null text in the copy is made empty to match an empty memo.
            editedTask = new Model.Task(task.Session.BeginNestedUnitOfWork());
            editedTask.CopyFrom(task, false);
            editedTask.Text = editedTask.Text ?? string.Empty;

            if (!ShouldKeepSelection())
            {
                //deselect text inside memo edit control
                notesMemo.Select(0, 0);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The editors are written to the task on every close, so the comparison sees their
            // state and an OK close keeps it.
            ApplyEditorValues();

            if (DialogResult != DialogResult.OK)
            {
                var isContentChanged = !HasSameContent(task, editedTask);
                if (isContentChanged)
                {
                    // The close goes ahead only on Yes; No cancels it and leaves the form open
                    // with its edits.
                    e.Cancel = DialogResult.Yes !=
                               XtraMessageBox.Show(Resources.Question_CloseWithoutSavingChanges, Application.ProductName, MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Asterisk);
                }
            }

            // A cancelled close keeps the subscriptions and the registration, so the form goes on
            // working.
            if (!e.Cancel)
            {
                UnsubscribeClockEvents();
                reminderScheduler.RemoveForm(task.Id);
                MakeControlsTheSameWidth();
            }

            base.OnClosing(e);
        }

        private bool HasSameContent(Model.Task task, Model.Task copy)
        {
            // Two tasks whose content hashes are equal are treated as unchanged.
            int taskHash = task.GetContentHashCode(false);
            int copyHash = copy.GetContentHashCode(false);
            return taskHash == copyHash;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Releases the snapshot's nested unit of work and the designer components, then undoes
            // the Increment made in the constructor.
            editedTask.Session.Dispose();
            components.Dispose();

            ae.SharedState.DefaultGateway.Decrement();

            base.OnClosed(e);
        }
        
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            MakeControlsTheSameWidth();
        }

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter without Ctrl in the memo closes with OK; Ctrl+Enter and every other key are
            // left to the memo. OnClosing still runs ApplyEditorValues, and because the result is
            // OK it skips the question.
            if (e.KeyCode != Keys.Return || e.Control)
            {
                return;
            }

            task.Text = notesMemo.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
