/*
 * Hosts a calendar tab that shows tasks as appointments in a DevExpress scheduler, with its own
 * ribbon, status bar and a dockable date navigator. Initialize must run first: it injects the
 * [Service] fields, wires scheduler and service events, applies view options and snapshots the
 * default layout. TabEnter then merges the ribbon into the host, completes one-time setup, hands
 * the ribbon buttons to the task command handler and registers this control as the current task
 * selection provider; TabExit undoes the merge and the per-tab wiring. Selection flows between
 * tasks and appointments in both directions, and calendar sync events reselect or navigate to the
 * affected appointments. Week and month layouts are saved to XML files and fall back to the
 * in-memory snapshot when loading fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.SchedulerMenus;
using App.Utilities;
using ae;
using CalendarSync;
using DateProviders;
using DateUtilities;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Printing;
using DevExpress.XtraScheduler.UI;
using Dialogs;
using DockLayout;
using Polenter.DesktopReminder.Presentation;
using Polenter.DesktopReminder.Design.DateNavigating;
using Polenter.DesktopReminder.Tools;
using Polenter.Services;
using Resources2;
using RibbonTabs;
using SchedulerPrinting;
using Scheduling;
using ScreenHelpers;
using TaskScheduling;
using TaskSelection;
using TaskViews;
using Tasks.Commands;
using TaskStatus = Polenter.DesktopReminder.Model.TaskStatus;

#pragma warning disable 0612

namespace Polenter.DesktopReminder.Design.Calendar
{
    using Task = Polenter.DesktopReminder.Model.Task;

    /// <summary>
    /// Implements IRibbonTabListener through TabEnter and TabExit, and ITaskSelection through
    /// SetSelectedTasks, GetSelectedTasks and SelectedTasksChanged.
    /// </summary>
    public class CalendarXtraUserControl : DevExpress.XtraEditors.XtraUserControl, IRibbonTabListener, ITaskSelection
    {
        /// <summary>
        /// True between TabEnter and TabExit; scheduler selection changes are not forwarded while
        /// it is false.
        /// </summary>
        private bool _active;
        /// <summary>
        /// Guards InitializeOnFirstEnter so its body runs only on the first TabEnter.
        /// </summary>
        private bool _initialized;
        private bool _printing;
        /// <summary>
        /// Created lazily by weekViewLayout(); its buffer keeps the layout as it was at creation,
        /// which ResetWeekViewLayout restores.
        /// </summary>
        private SchedulerLayoutPersistence _weekViewLayout;

        /// <summary>
        /// Fields marked [Service] are filled by AppServices.Instance.InjectServices in Initialize
        /// and are null before that call.
        /// </summary>
        [Service] private SchedulerPrinter _printingService;
        /// <summary>
        /// Set in TabEnter and kept after TabExit; TabExit only unmerges when it has been set.
        /// </summary>
        private RibbonTabContext _ribbonContext;
        [Service] private CalendarSyncController _calendarSync;
        [Service] private TaskCommandHandler _taskCommands;
        [Service] private SelectionForwarder _selectionService;
        [Service] private IDateSource _timeService;
        /// <summary>
        /// Same lazy snapshot scheme as _weekViewLayout, but over the dock manager, so it covers
        /// the date navigator panel.
        /// </summary>
        private DockLayoutPersistence _monthViewLayout;
        /// <summary>
        /// Becomes true when the command handler raises Refreshed and false on DataChanged; while
        /// true, appointments added by calendar sync leave the selection alone.
        /// </summary>
        private bool _ignoreAddedAppointments;

        #region IDE

        private IContainer components;
        private RibbonControl ribbonControl;
        private RibbonStatusBar ribbonStatusBar;
        private CustomSchedulerControl schedulerControl;
        private CustomSchedulerStorage schedulerStorage;
        private ViewSelectorRibbonPage viewSelectorRibbonPage;
        private RibbonPageGroup ribbonPageGroupView;
        private ToolTipController toolTipController;
        private NavigateViewBackwardItem navigateViewBackwardItem;
        private NavigateViewForwardItem navigateViewForwardItem;
        private GotoTodayItem gotoTodayItem;
        private ViewZoomInItem viewZoomInItem;
        private ViewZoomOutItem viewZoomOutItem;
        private SwitchToDayViewItem switchToDayViewItem;
        private SwitchToWorkWeekViewItem switchToWorkWeekViewItem;
        private SwitchToWeekViewItem switchToWeekViewItemItem;
        private SwitchToMonthViewItem switchToMonthViewItem;
        private NavigatorRibbonPageGroup calendarGroup;
        private SchedulerBarController schedulerBarController;
        private BarButtonItem barButtonItemAdd;
        private BarButtonItem barButtonItemEdit;
        private BarButtonItem barButtonItemDelete;
        private BarButtonItem barButtonItemDone;
        private RibbonPageGroup ribbonPageGroupActions;
        private DockManager dockManagerCalendar;
        private DockPanel dockPanelMonthCalendar;
        private ControlContainer dockPanel_Container;
        private DateNavigatorXtraUserControl dateNavigatorXtraUserControl;
        private PopupMenu popupMenuAdd;
        private BarButtonItem barButtonItemAddQuick;
        private BarButtonItem barButtonItemAddExtended;
        private BarButtonItem barButtonItemEditMenu;
        private PopupMenu popupMenuEdit;
        private BarButtonItem barButtonItemEditExtended;

        #endregion

        public CalendarXtraUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by RestoreWeekViewLayout and written by SaveWeekViewLayout.
        /// </summary>
        private string WeekViewLayoutFile()
        {
            var path = Path.Combine(AppUtilities.GetAppDataPath(),
                                     "CalendarWeekViewLayout.xml");
            return path;
        }

        /// <summary>
        /// Read by RestoreMonthViewLayout and written by SaveMonthViewLayout.
        /// </summary>
        private string MonthViewLayoutFile()
        {
            var path = Path.Combine(AppUtilities.GetAppDataPath(),
                                     "CalendarMonthViewLayout.xml");
            return path;
        }

        /// <summary>
        /// Forces the dock manager to finish initialization; an exception is shown in a dialog
        /// instead of propagating.
        /// </summary>
        private void InitializeDockPanel()
        {
            try
            {
                dockManagerCalendar.ForceInitialize();
            }
            catch (Exception ex)
            {
                MessageDialogs.ShowException(ex);
            }
        }

        public bool IsActive
        {
            get { return _active; }
        }

        /// <summary>
        /// The calendar control inside the docked date navigator.
        /// </summary>
        private CustomDateNavigator navigator
        {
            get { return dateNavigatorXtraUserControl.GetCalendar(); }
        }

        /// <summary>
        /// Exposes the scheduler's view type as an int. Setting the current value does nothing;
        /// values outside 0 to 3 are replaced by 1, so a stored 7 selects index 1.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ActiveViewIndex
        {
            get { return (int) schedulerControl.ActiveViewType; }
            set
            {
                if (ActiveViewIndex == value) return;

                if (value < 0 || value > 3)
                    value = 1;

                schedulerControl.ActiveViewType = (SchedulerViewType) value;
            }
        }

        /// <summary>
        /// Goes through the ActiveViewIndex setter, so an out-of-range stored value is clamped.
        /// </summary>
        private void LoadSettings()
        {
            ActiveViewIndex = Properties.Settings.Default.CalendarActiveViewIndex;
        }

        /// <summary>
        /// Writes and saves the setting only when it differs from the current view.
        /// </summary>
        public void SaveSettings()
        {
            if (Properties.Settings.Default.CalendarActiveViewIndex != ActiveViewIndex)
            {
                Properties.Settings.Default.CalendarActiveViewIndex = ActiveViewIndex;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Order matters: one-time setup runs before the buttons are connected, and the previous
        /// provider's selection is copied before this control registers itself, because
        /// ApplySelectionFromCurrentProvider skips when the provider is already this control.
        /// </summary>
        public void TabEnter(RibbonTabContext context)
        {
            _ribbonContext = context;

            _ribbonContext.Ribbon.MergeRibbon(ribbonControl);

            _ribbonContext.StatusBar.MergeStatusBar(ribbonStatusBar);

            InitializeOnFirstEnter();

            // The printer is pointed at this scheduler only when the service was injected.
            if (_printingService != null)
                _printingService.SetContext(schedulerControl);

            ConnectControls();

            AttachCalendarSyncEvents();

            ApplySelectionFromCurrentProvider();

            _selectionService.TaskSelection = this;

            // Set after the selection was copied, so schedulerControl_SelectionChanged does not
            // forward the selection changes caused by that copy.
            _active = true;

            UpdateItemStates();

            schedulerControl.Focus();
        }

        /// <summary>
        /// Hands the eight ribbon buttons to the command handler while the tab is shown;
        /// DisconnectControls clears the same eight properties on exit.
        /// </summary>
        private void ConnectControls()
        {
            _taskCommands.AddTaskItem = barButtonItemAdd;
            _taskCommands.ShowTaskItem = barButtonItemAddQuick;
            _taskCommands.EditTaskItem = barButtonItemAddExtended;
            _taskCommands.RefreshItem = barButtonItemDelete;
            _taskCommands.OpenTaskItem = barButtonItemEditMenu;
            _taskCommands.ViewTaskItem = barButtonItemEdit;
            _taskCommands.NoteItem = barButtonItemEditExtended;
            _taskCommands.DeleteTaskItem = barButtonItemDone;
        }

        private void DisconnectControls()
        {
            _taskCommands.AddTaskItem = null;
            _taskCommands.ShowTaskItem = null;
            _taskCommands.EditTaskItem = null;
            _taskCommands.RefreshItem = null;
            _taskCommands.OpenTaskItem = null;
            _taskCommands.ViewTaskItem = null;
            _taskCommands.NoteItem = null;
            _taskCommands.DeleteTaskItem = null;
        }

        /// <summary>
        /// The navigator's date is read before the navigator is linked to the scheduler and before
        /// LoadSettings may switch the view; GoToDate then applies it so the scheduler opens on
        /// that date. Layouts load last, once the view is set.
        /// </summary>
        private void InitializeOnFirstEnter()
        {
            if (_initialized)
                return;

            _initialized = true;

            barButtonItemDone.SuperTip = MessageDialogs.BuildMarkAsDoneTooltip();

            DateTime date = navigator.DateTime.Date;

            navigator.SchedulerControl = schedulerControl;
            navigator.Multiselect = true;

            LoadSettings();

            schedulerControl.GoToDate(date);

            LoadLayout();
        }

        /// <summary>
        /// Only the ribbon merge, the command buttons and the sync appointment events are released
        /// here; events attached in Initialize stay connected.
        /// </summary>
        public void TabExit()
        {
            if (_ribbonContext != null)
            {
                _ribbonContext.Ribbon.UnMergeRibbon();
                _ribbonContext.StatusBar.UnMergeStatusBar();
            }

            _active = false;

            DisconnectControls();

            DetachCalendarSyncEvents();
        }

        /// <summary>
        /// Throws on null. Tasks without an Appointment are dropped, so passing only such tasks
        /// clears the scheduler selection.
        /// </summary>
        public void SetSelectedTasks(Task[] tasks)
        {
            if (tasks == null)
                throw new ArgumentNullException("tasks");

            CustomAppointment[] appointments = tasks
                .Where(t => t.Appointment != null).Select(t => t.Appointment).ToArray();

            ChangeSelectedTasks(appointments);
        }

        /// <summary>
        /// Maps each selected appointment back to its task; appointments with no related task are
        /// skipped, so the result can be shorter than the selection or empty.
        /// </summary>
        public Task[] GetSelectedTasks()
        {
            var fronCalenderSelectedTasks = new List<Task>();

            foreach (Appointment appointment in schedulerControl.SelectedAppointments)
            {
                Task relatedTask = TaskScheduleHelpers.GetTaskFromAppointment(appointment);

                if (relatedTask != null)
                    fronCalenderSelectedTasks.Add(relatedTask);
            }

            return fronCalenderSelectedTasks.ToArray();
        }

        /// <summary>
        /// Raised from schedulerControl_SelectionChanged, and only while the tab is active.
        /// </summary>
        public event EventHandler SelectedTasksChanged;

        /// <summary>
        /// Attached on each TabEnter and detached on TabExit, so sync events move the selection
        /// only while the tab is shown.
        /// </summary>
        private void AttachCalendarSyncEvents()
        {
            _calendarSync.AppointmentsUpdated += calendarSync_AppointmentsUpdated;
            _calendarSync.AppointmentsAdded += calendarSync_AppointmentsAdded;
            _calendarSync.AppointmentsRemoved += calendarSync_AppointmentsRemoved;
        }

        private void DetachCalendarSyncEvents()
        {
            _calendarSync.AppointmentsUpdated -= calendarSync_AppointmentsUpdated;
            _calendarSync.AppointmentsAdded -= calendarSync_AppointmentsAdded;
            _calendarSync.AppointmentsRemoved -= calendarSync_AppointmentsRemoved;
        }

        /// <summary>
        /// Navigates to the start date of the last removed appointment; an empty list does nothing.
        /// </summary>
        private void calendarSync_AppointmentsRemoved(object sender, CustomAppointmentEventArgs e)
        {
            CustomAppointment appointment = e.Appointments.LastOrDefault();
            if (appointment != null)
                GoToDate(appointment.Start.Date);
        }

        /// <summary>
        /// Selects newly synced appointments unless a command refresh has set
        /// _ignoreAddedAppointments.
        /// </summary>
        private void calendarSync_AppointmentsAdded(object sender, CustomAppointmentEventArgs e)
        {
            if (_ignoreAddedAppointments)
                return;

            ChangeSelectedTasks(e.Appointments);
        }

        private void calendarSync_AppointmentsUpdated(object sender, CustomAppointmentEventArgs e)
        {
            ChangeSelectedTasks(e.Appointments);
        }

        /// <summary>
        /// Keeps the scheduler's Enabled state in step with this control.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            schedulerControl.Enabled = Enabled;
        }

        /// <summary>
        /// Copies the selection of the provider that was current before this tab, so the same tasks
        /// stay selected across tab switches; skipped when none is registered or it is already this
        /// control.
        /// </summary>
        private void ApplySelectionFromCurrentProvider()
        {
            ITaskSelection selection = _selectionService.TaskSelection;
            if (selection == null || selection == this)
                return;

            SetSelectedTasks(selection.GetSelectedTasks());
        }

        /// <summary>
        /// Null is treated as an empty array. The view type is captured first so it can be applied
        /// again once selection is done.
        /// </summary>
        private void ChangeSelectedTasks(CustomAppointment[] appointments)
        {
            appointments = appointments ?? new CustomAppointment[0];
            SchedulerViewType viewType = schedulerControl.ActiveViewType;

            // BeginUpdate/EndUpdate batch the selection edits; EndUpdate sits in finally so it
            // also runs on the early return for an empty array.
            schedulerControl.BeginUpdate();
            try
            {
                schedulerControl.SelectedAppointments.Clear();

                // An empty array only clears the selection and returns, so the view type step
                // after the try block is skipped.
                if (appointments.Length == 0)
                    return;

                schedulerControl.SelectedAppointments.AddRange(appointments);

                // For a recurring appointment its occurrence 0 is focused in the view rather than
                // the recurrence pattern itself.
                CustomAppointment first = appointments.FirstOrDefault();
                if (first != null && first.IsRecurring)
                    first = (CustomAppointment) first.GetOccurrence(0);

                schedulerControl.ActiveView.SelectAppointment(first);
            }
            finally
            {
                schedulerControl.EndUpdate();
            }

            // Applies the view captured at the start, so the active view after the call matches
            // the one before it.
            schedulerControl.ActiveViewType = viewType;
        }

        /// <summary>
        /// Must run before the first TabEnter. Services are injected first because the later steps
        /// use them. weekViewLayout() runs after InitViews and SetFirstDayOfWeek so its default
        /// snapshot already includes those options, and before the storage is assigned.
        /// </summary>
        public void Initialize()
        {
            AppServices.Instance.InjectServices(this);
            AppServices.Instance.AddService<CalendarXtraUserControl>(this);

            SharedState.SetSchedulerView(schedulerControl);

            AttachEvents();

            InitViews();

            SetFirstDayOfWeek();

            weekViewLayout();

            schedulerControl.Storage = _calendarSync.Storage();
            schedulerControl.Start = _timeService.GetCurrentTime();

            dateNavigatorXtraUserControl.Initialize();
            dateNavigatorXtraUserControl.SetSchedulerControl(schedulerControl);
        }

        /// <summary>
        /// The setting is a day index from 0 to 6; anything else, such as -1, falls back to the
        /// current culture's first day of the week.
        /// </summary>
        private void SetFirstDayOfWeek()
        {
            var dayOfWeek = Properties.Settings.Default.FirstDayOfWeek2;
            if (dayOfWeek < 0 || dayOfWeek > 6)
                dayOfWeek = DateTimeTools.GetFirstDayOfWeekFromCurrentCulture();
            schedulerControl.OptionsView.FirstDayOfWeek = DateHelper.ToFirstDayOfWeek(dayOfWeek);
        }

        /// <summary>
        /// Called once, from InitializeOnFirstEnter.
        /// </summary>
        internal void LoadLayout()
        {
            RestoreWeekViewLayout();
            RestoreMonthViewLayout();
        }

        internal void SaveLayout()
        {
            SaveWeekViewLayout();
            SaveMonthViewLayout();
        }

        /// <summary>
        /// Restores both layouts from the snapshots taken when the persistence objects were
        /// created, not from the files.
        /// </summary>
        public void ResetLayout()
        {
            ResetMonthViewLayout();
            ResetWeekViewLayout();
        }

        /// <summary>
        /// The first call snapshots the scheduler's current layout into the buffer; later calls
        /// return the same object, so the snapshot is taken only once.
        /// </summary>
        private SchedulerLayoutPersistence weekViewLayout()
        {
            if (_weekViewLayout == null)
            {
                _weekViewLayout = new SchedulerLayoutPersistence(schedulerControl);
                _weekViewLayout.SaveToBuffer();
            }

            return _weekViewLayout;
        }

        private DockLayoutPersistence monthViewLayout()
        {
            if (_monthViewLayout == null)
            {
                _monthViewLayout = new DockLayoutPersistence(dockManagerCalendar);
                _monthViewLayout.SaveToBuffer();
            }

            return _monthViewLayout;
        }

        /// <summary>
        /// _printing is true for the duration of PrintDocument and reset in finally, even when
        /// printing throws.
        /// </summary>
        public void Print()
        {
            try
            {
                _printing = true;
                _printingService.PrintDocument();
            }
            finally
            {
                _printing = false;
            }
        }

        /// <summary>
        /// Makes appointments read-only in the scheduler: drag, resize, in-place edit and delete
        /// are off, and editing or deleting a recurring appointment acts on one occurrence. Start,
        /// end and status are hidden in every enabled view; the display text handler adds the start
        /// time itself when a task defines one. Runs again after each week layout restore or reset.
        /// </summary>
        private void InitViews()
        {
            schedulerControl.Appearance.AlternateHeaderCaption.Font = new Font(
                schedulerControl.Appearance.AlternateHeaderCaption.Font, FontStyle.Bold);

            schedulerControl.OptionsBehavior.RecurrentAppointmentDeleteAction = RecurrentAppointmentAction.Occurrence;
            schedulerControl.OptionsBehavior.RecurrentAppointmentEditAction = RecurrentAppointmentAction.Occurrence;
            schedulerControl.OptionsBehavior.SelectOnRightClick = true;
            schedulerControl.OptionsBehavior.ShowRemindersForm = false;
            schedulerControl.OptionsCustomization.AllowAppointmentDrag = UsedAppointmentType.None;
            schedulerControl.OptionsCustomization.AllowAppointmentDragBetweenResources = UsedAppointmentType.None;
            schedulerControl.OptionsCustomization.AllowAppointmentResize = UsedAppointmentType.None;
            schedulerControl.OptionsCustomization.AllowInplaceEditor = UsedAppointmentType.None;
            schedulerControl.OptionsCustomization.AllowAppointmentDelete = UsedAppointmentType.None;

            schedulerControl.OptionsView.HideSelection = false;
            schedulerControl.OptionsView.NavigationButtons.NextCaption = Properties.Resources.Captions_NextTask;
            schedulerControl.OptionsView.NavigationButtons.PrevCaption = Properties.Resources.Captions_PreviousTask;
            schedulerControl.OptionsView.ToolTipVisibility = ToolTipVisibility.Always;

            schedulerControl.Views.DayView.AppointmentDisplayOptions.StartTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.DayView.AppointmentDisplayOptions.EndTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.DayView.AppointmentDisplayOptions.StatusDisplayType =
                AppointmentStatusDisplayType.Never;
            schedulerControl.Views.DayView.AllDayAreaScrollBarVisible = false;
            // Day and work week views open scrolled to the start time from settings.
            schedulerControl.Views.DayView.TopRowTime = Properties.Settings.Default.VisibleTimeStart.TimeOfDay;

            schedulerControl.Views.MonthView.AppointmentDisplayOptions.StartTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.MonthView.AppointmentDisplayOptions.EndTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.MonthView.AppointmentDisplayOptions.StatusDisplayType =
                AppointmentStatusDisplayType.Never;
            schedulerControl.Views.MonthView.CompressWeekend = false;

            // Timeline and Gantt views are disabled, leaving day, work week, week and month.
            schedulerControl.Views.TimelineView.Enabled = false;

            schedulerControl.Views.WeekView.AppointmentDisplayOptions.StartTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.WeekView.AppointmentDisplayOptions.EndTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.WeekView.AppointmentDisplayOptions.StatusDisplayType =
                AppointmentStatusDisplayType.Never;

            schedulerControl.Views.WorkWeekView.AppointmentDisplayOptions.StartTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.WorkWeekView.AppointmentDisplayOptions.EndTimeVisibility =
                AppointmentTimeVisibility.Never;
            schedulerControl.Views.WorkWeekView.AppointmentDisplayOptions.StatusDisplayType =
                AppointmentStatusDisplayType.Never;
            schedulerControl.Views.WorkWeekView.TopRowTime = Properties.Settings.Default.VisibleTimeStart.TimeOfDay;

            schedulerControl.Views.GanttView.Enabled = false;

            // Daily and weekly print styles start their time range at 06:00.
            DailyPrintStyle dayPrintStyle = (DailyPrintStyle) schedulerControl.PrintStyles[SchedulerPrintStyleKind.Daily];
            dayPrintStyle.PrintTime.Start = new TimeSpan(06, 00, 00);
            WeeklyPrintStyle weekPrintStyle = (WeeklyPrintStyle) schedulerControl.PrintStyles[SchedulerPrintStyleKind.Weekly];
            weekPrintStyle.PrintTime.Start = new TimeSpan(06, 00, 00);
            MonthlyPrintStyle monthPrintStyle = (MonthlyPrintStyle) schedulerControl.PrintStyles[SchedulerPrintStyleKind.Monthly];
        }

        /// <summary>
        /// Enabled states are refreshed by the shared app settings object; called on tab enter and
        /// on every visible interval change.
        /// </summary>
        private void UpdateItemStates()
        {
            SharedState.GetAppSettings().UpdateItemStates();
        }

        #region Attach Events

        /// <summary>
        /// Subscribed once from Initialize, unlike the sync appointment events, which follow tab
        /// enter and exit.
        /// </summary>
        private void AttachEvents()
        {
            schedulerControl.SelectionChanged += schedulerControl_SelectionChanged;

            schedulerControl.PopupMenuShowing += schedulerControl_PopupMenuShowing;

            schedulerControl.EditAppointmentFormShowing += schedulerControl_EditAppointmentFormShowing;

            schedulerControl.CustomDrawDayHeader += schedulerControl_CustomDrawDayHeader;

            schedulerControl.InitAppointmentImages += schedulerControl_InitAppointmentImages;

            schedulerControl.InitAppointmentDisplayText += schedulerControl_InitAppointmentDisplayText;

            schedulerControl.VisibleIntervalChanged += VisibleIntervalChanged;

            _calendarSync.Changed += calendarSync_Changed;

            _calendarSync.Refreshed += calendarSync_Refreshed;

            _taskCommands.Refreshed += taskCommands_Refreshed;

            _taskCommands.DataChanged += taskCommands_DataChanged;

            dateNavigatorXtraUserControl.DateDoubleClick += dateNavigatorXtraUserControl_DateDoubleClick;

            toolTipController.BeforeShow += toolTipController_BeforeShow;

            SharedState.GetMainRibbon().CaptionChanged += mainRibbon_CaptionChanged;
        }

        /// <summary>
        /// Copies the main ribbon's caption so the merged ribbon shows the same text.
        /// </summary>
        private void mainRibbon_CaptionChanged(object sender, EventArgs e)
        {
            ribbonControl.ApplicationCaption = SharedState.GetMainRibbon().GetApplicationCaption();
        }

        /// <summary>
        /// Together with taskCommands_Refreshed this toggles _ignoreAddedAppointments: a command
        /// refresh turns ignoring on and the next data change turns it off again.
        /// </summary>
        private void taskCommands_DataChanged(object sender, EventArgs e)
        {
            _ignoreAddedAppointments = false;
        }

        private void taskCommands_Refreshed(object sender, EventArgs e)
        {
            _ignoreAddedAppointments = true;
        }

        /// <summary>
        /// Double-clicking a date in the navigator acts like pressing barButtonItemAdd.
        /// </summary>
        private void dateNavigatorXtraUserControl_DateDoubleClick(object sender, EventArgs e)
        {
            barButtonItemAdd.PerformClick();
        }

        private void VisibleIntervalChanged(object sender, EventArgs e)
        {
            calendar_VisibleIntervalChanged();
            UpdateItemStates();
        }

        /// <summary>
        /// The navigator panel's caption shows the start of the scheduler's selected interval, or
        /// the navigator's own formatted date when no interval is selected.
        /// </summary>
        private void calendar_VisibleIntervalChanged()
        {
            TimeInterval timeInterval = schedulerControl.ActiveView.SelectedInterval;
            dockPanelMonthCalendar.Text = timeInterval != null
                                           ? DateHelper.DescribeDate(timeInterval.Start, false, false)
                                           : dateNavigatorXtraUserControl.GetFormattedDate();
        }

        /// <summary>
        /// Only appointment tooltips are changed. The title is the described start date; for timed
        /// appointments the resource format combines it with the short start time. The body is the
        /// task text when the appointment maps to a task, otherwise the appointment subject.
        /// </summary>
        private void toolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            var controller = sender as ToolTipController;

            var viewInfo = controller.ActiveObject as AppointmentViewInfo;

            if (viewInfo != null)
            {
                e.IconType = ToolTipIconType.Information;
                Appointment appointment = viewInfo.Appointment;

                e.Title = DateHelper.DescribeDate(appointment.Start, true, true);

                if (appointment.AllDay == false)
                {
                    e.Title =
                        string.Format(
                            Properties.Resources.Captions_LongDateFormat,
                            DateHelper.DescribeDate(appointment.Start, true, true),
                            appointment.Start.ToShortTimeString());
                }

                Task task = TaskScheduleHelpers.GetTaskFromAppointment(viewInfo.Appointment);

                if (task != null)
                    e.ToolTip = TaskScheduleHelpers.GetTaskText(task);
                else
                    e.ToolTip = viewInfo.Appointment.Subject;
            }
        }

        /// <summary>
        /// Appointments without a task keep their default text. With a time of day defined, the
        /// start time and the formatted task text are combined through the resource format, time
        /// first.
        /// </summary>
        private void schedulerControl_InitAppointmentDisplayText(object sender,
                                                                 AppointmentDisplayTextEventArgs e)
        {
            Task task = TaskScheduleHelpers.GetTaskFromAppointment(e.Appointment);

            if (task == null)
                return;

            string taskContentDescription = TaskScheduleHelpers.GetFormattedTaskText(task, true);

            if (task.IsTimeOfDayDefined)
            {
                e.Text = string.Format(
                    Properties.Resources.Captions_LongDateFormat,
                    task.StartTime.ToShortTimeString(), taskContentDescription);
            }
            else
            {
                e.Text = taskContentDescription;
            }
        }

        /// <summary>
        /// Overdue tasks get the fire glyph and urgent or today tasks the warning glyph; future
        /// tasks and appointments with no bound snapshot get no image entry.
        /// </summary>
        private void schedulerControl_InitAppointmentImages(object sender, AppointmentImagesEventArgs e)
        {
            // occurrences in the future get no image
            if (e.Appointment.IsOccurrence && e.Appointment.Start.Date > _timeService.GetCurrentTime().Date)
                return;

            var snapshot = ((CustomAppointment) e.Appointment).GetBinding();

            if (snapshot == null || snapshot.Status == TaskStatus.Future)
                return;

            var info = new AppointmentImageInfo();

            if (snapshot.Status == TaskStatus.Overdue)
                info.Image = Glyphs.fire_16_16_32;
            else if (snapshot.Status == TaskStatus.Urgent || snapshot.Status == TaskStatus.Today)
                info.Image = Glyphs.warning_16_16_32;

            e.ImageInfoList.Add(info);
        }

        /// <summary>
        /// Only today's header is custom drawn: its fonts become bold and underlined, the default
        /// header is drawn, then a 16-pixel icon is drawn centred vertically and inset by the same
        /// margin from the left. A header 24 pixels high gives a margin of (24 - 16) / 2 = 4.
        /// Handled stops the scheduler from drawing it again.
        /// </summary>
        private void schedulerControl_CustomDrawDayHeader(object sender,
                                                          CustomDrawObjectEventArgs e)
        {
            var header = e.ObjectInfo as DayHeader;

            if (header == null)
                return;

            DateTime date = header.Interval.Start;

            //special handling for today
            if (date.Date != _timeService.GetCurrentTime().Date)
                return;

            Font font = e.Cache.GetFont(header.Appearance.HeaderCaption.Font,
                                        FontStyle.Bold | FontStyle.Underline);
            header.Appearance.Selection.Font = font;
            header.Appearance.HeaderCaption.Font = font;
            header.Appearance.AlternateHeaderCaption.Font = font;

            e.DrawDefault();

            Rectangle headerRectangle = e.Bounds;
            int margin = (headerRectangle.Height - 16) / 2;

            // Icon left of the day
            e.Graphics.DrawImage(Glyphs.home_16_16_32, e.Bounds.Left + margin,
                                 e.Bounds.Top + margin, 16, 16);

            e.Handled = true;
        }

        /// <summary>
        /// On refresh the storage is detached; calendarSync_Changed attaches the sync controller's
        /// storage again.
        /// </summary>
        private void calendarSync_Refreshed(object sender, EventArgs e)
        {
            schedulerControl.Storage = null;
        }

        private void calendarSync_Changed(object sender, EventArgs e)
        {
            schedulerControl.Storage = _calendarSync.Storage();
        }

        /// <summary>
        /// Replaces the built-in appointment form. With no task list loaded the form is cancelled.
        /// An appointment that maps to a task opens it by id; otherwise a task is added at the
        /// appointment start with seconds removed, so 09:30:45 becomes 09:30:00, using any pending
        /// task taken from the shared scheduler view. Handled is set on every path.
        /// </summary>
        private void schedulerControl_EditAppointmentFormShowing(object sender, AppointmentFormEventArgs e)
        {
            if (SharedState.GetPrimaryStore().Tasks == null)
            {
                e.DialogResult = DialogResult.Cancel;
                e.Handled = true;
                return;
            }

            Task taskToEdit = TaskScheduleHelpers.GetTaskFromAppointment(e.Appointment);

            if (taskToEdit != null)
            {
                _taskCommands.OpenTaskById(taskToEdit.Id);
            }
            else
            {
                Task pendingTask = SharedState.GetSchedulerView().TakePendingTask();
                DateTime start = e.Appointment.Start.AddSeconds(-e.Appointment.Start.Second);
                _taskCommands.AddTaskAt(start, pendingTask);
            }

            e.Handled = true;
        }

        /// <summary>
        /// The context menu is rebuilt into the menu being shown each time it opens.
        /// </summary>
        private void schedulerControl_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            var calendarContextMenu = new SchedulerMenuBuilder(e.Menu, schedulerControl);
            calendarContextMenu.BuildMenu();
        }

        /// <summary>
        /// Ignored while the tab is inactive; otherwise updates the panel caption and raises
        /// SelectedTasksChanged.
        /// </summary>
        private void schedulerControl_SelectionChanged(object sender, EventArgs e)
        {
            if (!_active)
                return;

            calendar_VisibleIntervalChanged();
            OnSelectedTasksChanged();
        }

        #endregion

        #region Other

        /// <summary>
        /// Select() moves focus to the scheduler after navigating.
        /// </summary>
        public void GoToDate(DateTime date)
        {
            schedulerControl.GoToDate(date);
            schedulerControl.Select();
        }

        public void GotoToday()
        {
            schedulerControl.GoToToday();
        }

        protected virtual void OnSelectedTasksChanged()
        {
            EventHandler handler = SelectedTasksChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        #region Store & Restore Layout

        /// <summary>
        /// A restored floating panel whose bounds lie on no screen is reset to the default, as is
        /// any failed load; the panel configurator runs in both cases.
        /// </summary>
        private void RestoreMonthViewLayout()
        {
            try
            {
                var restore = monthViewLayout();
                restore.TryLoadFromFile(MonthViewLayoutFile());

                if (dockPanelMonthCalendar.FloatForm != null &&
                    !ScreenUtilities.IsVisibleOnAnyScreen(dockPanelMonthCalendar.FloatForm.Bounds))
                    ResetMonthViewLayout();

                DockPanelConfigurator.ConfigureDockPanel(dockPanelMonthCalendar);
            }
            catch (Exception)
            {
                ResetMonthViewLayout();
            }
        }

        /// <summary>
        /// InitViews runs again after loading so the options set in code apply over whatever the
        /// file held; any exception restores the default snapshot instead.
        /// </summary>
        private void RestoreWeekViewLayout()
        {
            var restore = weekViewLayout();
            try
            {
                restore.TryLoadFromFile(WeekViewLayoutFile());
                InitViews();
            }
            catch (Exception)
            {
                ResetWeekViewLayout();
            }
        }

        /// <summary>
        /// Uses the same persistence object as restore, so its default snapshot is created first if
        /// none exists yet.
        /// </summary>
        private void SaveMonthViewLayout()
        {
            var save = monthViewLayout();
            save.SaveFileSafely(MonthViewLayoutFile());
        }

        private void SaveWeekViewLayout()
        {
            var save = weekViewLayout();
            save.SaveFileSafely(WeekViewLayoutFile());
        }

        /// <summary>
        /// Loads the snapshot taken when the persistence object was created, then reapplies the
        /// panel configuration.
        /// </summary>
        private void ResetMonthViewLayout()
        {
            var layout = monthViewLayout();
            layout.TryLoadFromBuffer();
            DockPanelConfigurator.ConfigureDockPanel(dockPanelMonthCalendar);
        }

        /// <summary>
        /// Loads the default week snapshot, then reapplies the view options from InitViews.
        /// </summary>
        private void ResetWeekViewLayout()
        {
            var layout = weekViewLayout();
            layout.TryLoadFromBuffer();
            InitViews();
        }

        #endregion

        /// <summary>
        /// Disposes the designer components container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon with its action, navigation and view groups, links the navigation and
        /// view items to the scheduler through the bar controller, docks the date navigator panel
        /// on the right and assigns shortcuts such as Insert on barButtonItemAdd and F2 on
        /// barButtonItemDone. Initialize later replaces the storage and start date set here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (CalendarXtraUserControl));
            var timeRuler1 = new TimeRuler();
            var timeRuler2 = new TimeRuler();
            ribbonControl = new RibbonControl();
            navigateViewBackwardItem = new NavigateViewBackwardItem();
            navigateViewForwardItem = new NavigateViewForwardItem();
            gotoTodayItem = new GotoTodayItem();
            viewZoomInItem = new ViewZoomInItem();
            viewZoomOutItem = new ViewZoomOutItem();
            switchToDayViewItem = new SwitchToDayViewItem();
            switchToWorkWeekViewItem = new SwitchToWorkWeekViewItem();
            switchToWeekViewItemItem = new SwitchToWeekViewItem();
            switchToMonthViewItem = new SwitchToMonthViewItem();
            barButtonItemAdd = new BarButtonItem();
            popupMenuAdd = new PopupMenu();
            barButtonItemAddQuick = new BarButtonItem();
            barButtonItemAddExtended = new BarButtonItem();
            barButtonItemEdit = new BarButtonItem();
            barButtonItemDelete = new BarButtonItem();
            barButtonItemDone = new BarButtonItem();
            barButtonItemEditMenu = new BarButtonItem();
            popupMenuEdit = new PopupMenu();
            barButtonItemEditExtended = new BarButtonItem();
            viewSelectorRibbonPage = new ViewSelectorRibbonPage();
            ribbonPageGroupActions = new RibbonPageGroup();
            calendarGroup = new NavigatorRibbonPageGroup();
            ribbonPageGroupView = new RibbonPageGroup();
            ribbonStatusBar = new RibbonStatusBar();
            schedulerControl = new CustomSchedulerControl();
            schedulerStorage = new CustomSchedulerStorage();
            toolTipController = new ToolTipController();
            schedulerBarController = new SchedulerBarController();
            dockManagerCalendar = new DockManager();
            dockPanelMonthCalendar = new DockPanel();
            dockPanel_Container = new ControlContainer();
            dateNavigatorXtraUserControl = new DateNavigatorXtraUserControl();
            ((ISupportInitialize) ribbonControl).BeginInit();
            ((ISupportInitialize) popupMenuAdd).BeginInit();
            ((ISupportInitialize) popupMenuEdit).BeginInit();
            ((ISupportInitialize) schedulerControl).BeginInit();
            ((ISupportInitialize) schedulerStorage).BeginInit();
            ((ISupportInitialize) schedulerBarController).BeginInit();
            ((ISupportInitialize) dockManagerCalendar).BeginInit();
            dockPanelMonthCalendar.SuspendLayout();
            dockPanel_Container.SuspendLayout();
            SuspendLayout();
            // 
            // ribbonControl
            // 
            resources.ApplyResources(ribbonControl, "ribbonControl");
            ribbonControl.ExpandCollapseItem.Id = 0;
            ribbonControl.Items.AddRange(new BarItem[]
                                             {
                                                 ribbonControl.ExpandCollapseItem,
                                                 navigateViewBackwardItem,
                                                 navigateViewForwardItem,
                                                 gotoTodayItem,
                                                 viewZoomInItem,
                                                 viewZoomOutItem,
                                                 switchToDayViewItem,
                                                 switchToWorkWeekViewItem,
                                                 switchToWeekViewItemItem,
                                                 switchToMonthViewItem,
                                                 barButtonItemAdd,
                                                 barButtonItemEdit,
                                                 barButtonItemDelete,
                                                 barButtonItemDone,
                                                 barButtonItemAddQuick,
                                                 barButtonItemAddExtended,
                                                 barButtonItemEditMenu,
                                                 barButtonItemEditExtended
                                             });
            ribbonControl.MaxItemId = 35;
            ribbonControl.Name = "ribbonControl";
            ribbonControl.Pages.AddRange(new RibbonPage[] {viewSelectorRibbonPage});
            ribbonControl.StatusBar = ribbonStatusBar;
            // 
            // navigateViewBackwardItem
            // 
            navigateViewBackwardItem.Glyph = Glyphs.nav_blue_left_16_16_32;
            navigateViewBackwardItem.Id = 13;
            navigateViewBackwardItem.Name = "navigateViewBackwardItem";
            navigateViewBackwardItem.RibbonStyle = RibbonItemStyles.SmallWithText;
            // 
            // navigateViewForwardItem
            // 
            navigateViewForwardItem.Glyph = Glyphs.nav_blue_right_16_16_32;
            navigateViewForwardItem.Id = 14;
            navigateViewForwardItem.Name = "navigateViewForwardItem";
            navigateViewForwardItem.RibbonStyle = RibbonItemStyles.SmallWithText;
            // 
            // gotoTodayItem
            // 
            gotoTodayItem.Id = 15;
            gotoTodayItem.LargeGlyph = Glyphs.home_32_32_32;
            gotoTodayItem.Name = "gotoTodayItem";
            // 
            // viewZoomInItem
            // 
            viewZoomInItem.Id = 16;
            viewZoomInItem.Name = "viewZoomInItem";
            // 
            // viewZoomOutItem
            // 
            viewZoomOutItem.Id = 17;
            viewZoomOutItem.Name = "viewZoomOutItem";
            // 
            // switchToDayViewItem
            // 
            resources.ApplyResources(switchToDayViewItem, "switchToDayViewItem");
            switchToDayViewItem.Id = 18;
            switchToDayViewItem.Name = "switchToDayViewItem";
            // 
            // switchToWorkWeekViewItem
            // 
            resources.ApplyResources(switchToWorkWeekViewItem, "switchToWorkWeekViewItem");
            switchToWorkWeekViewItem.Id = 19;
            switchToWorkWeekViewItem.Name = "switchToWorkWeekViewItem";
            // 
            // switchToWeekViewItemItem
            // 
            resources.ApplyResources(switchToWeekViewItemItem, "switchToWeekViewItemItem");
            switchToWeekViewItemItem.Id = 20;
            switchToWeekViewItemItem.Name = "switchToWeekViewItemItem";
            // 
            // switchToMonthViewItem
            // 
            resources.ApplyResources(switchToMonthViewItem, "switchToMonthViewItem");
            switchToMonthViewItem.Id = 21;
            switchToMonthViewItem.Name = "switchToMonthViewItem";
            // 
            // barButtonItemAdd
            // 
            barButtonItemAdd.ButtonStyle = BarButtonStyle.DropDown;
            resources.ApplyResources(barButtonItemAdd, "barButtonItemAdd");
            barButtonItemAdd.CategoryGuid = Guid.Empty;
            barButtonItemAdd.DropDownControl = popupMenuAdd;
            barButtonItemAdd.Id = 27;
            barButtonItemAdd.ItemShortcut = new BarShortcut(Keys.Insert);
            barButtonItemAdd.LargeGlyph = Glyphs.document_add2_32_32_32;
            barButtonItemAdd.Name = "barButtonItemAdd";
            barButtonItemAdd.RibbonStyle = RibbonItemStyles.Large;
            // 
            // popupMenuAdd
            // 
            popupMenuAdd.ItemLinks.Add(barButtonItemAddQuick);
            popupMenuAdd.ItemLinks.Add(barButtonItemAddExtended);
            popupMenuAdd.Name = "popupMenuAdd";
            popupMenuAdd.Ribbon = ribbonControl;
            // 
            // barButtonItemAddQuick
            // 
            resources.ApplyResources(barButtonItemAddQuick, "barButtonItemAddQuick");
            barButtonItemAddQuick.CategoryGuid = Guid.Empty;
            barButtonItemAddQuick.Id = 31;
            barButtonItemAddQuick.Name = "barButtonItemAddQuick";
            // 
            // barButtonItemAddExtended
            // 
            resources.ApplyResources(barButtonItemAddExtended, "barButtonItemAddExtended");
            barButtonItemAddExtended.CategoryGuid = Guid.Empty;
            barButtonItemAddExtended.Id = 32;
            barButtonItemAddExtended.ItemShortcut = new BarShortcut(Keys.Control | Keys.Insert);
            barButtonItemAddExtended.Name = "barButtonItemAddExtended";
            // 
            // barButtonItemEdit
            // 
            resources.ApplyResources(barButtonItemEdit, "barButtonItemEdit");
            barButtonItemEdit.CategoryGuid = Guid.Empty;
            barButtonItemEdit.Glyph = Glyphs.document_edit_16_16_32;
            barButtonItemEdit.Id = 28;
            barButtonItemEdit.ItemShortcut = new BarShortcut(Keys.Space);
            barButtonItemEdit.Name = "barButtonItemEdit";
            barButtonItemEdit.RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;
            // 
            // barButtonItemDelete
            // 
            resources.ApplyResources(barButtonItemDelete, "barButtonItemDelete");
            barButtonItemDelete.CategoryGuid = Guid.Empty;
            barButtonItemDelete.Glyph = Glyphs.delete_16_16_32;
            barButtonItemDelete.Id = 29;
            barButtonItemDelete.ItemShortcut = new BarShortcut(Keys.Shift | Keys.Delete);
            barButtonItemDelete.Name = "barButtonItemDelete";
            barButtonItemDelete.RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;
            // 
            // barButtonItemDone
            // 
            resources.ApplyResources(barButtonItemDone, "barButtonItemDone");
            barButtonItemDone.CategoryGuid = Guid.Empty;
            barButtonItemDone.Id = 30;
            barButtonItemDone.ItemShortcut = new BarShortcut(Keys.F2);
            barButtonItemDone.LargeGlyph = Glyphs.clock_ok_32_32_32;
            barButtonItemDone.Name = "barButtonItemDone";
            barButtonItemDone.RibbonStyle = RibbonItemStyles.Large;
            // 
            // barButtonItemEditMenu
            // 
            barButtonItemEditMenu.ButtonStyle = BarButtonStyle.DropDown;
            resources.ApplyResources(barButtonItemEditMenu, "barButtonItemEditMenu");
            barButtonItemEditMenu.CategoryGuid = Guid.Empty;
            barButtonItemEditMenu.DropDownControl = popupMenuEdit;
            barButtonItemEditMenu.Glyph = Glyphs.document_edit_16_16_32;
            barButtonItemEditMenu.Id = 33;
            barButtonItemEditMenu.Name = "barButtonItemEditMenu";
            barButtonItemEditMenu.RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;
            // 
            // popupMenuEdit
            // 
            popupMenuEdit.ItemLinks.Add(barButtonItemEdit, true);
            popupMenuEdit.ItemLinks.Add(barButtonItemEditExtended);
            popupMenuEdit.Name = "popupMenuEdit";
            popupMenuEdit.Ribbon = ribbonControl;
            // 
            // barButtonItemEditExtended
            // 
            resources.ApplyResources(barButtonItemEditExtended, "barButtonItemEditExtended");
            barButtonItemEditExtended.CategoryGuid = Guid.Empty;
            barButtonItemEditExtended.Id = 34;
            barButtonItemEditExtended.ItemShortcut = new BarShortcut(Keys.Control | Keys.Space);
            barButtonItemEditExtended.Name = "barButtonItemEditExtended";
            // 
            // viewSelectorRibbonPage
            // 
            viewSelectorRibbonPage.Groups.AddRange(new RibbonPageGroup[]
                                                       {
                                                           ribbonPageGroupActions,
                                                           calendarGroup,
                                                           ribbonPageGroupView
                                                       });
            viewSelectorRibbonPage.Name = "viewSelectorRibbonPage";
            resources.ApplyResources(viewSelectorRibbonPage, "viewSelectorRibbonPage");
            // 
            // ribbonPageGroupActions
            // 
            ribbonPageGroupActions.ItemLinks.Add(barButtonItemAdd);
            ribbonPageGroupActions.ItemLinks.Add(barButtonItemEditMenu);
            ribbonPageGroupActions.ItemLinks.Add(barButtonItemDelete);
            ribbonPageGroupActions.ItemLinks.Add(barButtonItemDone, true);
            ribbonPageGroupActions.Name = "ribbonPageGroupActions";
            resources.ApplyResources(ribbonPageGroupActions, "ribbonPageGroupActions");
            // 
            // calendarGroup
            // 
            calendarGroup.ItemLinks.Add(gotoTodayItem);
            calendarGroup.ItemLinks.Add(navigateViewBackwardItem);
            calendarGroup.ItemLinks.Add(navigateViewForwardItem);
            calendarGroup.Name = "calendarGroup";
            resources.ApplyResources(calendarGroup, "calendarGroup");
            // 
            // ribbonPageGroupView
            // 
            ribbonPageGroupView.ItemLinks.Add(switchToDayViewItem);
            ribbonPageGroupView.ItemLinks.Add(switchToWorkWeekViewItem);
            ribbonPageGroupView.ItemLinks.Add(switchToWeekViewItemItem);
            ribbonPageGroupView.ItemLinks.Add(switchToMonthViewItem);
            ribbonPageGroupView.ItemLinks.Add(viewZoomInItem, true);
            ribbonPageGroupView.ItemLinks.Add(viewZoomOutItem);
            ribbonPageGroupView.Name = "ribbonPageGroupView";
            resources.ApplyResources(ribbonPageGroupView, "ribbonPageGroupView");
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(ribbonStatusBar, "ribbonStatusBar");
            ribbonStatusBar.Name = "ribbonStatusBar";
            ribbonStatusBar.Ribbon = ribbonControl;
            // 
            // schedulerControl
            // 
            schedulerControl.ActiveViewType = SchedulerViewType.Week;
            resources.ApplyResources(schedulerControl, "schedulerControl");
            schedulerControl.MenuManager = ribbonControl;
            schedulerControl.Name = "schedulerControl";
            schedulerControl.Start = new DateTime(2011, 11, 21, 0, 0, 0, 0);
            schedulerControl.Storage = schedulerStorage;
            schedulerControl.ToolTipController = toolTipController;
            schedulerControl.Views.DayView.TimeRulers.Add(timeRuler1);
            schedulerControl.Views.WorkWeekView.TimeRulers.Add(timeRuler2);
            // 
            // schedulerBarController
            // 
            schedulerBarController.BarItems.Add(navigateViewBackwardItem);
            schedulerBarController.BarItems.Add(navigateViewForwardItem);
            schedulerBarController.BarItems.Add(gotoTodayItem);
            schedulerBarController.BarItems.Add(viewZoomInItem);
            schedulerBarController.BarItems.Add(viewZoomOutItem);
            schedulerBarController.BarItems.Add(switchToDayViewItem);
            schedulerBarController.BarItems.Add(switchToWorkWeekViewItem);
            schedulerBarController.BarItems.Add(switchToWeekViewItemItem);
            schedulerBarController.BarItems.Add(switchToMonthViewItem);
            schedulerBarController.Control = schedulerControl;
            // 
            // dockManagerCalendar
            // 
            dockManagerCalendar.Form = this;
            dockManagerCalendar.RootPanels.AddRange(new DockPanel[] {dockPanelMonthCalendar});
            dockManagerCalendar.TopZIndexControls.AddRange(new[]
                                                               {
                                                                   "DevExpress.XtraBars.BarDockControl",
                                                                   "DevExpress.XtraBars.StandaloneBarDockControl",
                                                                   "System.Windows.Forms.StatusBar",
                                                                   "System.Windows.Forms.MenuStrip",
                                                                   "System.Windows.Forms.StatusStrip",
                                                                   "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
                                                                   "DevExpress.XtraBars.Ribbon.RibbonControl"
                                                               });
            // 
            // dockPanelMonthCalendar
            // 
            dockPanelMonthCalendar.Controls.Add(dockPanel_Container);
            dockPanelMonthCalendar.Dock = DockingStyle.Right;
            dockPanelMonthCalendar.FloatVertical = true;
            dockPanelMonthCalendar.ID = new Guid("5c3f6a1e-2b7d-4e8a-9f10-6d2c4b8e7a31");
            resources.ApplyResources(dockPanelMonthCalendar, "dockPanelMonthCalendar");
            dockPanelMonthCalendar.Name = "dockPanelMonthCalendar";
            dockPanelMonthCalendar.OriginalSize = new Size(200, 170);
            // 
            // dockPanel_Container
            // 
            dockPanel_Container.Controls.Add(dateNavigatorXtraUserControl);
            resources.ApplyResources(dockPanel_Container, "dockPanel_Container");
            dockPanel_Container.Name = "dockPanel_Container";
            // 
            // dateNavigatorXtraUserControl
            // 
            resources.ApplyResources(dateNavigatorXtraUserControl, "dateNavigatorXtraUserControl");
            dateNavigatorXtraUserControl.Name = "dateNavigatorXtraUserControl";
            // 
            // CalendarXtraUserControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(schedulerControl);
            Controls.Add(dockPanelMonthCalendar);
            Controls.Add(ribbonStatusBar);
            Controls.Add(ribbonControl);
            Name = "CalendarXtraUserControl";
            ((ISupportInitialize) ribbonControl).EndInit();
            ((ISupportInitialize) popupMenuAdd).EndInit();
            ((ISupportInitialize) popupMenuEdit).EndInit();
            ((ISupportInitialize) schedulerControl).EndInit();
            ((ISupportInitialize) schedulerStorage).EndInit();
            ((ISupportInitialize) schedulerBarController).EndInit();
            ((ISupportInitialize) dockManagerCalendar).EndInit();
            dockPanelMonthCalendar.ResumeLayout(false);
            dockPanel_Container.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
