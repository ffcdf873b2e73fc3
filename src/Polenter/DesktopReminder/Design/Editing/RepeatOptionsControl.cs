/*
 * A Windows Forms panel for editing how a Task repeats. It has one tab per interval (year, month,
 * week, day), and each tab has a frequency combo. The year and month tabs also have
 * absolute/relative mode radio groups, and there is a weekday checklist and a year combo
 * (cmbAnniversaryYear). OnLoad fills the controls first. SetTask then copies the task's repeat
 * settings into them through the private properties, and Commit writes them back only after
 * ValidateInput passes. The selected tab decides which frequency combo and radio group those
 * properties use, and switching tabs carries the entered values over to the new tab's controls.
 */
using System;
using System.Windows.Forms;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using App.Reminder.Ui;
using DateUtilities;
using Parsing;
using TaskScheduling;

namespace Polenter.DesktopReminder.Design.Editing
{
    public class RepeatOptionsControl : XtraUserControl
    {

        #region Private classes

        /// <summary>
        /// Drives the extra buttons of a year ComboBoxEdit. On ButtonClick it reads the pressed
        /// button's Tag and either sets the text to the current year or adds a signed offset to the
        /// year shown. It then refreshes which button is enabled.
        /// </summary>
        private class YearPickerHelper
        {
            /// <summary>
            /// Index in the combo's Buttons collection of the button that UpdateButtonEnabledState
            /// toggles, so it must match the button order built in InitializeComponent.
            /// </summary>
            private const int CenterYear = 1;
            private readonly ComboBoxEdit _comboBox;
            /// <summary>
            /// Filled by AppServices.InjectServices in the constructor, before the click handler is
            /// attached.
            /// </summary>
            [ServiceAttribute()]
            private DateProviders.IDateSource _dateTimeProvider;

            private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
            {
                // A button with no Tag does nothing here.
                string tag = (string)e.Button.Tag;
                if (string.IsNullOrEmpty(tag))
                    return;

                DateTime now = _dateTimeProvider.GetCurrentTime();
                int currentYear = now.Year;

                // This tag puts the current year into the text and returns before the
                // enabled-state refresh below.
                if (tag == Resources3.StringTable.DecodeString(928))
                {
                    _comboBox.Text = currentYear.ToString();
                    return;
                }

                // Any other tag with one of these prefixes goes to int.Parse, which throws if it
                // is not a whole number, and is added to the year in the text.
                if (tag.StartsWith(Resources3.StringTable.DecodeString(932)) || tag.StartsWith(Resources3.StringTable.DecodeString(544)))
                {
                    // Index 0 is the non-year entry that FillRepeatAnniversaryComboBox adds first,
                    // so stepping from it starts at the current year.
                    if (_comboBox.SelectedIndex == 0)
                        _comboBox.Text = currentYear.ToString();

                    // Text that does not parse falls back to the current year. For example, text
                    // 1990 and a tag that parses to -1 give 1989.
                    int year = IntParser.ParseIntOrDefault(_comboBox.Text, currentYear) + int.Parse(tag);
                    _comboBox.Text = year.ToString();
                }

                UpdateButtonEnabledState();
            }

            /// <summary>
            /// Runs after each button step and from the owner's EditValueChanged handler, so typed
            /// years update the button too.
            /// </summary>
            public void UpdateButtonEnabledState()
            {
                int parsedYear = IntParser.ParseIntOrDefault(_comboBox.Text, 0);
                DateTime now;

                now = _dateTimeProvider.GetCurrentTime(true);
                // The current-year button is enabled only while the text differs from the current
                // year. Text that is not a number parses to 0 and keeps it enabled.
                _comboBox.Properties.Buttons[CenterYear].Enabled = (parsedYear != now.Year);
            }

            #region ctors

            /// <summary>
            /// Injection runs before ButtonClick is subscribed, so OnButtonPressed never runs
            /// before _dateTimeProvider has been injected.
            /// </summary>
            public YearPickerHelper(DevExpress.XtraEditors.ComboBoxEdit comboBox)
            {
                if (comboBox == null) throw new ArgumentNullException("comboBox");

                _comboBox = comboBox;
                Polenter.Services.AppServices.Instance.InjectServices(this);
                _comboBox.ButtonClick += new ButtonPressedEventHandler(this.OnButtonPressed);
            }
            #endregion
        }

        #endregion
        
        #region Fields

