/*
 * Declares a DevExpress dialog for editing one Task, with a fixed-height layout of radio groups,
 * memo, combo, date, time, label and repeat-option editors and two buttons. Three nested binders
 * each wrap one date or time editor and react to its value changes and button clicks. The
 * constructor resolves services, then builds controls, texts and shortcuts, and sizes the window.
 * It then sets the task as DataInput and routes the task's commands to HandleCommand. Texts are
 * rebuilt whenever the application language changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraScheduler.UI;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Services;
using Polenter.Services;

namespace Polenter.DesktopReminder.Design.Editing
{
    public partial class TaskEditForm : XtraForm
    {
        private IContainer _components;
        private LayoutControl _layoutControl;
        private LayoutControlGroup _layoutControlGroup;
        private RadioGroup _radioGroup1;
        private RadioGroup _radioGroup2;
        private MemoEdit _memoEdit1;
        private ComboBoxEdit _comboBoxEdit1;
        private DateEdit _dateEdit1;
        private LayoutControlGroup _layoutControlGroup1;
        private LayoutControlItem _layoutControlItem0;
        private LayoutControlItem _layoutControlItem3;
        private LayoutControlGroup _layoutControlGroup2;
        private LayoutControlItem _layoutControlItem2;
        private LayoutControlGroup _layoutControlGroup3;
        private LayoutControlItem _layoutControlItem6;
        private SimpleButton _simpleButton1;
        private SimpleButton _simpleButton2;
        private LayoutControlGroup _layoutControlGroup4;
        private LayoutControlItem _layoutControlItem7;
        private LayoutControlItem _layoutControlItem13;
        private EmptySpaceItem _emptySpaceItem1;
        private TimeEdit _timeEdit1;
        private LayoutControlItem _layoutControlItem1;
        private RepeatOptionsControl _repeatOptionsControl1;
        private LayoutControlItem _layoutControlItem4;
        private ImageComboBoxEdit _comboBoxEdit2;
        private LayoutControlItem _layoutControlItem5;
        private LayoutControlItem _layoutControlItem12;
        private LayoutControlItem _layoutControlItem10;
        private AppointmentLabelEdit _appointmentLabelEdit1;
        private LayoutControlItem _layoutControlItem8;
        private EmptySpaceItem _emptySpaceItem2;
        private TimeEdit _timeEdit2;
        private LayoutControlItem _layoutControlItem9;
        private EmptySpaceItem _emptySpaceItem3;
        private SimpleLabelItem _simpleLabelItem1;
        private EmptySpaceItem _emptySpaceItem4;
        private SimpleLabelItem _simpleLabelItem2;
        private SimpleLabelItem _simpleLabelItem3;

        private readonly TaskEditContext _context;
        private readonly Task _task;

        private StartTimeBinder _startTimeBinder;

        [Service]
        private SettingsService _settingsService;

        [Service]
        private NotificationService _notificationService;

        private DueDateBinder _dueDateBinder;
        private EndTimeBinder _endTimeBinder;

        [Service]
        private CategoryService _categoryService;

        [Service]
        private ReminderQueue _reminderQueue;

        [Service]
        private StatusService _statusService;

        [Service]
        private ColorProvider _colorProvider;

        private partial class StartTimeBinder
        {
            private const int NewTimeStyle = 1;
            private const int OldTimeStyle = 2;
            private readonly TimeEdit _timeEdit;

            [Service]
            private StatusService _statusService;

            /// <summary>
            /// Each change to the time editor's value reruns ApplyTimeChanges, whatever the event
            /// arguments; clicks on the editor's buttons go to OnTimeEditButtonClick.
            /// </summary>
            public StartTimeBinder(TimeEdit timeEdit, Task task)
            {                
                _timeEdit = timeEdit;
                _timeEdit.EditValueChanged += (s, e) => ApplyTimeChanges();
                _timeEdit.ButtonClick += OnTimeEditButtonClick;
            }
        }

        private partial class DueDateBinder
        {
            private const int c_TaskCurrentTime = 1;
            private readonly DateEdit _dateEdit;

            [Service]
            private StatusService _statusService;

            public DueDateBinder(DateEdit dateEdit, Task task)
            {
                _dateEdit = dateEdit;
                _dateEdit.EditValueChanged += (s, e) => ApplyDate();
                _dateEdit.ButtonClick += OnDateEditButtonClick;

                // Runs after both handlers are attached. Of the three binders here, this is the
                // only one whose constructor loads its editor from the task.
                UpdateEditValueFromTask(task);
            }
        }

        private partial class EndTimeBinder
        {
            private const int NewTimeStyle = 1;
            private const int OldTimeStyle = 2;
            private readonly TimeEdit _timeEdit;

            [Service]
            private StatusService _statusService;

            /// <summary>
            /// Works the same way as StartTimeBinder, except that value changes go to ApplyEndTime.
            /// </summary>
            public EndTimeBinder(TimeEdit timeEdit, Task task)
            {
                _timeEdit = timeEdit;
                _timeEdit.EditValueChanged += (s, e) => ApplyEndTime();
                _timeEdit.ButtonClick += OnTimeEditButtonClick;
            }
        }

        public TaskEditForm(Task task)
        {
            // Runs before every other step of the constructor, ahead of CreateControls,
            // CreateTexts and CreateShortcuts.
            ServiceController.ResolveDependencies(this);
            _task = task;

            CreateControls();
            CreateTexts();
            CreateShortcuts();

            // Both limits use a height of 385 and a width of 0. WinForms treats a zero dimension
            // as no limit, so the height is pinned at 385 pixels while AutoSize lets the width
            // follow the layout.
            MaximumSize = new Size(0, 385);
            MinimumSize = new Size(0, 385);
            AutoSize = true;

            // The setting is read only once, here, so a later change to it does not affect a form
            // that is already open.
            TopMost = Settings.ReminderAppointmentsAlwaysVisible;

            Icon = Resources.UserControl.Icon;
            Resources.LanguageChanged += OnLanguageChanged;
            // Resources.LanguageChanged is static. Removing the handler on dispose stops the event
            // from keeping this form alive and from calling CreateTexts on a disposed form.
            Disposed += (s, e) => Resources.LanguageChanged -= OnLanguageChanged;
            DataInput = _task;
            // This handler is attached only after DataInput has been assigned, and it forwards
            // each command to HandleCommand.
            DataInput.SendCommand += (s,e) => HandleCommand(e.Command);
        }

        /// <summary>
        /// Returns the task passed to the constructor. The field is readonly, so the reference
        /// never changes.
        /// </summary>
        public Task Task
        {
            get { return _task; }
        }

        /// <summary>
        /// Only CreateTexts is rerun on a language switch; the controls built by CreateControls are
        /// not recreated.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            CreateTexts();
        }
    }
}
