using System;
using System.ComponentModel;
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
        #region Methods

        private void UnsubscribeClockEvents()
        {
            clockTicker.NewMinuteHasCome -= OnNewMinute;
            clockTicker.NewDayHasCome -= OnNewDay;
            ae.SharedState.NotepadXtraUserControl.NotesChanged -= OnNotesChanged;
        }

        private void OnNewMinute(object sender, TimeTickEventArgs e)
        {
            // Button states depend on the current time, so they are refreshed each minute.
            RefreshStartTime();
            RefreshAlarmTime();
            UpdateButtonStates();
        }

        private void OnNewDay(object sender, TimeTickEventArgs e)
        {
            // A day tick may arrive when no date binder exists.
            if (dateEditBinder != null)
            {
                dateEditBinder.UpdateButtonStates();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The designer has no services, so setup stops here.
            if (DesignMode)
            {
                return;
            }

            SetupSuperTips();
            // Services must be injected before the scheduler, providers and clock below are used.
            AppServices.Instance.InjectServices(this);
            reminderScheduler.AddForm(task.Id, this);
            // Binders must exist before BindControls, since UpdateButtonStates calls each of them.
            CreateBinders();
            // A task without an alarm gets its start time, so the alarm editor always has a value
            // to show.
            if (!task.AlarmTime.HasValue)
            {
                task.AlarmTime = task.StartTime;
            }
            BindControls();
            AttachEvents();
        }

        private void SetupSuperTips()
        {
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
            // One tooltip instance is shared by the button and both time editors.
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
            task.StartTime = startDateEdit.DateTime;
        }

        private void UpdateButtonStates()
        {
            DateTime now = clockService.GetCurrentTime(true);
            // A task starting on any day but today enables the date reset.
            resetDateButton.Enabled = task.StartTime.Date != now.Date;
            setTimeOfDayButton.Enabled = !task.IsTimeOfDayDefined;
            resetTimeButton.Enabled = task.IsTimeOfDayDefined;

            if (task.IsTimeOfDayDefined)
            {
                // Once a time of day is set, the row for choosing one is hidden.
                timeOfDayLayoutItem.Visibility = LayoutVisibility.Never;
            }
            else
            {
                timeOfDayLayoutItem.Visibility = LayoutVisibility.Always;
            }

            // The alarm reset needs a time of day and an alarm set, and the alarm's clock time
            // must differ from now.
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
            // Setting DialogResult on a modal form closes it, so Escape goes through OnClosing and
            // may still be refused there.
            if (e.KeyChar == (char) Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;

                e.Handled = true;
            }
            if (e.KeyChar == (char) Keys.Return)
            {
                // Return goes through the close button so it acts exactly like a click.
                closeButton.PerformClick();

                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        private string GetUrgencyText()
        {
            string caption;
            // Zero urgency means the reminder is due only once the task starts.
            if (task.UrgencyCount == 0)
            {
                return Resources.TaskEditor_Urgency_AfterTaskStart;
            }

            switch (task.UrgencyUnit)
            {
                // Day and any unit not listed below are shown as days.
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

            components.Dispose();

            // The baseline copy lives in its own nested unit of work, so edits to the task never
            // reach it. It is taken on Shown, after OnLoad has defaulted the alarm time, so that
            // default alone never counts as an unsaved change.
            editedTask = new Model.Task(task.Session.BeginNestedUnitOfWork());
            editedTask.CopyFrom(task, false);
            // A null text in the baseline becomes empty, so a task without text and an empty memo
            // compare alike when closing.
            editedTask.Text = editedTask.Text ?? string.Empty;

            if (!ShouldKeepSelection())
            {
                //deselect text inside memo edit control
                notesMemo.Select(0, 0);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Editor values must reach the task before it is compared with the baseline, or
            // pending edits would go unnoticed.
            ApplyEditorValues();

            if (DialogResult != DialogResult.OK)
            {
                // Content is compared by hash alone: equal hashes mean no prompt.
                var isContentChanged = !HasSameContent(task, editedTask);
                if (isContentChanged)
                {
                    // Any answer but Yes cancels the close and keeps the dialog open.
                    e.Cancel = DialogResult.Yes !=
                               XtraMessageBox.Show(Resources.Question_CloseWithoutSavingChanges, Application.ProductName, MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Asterisk);
                }
            }

            // Handlers and the scheduler entry are released only when the close goes ahead; a
            // cancelled close leaves the form live and still ticking.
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
            int taskHash = task.GetContentHashCode(false);
            int copyHash = copy.GetContentHashCode(false);
            return taskHash == copyHash;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Disposing the session also discards the nested unit of work that holds the baseline
            // copy.
            editedTask.Session.Dispose();

            ae.SharedState.DefaultGateway.Save();

            base.OnClosed(e);
        }
        
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            MakeControlsTheSameWidth();
        }

        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Ctrl+Return is left to the memo; plain Return commits the text and confirms.
            if (e.KeyCode != Keys.Return || e.Control)
            {
                return;
            }

            task.Text = notesMemo.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