        /// <summary>
        /// Year-button helper for cmbAnniversaryYear, created in InitializeControls.
        /// </summary>
        private YearPickerHelper _occurenceComboInitializator;
        /// <summary>
        /// Radio group that RepeatMode reads and writes. It stays null until the year or month tab
        /// is first made current, and the week and day tabs leave the last group in place.
        /// </summary>
        private RadioGroup _repeatModeRadioGroup;
        /// <summary>
        /// Frequency combo of the selected tab, null until OnRepeatIntervalChanged first runs.
        /// </summary>
        private ComboBoxEdit _repeatFrequencyCombo;
        /// <summary>
        /// Created in InitializeControls, so SetTask needs OnLoad to have run before it.
        /// </summary>
        private DaysOfWeekPicker _checkedListComboboxInitializator;
        /// <summary>
        /// Task being edited. SetTask reads it into the controls, and only CommitTask writes to it.
        /// </summary>
        private Task _task;
        /// <summary>
        /// Injected in InitializeControls and read right after by FillRepeatAnniversaryComboBox.
        /// </summary>
        [ServiceAttribute()]
        private DateProviders.IDateSource _dateTimeProvider;
        private System.ComponentModel.IContainer components;
        private XtraTabControl tabCtrlRepeatInterval;
        private XtraTabPage tabPageYearly;
        private XtraTabPage tabPageMonthly;
        private LayoutControl layoutControl1;
        private RadioGroup optGroupYearAbsoluteRelative;
        private ComboBoxEdit cmbYearFrequency;
        private LayoutControlGroup layoutYearProperties;
        private LayoutControlItem layoutItemYearFrequency;
        private LayoutControlItem layoutRepeatModeYear;
        private SimpleLabelItem simpleLabelRepeatYear;
        private LayoutControl layoutControl2;
        private RadioGroup optGroupMonthAbsoluteRelative;
        private ComboBoxEdit cmbMonthRepeatFrequency;
        private LayoutControlGroup layoutControlMonth;
        private LayoutControlItem layoutItemMonthFrequency;
        private LayoutControlItem layoutRepeatModeMonth;
        private SimpleLabelItem simpleLabelRepeatMonth;
        private XtraTabPage tabPageWeekly;
        private LayoutControl layoutControl3;
        private ComboBoxEdit cmbWeekFrequency;
        private LayoutControlGroup layoutWeekProperties;
        private LayoutControlItem layoutItemWeekFrequency;
        private XtraTabPage tabPageDaily;
        private LayoutControl layoutControl4;
        private ComboBoxEdit cmbDayFrequency;
        private LayoutControlGroup layoutDayFrequency;
        private LayoutControlItem layoutItemDayFrequency;
        private EmptySpaceItem emptyItemBeforeDayRepeat;
        private SimpleLabelItem simpleLabelItemRepeatDay;
        private CheckedListBoxControl chkDaysOfWeek;
        private LayoutControlItem layoutItemCheckedListWeekDays;
        private SimpleLabelItem simpleLabelRepeatWeek;
        private ComboBoxEdit cmbAnniversaryYear;
        private LayoutControlItem layoutItemAnniversaryYear;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider _errorProvider;
        #endregion

        public RepeatOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the task as last committed; edits in the controls reach it only through Commit.
        /// </summary>
        internal Task GetTask()
        {
            return _task;
        }

        /// <summary>
        /// Sets the start day's weekday on the picker with SetDays, then loads every control from
        /// the task. The picker is built in InitializeControls, so the control must be loaded
        /// first.
        /// </summary>
        internal void SetTask(Task value)
        {
            _task = value;
            DateTime startTime = _task.StartTime;
            _checkedListComboboxInitializator.SetDays(TaskScheduleHelpers.ToDaysOfWeekFlag(startTime.DayOfWeek));
            OnTaskChanged();
        }

        private TimeUnit RepeatInterval
        {
            get
            {
                // The tab index is cast straight to TimeUnit, so the tab order Yearly, Monthly,
                // Weekly, Daily must match the enum's numeric values.
                return (TimeUnit)tabCtrlRepeatInterval.SelectedTabPageIndex;
            }
            set
            {
                tabCtrlRepeatInterval.SelectedTabPageIndex = (int)value;
                // Called directly as well as from SelectedPageChanged, so the current combo and
                // radio group are set even if no page-changed event fires.
                OnRepeatIntervalChanged();
            }
        }

        private int RepeatFrequency
        {
            get
            {
                // int.Parse throws on a non-numeric value; Commit runs ValidateInput first, which
                // flags such text.
                return int.Parse(GetFieldForCurrentInterval().EditValue.ToString());
            }
            set
            {
                // Before any tab has been made current there is no combo, and the value is
                // dropped.
                if (GetFieldForCurrentInterval() == null)
                    return;
                GetFieldForCurrentInterval().EditValue = value.ToString();
            }
        }

        private RepeatMode RepeatMode
        {
            get
            {
                // The cast works because InitializeRepeatModeValues stores RepeatMode values on
                // the radio items.
                return (RepeatMode)GetCurrentRepeatModeRadioGroup().EditValue;
            }
            set
            {
                if (GetCurrentRepeatModeRadioGroup() == null)
                    return;

                GetCurrentRepeatModeRadioGroup().EditValue = value;
            }
        }
       
        private int? FirstOccurence
        {
            get
            {
                // Index 0 and blank text both mean no year. Any other text goes to int.Parse,
                // which throws on non-numbers; during Commit,
                // DxErrorProviderAddBlankOrNumberValidation reports such text first.
                if ((cmbAnniversaryYear.SelectedIndex == 0) || cmbAnniversaryYear.Text.Length == 0)
                    return null;

                return int.Parse(cmbAnniversaryYear.Text);
            }
            set
            {
                // null selects the non-year entry at index 0.
                if (value == null)
                    cmbAnniversaryYear.SelectedIndex = 0;
                else
                    cmbAnniversaryYear.Text = value.ToString();
            }
        }

        private ComboBoxEdit GetFieldForCurrentInterval()
        {
            return _repeatFrequencyCombo;
        }

        private void SetFieldForCurrentInterval(ComboBoxEdit value)
        {
            // With no previous combo, the value comes from the task, so _task must already be set.
            // Later calls copy the previous tab's value: "3" on the year tab shows as "3" on the
            // month tab.
            ComboBoxEdit previous = _repeatFrequencyCombo;
            _repeatFrequencyCombo = value;
            if (previous == null)
                RepeatFrequency = _task.RepeatFrequency;
            else
                _repeatFrequencyCombo.EditValue = previous.EditValue;
        }

        private RadioGroup GetCurrentRepeatModeRadioGroup()
        {
            return _repeatModeRadioGroup;
        }

        private void SetCurrentRepeatModeRadioGroup(RadioGroup value)
        {
            // Same carry-over as SetFieldForCurrentInterval. The first group loads the task's
            // mode, and later groups take the previous group's value.
            RadioGroup previous = _repeatModeRadioGroup;
            _repeatModeRadioGroup = value;
            if (previous == null)
                RepeatMode = _task.RepeatMode;
            else
                _repeatModeRadioGroup.EditValue = previous.EditValue;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs only at runtime, not while the designer hosts the control.
            if (!DesignMode)
                this.InitializeControls();
        }

        private void InitializeControls()
        {
            // Injection comes first because FillRepeatAnniversaryComboBox reads _dateTimeProvider.
            Polenter.Services.AppServices.Instance.InjectServices(this);

            // Each frequency combo is offered 1 to 6, while MaxLength still allows longer typed
            // values.
            RebuildComboItem(cmbYearFrequency);
            RebuildComboItem(cmbMonthRepeatFrequency);
            RebuildComboItem(cmbWeekFrequency);
            RebuildComboItem(cmbDayFrequency);
            InitializeRepeatModeValues();
            FillRepeatAnniversaryComboBox();

            //Initialize helper classes
            _occurenceComboInitializator = new YearPickerHelper(cmbAnniversaryYear);
           
            // Stored values outside 0..6 fall back to the current culture's first day of the week.
            int firstDayOfWeek = Settings.Default.FirstDayOfWeek2;
            if ((firstDayOfWeek < 0) || (firstDayOfWeek > 6))
                firstDayOfWeek = Polenter.DesktopReminder.Tools.DateTimeTools.GetFirstDayOfWeekFromCurrentCulture();
            _checkedListComboboxInitializator = new DaysOfWeekPicker(chkDaysOfWeek, firstDayOfWeek);
            InitializeAnniversaryToolTip();
        }

        private void InitializeAnniversaryToolTip()
        {
            layoutItemAnniversaryYear.OptionsToolTip.IconToolTipTitle = Resources.TaskEditor_AnniversaryIconToolTipTitle;
            layoutItemAnniversaryYear.OptionsToolTip.IconToolTip = Resources.TaskEditor_AnniversaryIconToolTipText;
        }

        private void FillRepeatAnniversaryComboBox()
        {
            int year;
            DateTime now;
            // Index 0 is a fixed non-year entry, followed by the current year down to 1900. If the
            // current year is Y, index k holds Y - k + 1, so 1900 sits at index Y - 1899.
            cmbAnniversaryYear.Properties.BeginUpdate();
            cmbAnniversaryYear.Properties.Items.Add(Resources3.StringTable.DecodeString(544));
            try
            {
                now = _dateTimeProvider.GetCurrentTime();
                for (year = now.Year; year >= 1900; year--)
                {
                    cmbAnniversaryYear.Properties.Items.Add(year.ToString());
                }
            }
            finally
            {
                // EndUpdate sits in finally so the list leaves update mode even if reading the
                // time throws.
                cmbAnniversaryYear.Properties.EndUpdate();
            }
            
        }

        private void InitializeRepeatModeValues()
        {
            // Item 0 is absolute and item 1 relative on both groups, and UpdateExamples writes
            // descriptions by the same indexes.
            optGroupYearAbsoluteRelative.Properties.Items[0].Value = RepeatMode.Absolute;
            optGroupYearAbsoluteRelative.Properties.Items[1].Value = RepeatMode.Relative;
            optGroupMonthAbsoluteRelative.Properties.Items[0].Value = RepeatMode.Absolute;
            optGroupMonthAbsoluteRelative.Properties.Items[1].Value = RepeatMode.Relative;
        }

        private void RebuildComboItem(ComboBoxEdit comb)
        {
            // Clearing first means a second call does not duplicate items. The loop adds 1 through
            // 6.
            comb.Properties.Items.Clear();
            for (int i = 1; i < 7; i++)
            {
                comb.Properties.Items.Add(i.ToString());
            }
        }

        private void SelectStartDayOfWeek()
        {
            DateTime startTime = _task.StartTime;
            // Selects only the weekday of the task's start time in the weekly checklist.
            _checkedListComboboxInitializator.SetSelectedDays(TaskScheduleHelpers.ToDaysOfWeekFlag(startTime.DayOfWeek));
        }

        /// <summary>
        /// Rewrites each radio item's description with text built from the task's start time, in
        /// the same format for every item.
        /// </summary>
        private void UpdateExamples()
        {
            DateTime startTime;
            startTime = GetTask().StartTime;

            //Yearly tab
            optGroupYearAbsoluteRelative.Properties.Items[1].Description = string.Format(Resources3.StringTable.DecodeString(548), Resources.RepeatOptions_on, DateHelper.DescribeYearlyRelative(startTime, false));
            optGroupYearAbsoluteRelative.Properties.Items[0].Description = string.Format(Resources3.StringTable.DecodeString(548), Resources.RepeatOptions_on, DateHelper.DayAndMonthName(startTime, false));

            //Monthly tab
            optGroupMonthAbsoluteRelative.Properties.Items[0].Description = string.Format(Resources3.StringTable.DecodeString(548), Resources.RepeatOptions_on, DateHelper.DayOfMonthText(startTime, false));
            optGroupMonthAbsoluteRelative.Properties.Items[1].Description = string.Format(Resources3.StringTable.DecodeString(548), Resources.RepeatOptions_on, DateHelper.DescribeWeekdayOfMonth(startTime, false));

        }

        #region Repeat properties
        
        //Populate controls with task values
        private void OnTaskChanged()
        {
            FirstOccurence = _task.FirstOccurence;
            // RepeatInterval comes before frequency and mode because it picks the controls they
            // write to. Frequency and mode are then set from the task again, replacing values
            // carried over from the previous tab.
            RepeatInterval = _task.RepeatInterval;
            RepeatFrequency = _task.RepeatFrequency;
            RepeatMode = _task.RepeatMode;

            // A new task, or one not repeating weekly, gets its start weekday preselected; only an
            // existing weekly task gets its stored days back.
            if (_task.IsNew || RepeatInterval != TimeUnit.Week)
            {
                SelectStartDayOfWeek();
            }
            else
            {
                _checkedListComboboxInitializator.SetSelectedDays(_task.RepeatDaysOfWeek);
            }

            UpdateExamples();
        }

        private void CommitTask()
        {
            // Interval, year and days are always written, and days come from the checklist
            // whatever the interval. Frequency and mode are written only once a control for them
            // has been chosen.
            _task.RepeatInterval = RepeatInterval;
            if (GetFieldForCurrentInterval() != null)
                _task.RepeatFrequency = RepeatFrequency;
            if (GetCurrentRepeatModeRadioGroup() != null)
                _task.RepeatMode = RepeatMode;
            _task.FirstOccurence = FirstOccurence;
            _task.RepeatDaysOfWeek = _checkedListComboboxInitializator.GetSelectedDays();
        }

        #endregion

        #region Validation

        private bool ValidateInput()
        {
            // Old errors are cleared first so HasErrors reflects only this pass.
            _errorProvider.ClearErrors();

            int number;
            // The frequency text must parse as an int, as the RepeatFrequency getter needs.
            if (GetFieldForCurrentInterval() != null && !int.TryParse(GetFieldForCurrentInterval().Text, out number))
                _errorProvider.SetError(GetFieldForCurrentInterval(), Resources.Errors_InvalidValue);

            // The starting year is committed for every interval, so it is checked on every tab.
            DxErrorProviderAddBlankOrNumberValidation(_errorProvider);

            switch (RepeatInterval)
            {
                case TimeUnit.Year:
                    break;
                case TimeUnit.Month:
                    ValidateMonthly(_errorProvider);
                    break;
                case TimeUnit.Day:
                    ValidateDaily(_errorProvider);
                    break;
                case TimeUnit.Week:
                    ValidateWeekly(_errorProvider);
                    break;
            }

            // Valid only when no control got an error in this pass.
            return !_errorProvider.HasErrors;
        }

        private void ValidateDaily(DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider provider)
        {
        }

        private void ValidateWeekly(DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider provider)
        {
        }

        private void ValidateMonthly(DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider provider)
        {
        }

        private void DxErrorProviderAddBlankOrNumberValidation(DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider provider)
        {

            // Index 0 and blank text pass because FirstOccurence turns both into null. Anything
            // else must parse as an int or the combo is flagged.
            if (cmbAnniversaryYear.SelectedIndex == 0)
                return;
            if (cmbAnniversaryYear.Text.Length == 0)
                return;
            int number;
            if (!int.TryParse(cmbAnniversaryYear.Text, out number))
                provider.SetError(cmbAnniversaryYear, Resources.Errors_InvalidValue);
        }

        #endregion

        #region Public interface

        /// <summary>
        /// On failure nothing is written and the errors stay shown on the provider; on success the
        /// getters used by CommitTask only see text that parsed.
        /// </summary>
        public void Commit()
        { if (!Validate()) //Validate MUST execute
                return;
            CommitTask();
        }

        public bool Validate()
        {
            return ValidateInput();
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Points the shared combo and radio group at the new tab's controls. The week and day tabs
        /// switch only the frequency combo.
        /// </summary>
        private void OnRepeatIntervalChanged()
        {
            switch (RepeatInterval)
            {
                case TimeUnit.Week:
                    SetFieldForCurrentInterval(cmbWeekFrequency);
                    break;
                case TimeUnit.Day:
                    SetFieldForCurrentInterval(cmbDayFrequency);
                    break;
                case TimeUnit.Year:
                    SetFieldForCurrentInterval(cmbYearFrequency);
                    SetCurrentRepeatModeRadioGroup(optGroupYearAbsoluteRelative);
                    break;
                case TimeUnit.Month:
                    SetFieldForCurrentInterval(cmbMonthRepeatFrequency);
                    SetCurrentRepeatModeRadioGroup(optGroupMonthAbsoluteRelative);
                    break;
            }
        }

        /// <summary>
        /// Keeps the current-year button's enabled state in step with every edit, whether typed or
        /// picked.
        /// </summary>
        private void cmbAnniversaryYear_EditValueChanged(object sender, EventArgs e)
        {
            _occurenceComboInitializator.UpdateButtonEnabledState();
        }

        private void tabCtrlRepeatInterval_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            OnRepeatIntervalChanged();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Tab pages are added in the order Yearly, Monthly, Weekly, Daily,
        /// which RepeatInterval's cast relies on. The year combo's extra buttons come from
        /// resources. The SelectedPageChanged and EditValueChanged handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepeatOptionsControl));
            DevExpress.Utils.SerializableAppearanceObject setting7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject setting8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject setting9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject setting10 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tabCtrlRepeatInterval = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageYearly = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.cmbAnniversaryYear = new DevExpress.XtraEditors.ComboBoxEdit();
            this.optGroupYearAbsoluteRelative = new DevExpress.XtraEditors.RadioGroup();
            this.cmbYearFrequency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutYearProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemYearFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutRepeatModeYear = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelRepeatYear = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemAnniversaryYear = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabPageMonthly = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.optGroupMonthAbsoluteRelative = new DevExpress.XtraEditors.RadioGroup();
            this.cmbMonthRepeatFrequency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlMonth = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutRepeatModeMonth = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelRepeatMonth = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemMonthFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabPageWeekly = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.chkDaysOfWeek = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.cmbWeekFrequency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutWeekProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemWeekFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCheckedListWeekDays = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelRepeatWeek = new DevExpress.XtraLayout.SimpleLabelItem();
            this.tabPageDaily = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            this.cmbDayFrequency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutDayFrequency = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemDayFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptyItemBeforeDayRepeat = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleLabelItemRepeatDay = new DevExpress.XtraLayout.SimpleLabelItem();
            this._errorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlRepeatInterval)).BeginInit();
            this.tabCtrlRepeatInterval.SuspendLayout();
            this.tabPageYearly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAnniversaryYear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optGroupYearAbsoluteRelative.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbYearFrequency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutYearProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemYearFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRepeatModeYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnniversaryYear)).BeginInit();
            this.tabPageMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optGroupMonthAbsoluteRelative.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMonthRepeatFrequency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRepeatModeMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMonthFrequency)).BeginInit();
            this.tabPageWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDaysOfWeek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeekFrequency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWeekProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWeekFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCheckedListWeekDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatWeek)).BeginInit();
            this.tabPageDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).BeginInit();
            this.layoutControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDayFrequency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDayFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDayFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyItemBeforeDayRepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemRepeatDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabCtrlRepeatInterval
            // 
            resources.ApplyResources(this.tabCtrlRepeatInterval, "tabCtrlRepeatInterval");
            this.tabCtrlRepeatInterval.Name = "tabCtrlRepeatInterval";
            this.tabCtrlRepeatInterval.SelectedTabPage = this.tabPageYearly;
            this.tabCtrlRepeatInterval.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageYearly,
            this.tabPageMonthly,
            this.tabPageWeekly,
            this.tabPageDaily});
            this.tabCtrlRepeatInterval.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(tabCtrlRepeatInterval_SelectedPageChanged);
            // 
            // tabPageYearly
            // 
            this.tabPageYearly.Controls.Add(this.layoutControl1);
            this.tabPageYearly.Name = "tabPageYearly";
            resources.ApplyResources(this.tabPageYearly, "tabPageYearly");
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.cmbAnniversaryYear);
            this.layoutControl1.Controls.Add(this.optGroupYearAbsoluteRelative);
            this.layoutControl1.Controls.Add(this.cmbYearFrequency);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(983, 228, 250, 350);
            this.layoutControl1.Root = this.layoutYearProperties;
            // 
            // cmbAnniversaryYear
            // 
            resources.ApplyResources(this.cmbAnniversaryYear, "cmbAnniversaryYear");
            this.cmbAnniversaryYear.Name = "cmbAnniversaryYear";
            this.cmbAnniversaryYear.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons1"))), resources.GetString("cmbAnniversaryYear.Properties.Buttons2"), ((int)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons5"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.AppearanceObject)(setting7)), resources.GetString("cmbAnniversaryYear.Properties.Buttons9"), ((object)(resources.GetString("cmbAnniversaryYear.Properties.Buttons10"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons11"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons12")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons13"))), resources.GetString("cmbAnniversaryYear.Properties.Buttons14"), ((int)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons15"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons16"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons17"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons18"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons19"))), ((System.Drawing.Image)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons20"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.AppearanceObject)(setting8)), resources.GetString("cmbAnniversaryYear.Properties.Buttons21"), ((object)(resources.GetString("cmbAnniversaryYear.Properties.Buttons22"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons23"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons24")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons25"))), resources.GetString("cmbAnniversaryYear.Properties.Buttons26"), ((int)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons27"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons28"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons29"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons30"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons31"))), ((System.Drawing.Image)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons32"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.AppearanceObject)(setting9)), resources.GetString("cmbAnniversaryYear.Properties.Buttons33"), ((object)(resources.GetString("cmbAnniversaryYear.Properties.Buttons34"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons35"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons36")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons37"))), resources.GetString("cmbAnniversaryYear.Properties.Buttons38"), ((int)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons39"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons40"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons41"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons42"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons43"))), ((System.Drawing.Image)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons44"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.AppearanceObject)(setting10)), resources.GetString("cmbAnniversaryYear.Properties.Buttons45"), ((object)(resources.GetString("cmbAnniversaryYear.Properties.Buttons46"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons47"))), ((bool)(resources.GetObject("cmbAnniversaryYear.Properties.Buttons48"))))});
            this.cmbAnniversaryYear.Properties.MaxLength = 4;
            this.cmbAnniversaryYear.StyleController = this.layoutControl1;
            this.cmbAnniversaryYear.EditValueChanged += new System.EventHandler(this.cmbAnniversaryYear_EditValueChanged);
            // 
            // optGroupYearAbsoluteRelative
            // 
            resources.ApplyResources(this.optGroupYearAbsoluteRelative, "optGroupYearAbsoluteRelative");
            this.optGroupYearAbsoluteRelative.Name = "optGroupYearAbsoluteRelative";
            this.optGroupYearAbsoluteRelative.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("optGroupYearAbsoluteRelative.Properties.Items"), resources.GetString("optGroupYearAbsoluteRelative.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("optGroupYearAbsoluteRelative.Properties.Items2"), resources.GetString("optGroupYearAbsoluteRelative.Properties.Items3"))});
            this.optGroupYearAbsoluteRelative.StyleController = this.layoutControl1;
            // 
            // cmbYearFrequency
            // 
            resources.ApplyResources(this.cmbYearFrequency, "cmbYearFrequency");
            this.cmbYearFrequency.Name = "cmbYearFrequency";
            this.cmbYearFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbYearFrequency.Properties.Buttons"))))});
            this.cmbYearFrequency.Properties.MaxLength = 2;
            this.cmbYearFrequency.StyleController = this.layoutControl1;
            // 
            // layoutYearProperties
            // 
            resources.ApplyResources(this.layoutYearProperties, "layoutYearProperties");
            this.layoutYearProperties.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutYearProperties.GroupBordersVisible = false;
            this.layoutYearProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemYearFrequency,
            this.layoutRepeatModeYear,
            this.simpleLabelRepeatYear,
            this.layoutItemAnniversaryYear});
            this.layoutYearProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutYearProperties.Name = "layoutYearProperties";
            this.layoutYearProperties.Size = new System.Drawing.Size(343, 129);
            this.layoutYearProperties.TextVisible = false;
            // 
            // layoutItemYearFrequency
            // 
            this.layoutItemYearFrequency.Control = this.cmbYearFrequency;
            resources.ApplyResources(this.layoutItemYearFrequency, "layoutItemYearFrequency");
            this.layoutItemYearFrequency.Location = new System.Drawing.Point(0, 0);
            this.layoutItemYearFrequency.MaxSize = new System.Drawing.Size(87, 24);
            this.layoutItemYearFrequency.MinSize = new System.Drawing.Size(87, 24);
            this.layoutItemYearFrequency.Name = "layoutItemYearFrequency";
            this.layoutItemYearFrequency.Size = new System.Drawing.Size(87, 24);
            this.layoutItemYearFrequency.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemYearFrequency.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemYearFrequency.TextSize = new System.Drawing.Size(28, 13);
            this.layoutItemYearFrequency.TextToControlDistance = 5;
            // 
            // layoutRepeatModeYear
            // 
            this.layoutRepeatModeYear.Control = this.optGroupYearAbsoluteRelative;
            resources.ApplyResources(this.layoutRepeatModeYear, "layoutRepeatModeYear");
            this.layoutRepeatModeYear.Location = new System.Drawing.Point(0, 24);
            this.layoutRepeatModeYear.Name = "layoutRepeatModeYear";
            this.layoutRepeatModeYear.Size = new System.Drawing.Size(323, 61);
            this.layoutRepeatModeYear.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRepeatModeYear.TextToControlDistance = 0;
            this.layoutRepeatModeYear.TextVisible = false;
            // 
            // simpleLabelRepeatYear
            // 
            this.simpleLabelRepeatYear.AllowHotTrack = false;
            resources.ApplyResources(this.simpleLabelRepeatYear, "simpleLabelRepeatYear");
            this.simpleLabelRepeatYear.Location = new System.Drawing.Point(87, 0);
            this.simpleLabelRepeatYear.Name = "simpleLabelRepeatYear";
            this.simpleLabelRepeatYear.Size = new System.Drawing.Size(236, 24);
            this.simpleLabelRepeatYear.TextSize = new System.Drawing.Size(83, 13);
            // 
            // layoutItemAnniversaryYear
            // 
            this.layoutItemAnniversaryYear.Control = this.cmbAnniversaryYear;
            resources.ApplyResources(this.layoutItemAnniversaryYear, "layoutItemAnniversaryYear");
            this.layoutItemAnniversaryYear.Image = Resources.Question_16x16;
            this.layoutItemAnniversaryYear.Location = new System.Drawing.Point(0, 85);
            this.layoutItemAnniversaryYear.Name = "layoutItemAnniversaryYear";
            this.layoutItemAnniversaryYear.OptionsToolTip.IconToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            this.layoutItemAnniversaryYear.Size = new System.Drawing.Size(323, 24);
            this.layoutItemAnniversaryYear.TextSize = new System.Drawing.Size(83, 16);
            // 
            // tabPageMonthly
            // 
            this.tabPageMonthly.Controls.Add(this.layoutControl2);
            this.tabPageMonthly.Name = "tabPageMonthly";
            resources.ApplyResources(this.tabPageMonthly, "tabPageMonthly");
            // 
            // layoutControl2
            // 
            this.layoutControl2.AllowCustomizationMenu = false;
            this.layoutControl2.Controls.Add(this.optGroupMonthAbsoluteRelative);
            this.layoutControl2.Controls.Add(this.cmbMonthRepeatFrequency);
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2322, 63, 250, 350);
            this.layoutControl2.Root = this.layoutControlMonth;
            // 
            // optGroupMonthAbsoluteRelative
            // 
            resources.ApplyResources(this.optGroupMonthAbsoluteRelative, "optGroupMonthAbsoluteRelative");
            this.optGroupMonthAbsoluteRelative.Name = "optGroupMonthAbsoluteRelative";
            this.optGroupMonthAbsoluteRelative.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("optGroupMonthAbsoluteRelative.Properties.Items"), resources.GetString("optGroupMonthAbsoluteRelative.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("optGroupMonthAbsoluteRelative.Properties.Items2"), resources.GetString("optGroupMonthAbsoluteRelative.Properties.Items3"))});
            this.optGroupMonthAbsoluteRelative.StyleController = this.layoutControl2;
            // 
            // cmbMonthRepeatFrequency
            // 
            resources.ApplyResources(this.cmbMonthRepeatFrequency, "cmbMonthRepeatFrequency");
            this.cmbMonthRepeatFrequency.Name = "cmbMonthRepeatFrequency";
            this.cmbMonthRepeatFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbMonthRepeatFrequency.Properties.Buttons"))))});
            this.cmbMonthRepeatFrequency.Properties.MaxLength = 2;
            this.cmbMonthRepeatFrequency.StyleController = this.layoutControl2;
            // 
            // layoutControlMonth
            // 
            resources.ApplyResources(this.layoutControlMonth, "layoutControlMonth");
            this.layoutControlMonth.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlMonth.GroupBordersVisible = false;
            this.layoutControlMonth.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutRepeatModeMonth,
            this.simpleLabelRepeatMonth,
            this.layoutItemMonthFrequency});
            this.layoutControlMonth.Location = new System.Drawing.Point(0, 0);
            this.layoutControlMonth.Name = "layoutControlMonth";
            this.layoutControlMonth.Size = new System.Drawing.Size(343, 129);
            this.layoutControlMonth.TextVisible = false;
            // 
            // layoutRepeatModeMonth
            // 
            this.layoutRepeatModeMonth.Control = this.optGroupMonthAbsoluteRelative;
            resources.ApplyResources(this.layoutRepeatModeMonth, "layoutRepeatModeMonth");
            this.layoutRepeatModeMonth.Location = new System.Drawing.Point(0, 24);
            this.layoutRepeatModeMonth.Name = "layoutRepeatModeMonth";
            this.layoutRepeatModeMonth.Size = new System.Drawing.Size(323, 85);
            this.layoutRepeatModeMonth.TextSize = new System.Drawing.Size(0, 0);
            this.layoutRepeatModeMonth.TextToControlDistance = 0;
            this.layoutRepeatModeMonth.TextVisible = false;
            // 
            // simpleLabelRepeatMonth
            // 
            this.simpleLabelRepeatMonth.AllowHotTrack = false;
            resources.ApplyResources(this.simpleLabelRepeatMonth, "simpleLabelRepeatMonth");
            this.simpleLabelRepeatMonth.Location = new System.Drawing.Point(87, 0);
            this.simpleLabelRepeatMonth.Name = "simpleLabelRepeatMonth";
            this.simpleLabelRepeatMonth.Size = new System.Drawing.Size(236, 24);
            this.simpleLabelRepeatMonth.TextSize = new System.Drawing.Size(30, 13);
            // 
            // layoutItemMonthFrequency
            // 
            this.layoutItemMonthFrequency.Control = this.cmbMonthRepeatFrequency;
            resources.ApplyResources(this.layoutItemMonthFrequency, "layoutItemMonthFrequency");
            this.layoutItemMonthFrequency.FillControlToClientArea = false;
            this.layoutItemMonthFrequency.Location = new System.Drawing.Point(0, 0);
            this.layoutItemMonthFrequency.MaxSize = new System.Drawing.Size(87, 24);
            this.layoutItemMonthFrequency.MinSize = new System.Drawing.Size(87, 24);
            this.layoutItemMonthFrequency.Name = "layoutItemMonthFrequency";
            this.layoutItemMonthFrequency.Size = new System.Drawing.Size(87, 24);
            this.layoutItemMonthFrequency.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemMonthFrequency.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemMonthFrequency.TextSize = new System.Drawing.Size(28, 13);
            this.layoutItemMonthFrequency.TextToControlDistance = 5;
            // 
            // tabPageWeekly
            // 
            this.tabPageWeekly.Controls.Add(this.layoutControl3);
            this.tabPageWeekly.Name = "tabPageWeekly";
            resources.ApplyResources(this.tabPageWeekly, "tabPageWeekly");
            // 
            // layoutControl3
            // 
            this.layoutControl3.AllowCustomizationMenu = false;
            this.layoutControl3.Controls.Add(this.chkDaysOfWeek);
            this.layoutControl3.Controls.Add(this.cmbWeekFrequency);
            resources.ApplyResources(this.layoutControl3, "layoutControl3");
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2322, 63, 250, 350);
            this.layoutControl3.Root = this.layoutWeekProperties;
            // 
            // chkDaysOfWeek
            // 
            this.chkDaysOfWeek.CheckOnClick = true;
            resources.ApplyResources(this.chkDaysOfWeek, "chkDaysOfWeek");
            this.chkDaysOfWeek.MultiColumn = true;
            this.chkDaysOfWeek.Name = "chkDaysOfWeek";
            this.chkDaysOfWeek.StyleController = this.layoutControl3;
            // 
            // cmbWeekFrequency
            // 
            resources.ApplyResources(this.cmbWeekFrequency, "cmbWeekFrequency");
            this.cmbWeekFrequency.Name = "cmbWeekFrequency";
            this.cmbWeekFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbWeekFrequency.Properties.Buttons"))))});
            this.cmbWeekFrequency.Properties.MaxLength = 2;
            this.cmbWeekFrequency.StyleController = this.layoutControl3;
            // 
            // layoutWeekProperties
            // 
            resources.ApplyResources(this.layoutWeekProperties, "layoutWeekProperties");
            this.layoutWeekProperties.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutWeekProperties.GroupBordersVisible = false;
            this.layoutWeekProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemWeekFrequency,
            this.layoutItemCheckedListWeekDays,
            this.simpleLabelRepeatWeek});
            this.layoutWeekProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutWeekProperties.Name = "layoutWeekProperties";
            this.layoutWeekProperties.Size = new System.Drawing.Size(343, 129);
            this.layoutWeekProperties.TextVisible = false;
            // 
            // layoutItemWeekFrequency
            // 
            this.layoutItemWeekFrequency.Control = this.cmbWeekFrequency;
            resources.ApplyResources(this.layoutItemWeekFrequency, "layoutItemWeekFrequency");
            this.layoutItemWeekFrequency.Location = new System.Drawing.Point(0, 0);
            this.layoutItemWeekFrequency.MaxSize = new System.Drawing.Size(87, 24);
            this.layoutItemWeekFrequency.MinSize = new System.Drawing.Size(87, 24);
            this.layoutItemWeekFrequency.Name = "layoutItemWeekFrequency";
            this.layoutItemWeekFrequency.Size = new System.Drawing.Size(87, 24);
            this.layoutItemWeekFrequency.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemWeekFrequency.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemWeekFrequency.TextSize = new System.Drawing.Size(28, 13);
            this.layoutItemWeekFrequency.TextToControlDistance = 5;
            // 
            // layoutItemCheckedListWeekDays
            // 
            this.layoutItemCheckedListWeekDays.Control = this.chkDaysOfWeek;
            resources.ApplyResources(this.layoutItemCheckedListWeekDays, "layoutItemCheckedListWeekDays");
            this.layoutItemCheckedListWeekDays.Location = new System.Drawing.Point(0, 24);
            this.layoutItemCheckedListWeekDays.Name = "layoutItemCheckedListWeekDays";
            this.layoutItemCheckedListWeekDays.Size = new System.Drawing.Size(323, 85);
            this.layoutItemCheckedListWeekDays.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutItemCheckedListWeekDays.TextSize = new System.Drawing.Size(25, 13);
            // 
            // simpleLabelRepeatWeek
            // 
            this.simpleLabelRepeatWeek.AllowHotTrack = false;
            resources.ApplyResources(this.simpleLabelRepeatWeek, "simpleLabelRepeatWeek");
            this.simpleLabelRepeatWeek.Location = new System.Drawing.Point(87, 0);
            this.simpleLabelRepeatWeek.Name = "simpleLabelRepeatWeek";
            this.simpleLabelRepeatWeek.Size = new System.Drawing.Size(236, 24);
            this.simpleLabelRepeatWeek.TextSize = new System.Drawing.Size(25, 13);
            // 
            // tabPageDaily
            // 
            this.tabPageDaily.Controls.Add(this.layoutControl4);
            this.tabPageDaily.Name = "tabPageDaily";
            resources.ApplyResources(this.tabPageDaily, "tabPageDaily");
            // 
            // layoutControl4
            // 
            this.layoutControl4.AllowCustomizationMenu = false;
            this.layoutControl4.Controls.Add(this.cmbDayFrequency);
            resources.ApplyResources(this.layoutControl4, "layoutControl4");
            this.layoutControl4.Name = "layoutControl4";
            this.layoutControl4.Root = this.layoutDayFrequency;
            // 
            // cmbDayFrequency
            // 
            resources.ApplyResources(this.cmbDayFrequency, "cmbDayFrequency");
            this.cmbDayFrequency.Name = "cmbDayFrequency";
            this.cmbDayFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDayFrequency.Properties.Buttons"))))});
            this.cmbDayFrequency.Properties.MaxLength = 3;
            this.cmbDayFrequency.StyleController = this.layoutControl4;
            // 
            // layoutDayFrequency
            // 
            resources.ApplyResources(this.layoutDayFrequency, "layoutDayFrequency");
            this.layoutDayFrequency.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutDayFrequency.GroupBordersVisible = false;
            this.layoutDayFrequency.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemDayFrequency,
            this.emptyItemBeforeDayRepeat,
            this.simpleLabelItemRepeatDay});
            this.layoutDayFrequency.Location = new System.Drawing.Point(0, 0);
            this.layoutDayFrequency.Name = "layoutDayFrequency";
            this.layoutDayFrequency.Size = new System.Drawing.Size(343, 129);
            this.layoutDayFrequency.TextVisible = false;
            // 
            // layoutItemDayFrequency
            // 
            this.layoutItemDayFrequency.Control = this.cmbDayFrequency;
            resources.ApplyResources(this.layoutItemDayFrequency, "layoutItemDayFrequency");
            this.layoutItemDayFrequency.Location = new System.Drawing.Point(0, 0);
            this.layoutItemDayFrequency.MaxSize = new System.Drawing.Size(87, 24);
            this.layoutItemDayFrequency.MinSize = new System.Drawing.Size(87, 24);
            this.layoutItemDayFrequency.Name = "layoutItemDayFrequency";
            this.layoutItemDayFrequency.Size = new System.Drawing.Size(87, 24);
            this.layoutItemDayFrequency.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemDayFrequency.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemDayFrequency.TextSize = new System.Drawing.Size(28, 13);
            this.layoutItemDayFrequency.TextToControlDistance = 5;
            // 
            // emptyItemBeforeDayRepeat
            // 
            this.emptyItemBeforeDayRepeat.AllowHotTrack = false;
            resources.ApplyResources(this.emptyItemBeforeDayRepeat, "emptyItemBeforeDayRepeat");
            this.emptyItemBeforeDayRepeat.Location = new System.Drawing.Point(0, 24);
            this.emptyItemBeforeDayRepeat.Name = "emptyItemBeforeDayRepeat";
            this.emptyItemBeforeDayRepeat.Size = new System.Drawing.Size(323, 85);
            this.emptyItemBeforeDayRepeat.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItemRepeatDay
            // 
            this.simpleLabelItemRepeatDay.AllowHotTrack = false;
            resources.ApplyResources(this.simpleLabelItemRepeatDay, "simpleLabelItemRepeatDay");
            this.simpleLabelItemRepeatDay.Location = new System.Drawing.Point(87, 0);
            this.simpleLabelItemRepeatDay.Name = "simpleLabelItemRepeatDay";
            this.simpleLabelItemRepeatDay.Size = new System.Drawing.Size(236, 24);
            this.simpleLabelItemRepeatDay.TextSize = new System.Drawing.Size(18, 13);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // RepeatOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCtrlRepeatInterval);
            this.Name = "RepeatOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlRepeatInterval)).EndInit();
            this.tabCtrlRepeatInterval.ResumeLayout(false);
            this.tabPageYearly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbAnniversaryYear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optGroupYearAbsoluteRelative.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbYearFrequency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutYearProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemYearFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRepeatModeYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnniversaryYear)).EndInit();
            this.tabPageMonthly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optGroupMonthAbsoluteRelative.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMonthRepeatFrequency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRepeatModeMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMonthFrequency)).EndInit();
            this.tabPageWeekly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDaysOfWeek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeekFrequency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWeekProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemWeekFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCheckedListWeekDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelRepeatWeek)).EndInit();
            this.tabPageDaily.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).EndInit();
            this.layoutControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDayFrequency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDayFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDayFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyItemBeforeDayRepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemRepeatDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
