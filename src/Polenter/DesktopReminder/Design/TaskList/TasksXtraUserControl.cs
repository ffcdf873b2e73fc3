/*
 * Hosts the task list tab: a grid of Task rows with its own ribbon, status bar and a dockable date
 * navigator panel. Initialize must run first; it adds menu items supplied by the caller, injects
 * the [Service] fields, restores the saved grid and dock layouts and subscribes to grid, search
 * and calendar events. On each TabEnter the local ribbon and status bar are merged into the
 * host's, one-time setup runs, the shared TaskCommandHandler is wired to this control's buttons
 * and the control registers itself with SelectionForwarder. TabExit undoes the merge and the
 * command wiring. Selecting, scrolling and focusing all turn Task objects into grid row handles by
 * scanning the rows and matching Task.Id.
 */
using System;
using Polenter.DesktopReminder.Presentation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Grid;
using App.Tasks.Collections;
using App.Tasks.Events;
using App.Utilities;
using Appointments;
using CalendarSync;
using DateProviders;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Dialogs;
using DockLayout;
using Licensing4;
using Polenter.DesktopReminder.Design.DateNavigating;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using PromptEditing;
using Resources2;
using Resources3;
using RibbonTabs;
using SchedulerPrinting;
using ScreenHelpers;
using Synchronization2;
using TaskSelection;
using TaskViews;
using Tasks.Commands;
using Ui;
using ae;

namespace Polenter.DesktopReminder.Design.TaskList
{
    public partial class TasksXtraUserControl : DevExpress.XtraEditors.XtraUserControl, IRibbonTabListener, IAppointmentIndex, ITaskSelection
    {
        /// <summary>
        /// Tags of built-in column header menu items that ReaOnGridViewPopupMenuShowing hides; each
        /// menu item's Tag is cast to GridStringId and compared with these three values.
        /// </summary>
        private const GridStringId HiddenColumnMenuItem1 = (GridStringId)41;
        private const GridStringId HiddenColumnMenuItem2 = (GridStringId)44;
        private const GridStringId HiddenColumnMenuItem3 = (GridStringId)91;

        /// <summary>
        /// Set true at the end of TabEnter and false in TabExit, and exposed through IsActive.
        /// </summary>
        private bool _isActive;
        private PromptColorizer _promptColorizer;
        /// <summary>
        /// All [Service] fields are filled by AppServices.Instance.InjectServices in Initialize and
        /// are null before that call; TabEnter checks only _schedulerPrinter for null and uses the
        /// others directly.
        /// </summary>
        [Service] private SchedulerPrinter _schedulerPrinter;
        /// <summary>
        /// Assigned on every TabEnter; TabExit unmerges only when it is set, so a TabExit with no
        /// earlier TabEnter leaves the host ribbon alone.
        /// </summary>
        private RibbonTabContext _ribbonTabContext;
        [Service] private CalendarSyncController _calendarSyncController;
        [Service] private TaskCommandHandler _taskCommandHandler;
        [Service] private SyncManager _syncManager;
        [Service] private SelectionForwarder _selectionForwarder;
        [Service] private IDateSource _dateSource;

        /// <summary>
        /// Row handle of the first selected row, taken on TasksUpdated and on the collection's
        /// Loading event; ReaOnTasksLoaded uses it to select a row at the same position after the
        /// reload. It is -1 when nothing was selected.
        /// </summary>
        private int _focusedTaskRow;
        /// <summary>
        /// Top visible row saved by ReaOnTasksRefreshed and written back by ReaOnDataChanged, so
        /// the scroll position carries over a refresh of the data.
        /// </summary>
        private int _gridTopRowIndex;
        /// <summary>
        /// Guards InitializeOnFirstTabEnter so its work runs once per instance, however many times
        /// the tab is entered.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Created lazily by GetDockingManagerForSaving; its buffer holds the dock layout as it was
        /// when the object was created, which DeleteDockingManagerLayout falls back to.
        /// </summary>
        private DockLayoutPersistence _dockManagerHelper;
        /// <summary>
        /// Both builders hook BeforePopup of _popupMenuGrid and rebuild their submenus every time
        /// that menu opens.
        /// </summary>
        private CategoryMenuBuilder _categoryMenuBuilder;
        private NoteMenuBuilder _noteMenuBuilder;

        /// <summary>
        /// Raised by ReaOnSelectionChanged after the calendar has been moved to the date of the
        /// first selected task.
        /// </summary>
        public event EventHandler SelectedTasksChanged;

        /// <summary>
        /// Re-raised from the grid view's EndGrouping with the grid's own EventArgs, after
        /// EnableButtons has refreshed the group buttons.
        /// </summary>
        public event EventHandler EndGrouping;

        #region Grid Wrapper Properties

        /// <summary>
        /// Fetched from _taskListControl on every access rather than cached, so every member of
        /// this class works on whatever grid that control currently returns.
        /// </summary>
        private DevExpress.XtraGrid.GridControl tasksGridControl
        {
            get { return _taskListControl.GetTaskGrid(); }
        }

        private DevExpress.XtraGrid.Views.Grid.GridView tasksGridView
        {

            get { return _taskListControl.GetGridView(); }
        }
        #endregion

        /// <summary>
        /// Forces the dock manager to finish initializing; any exception is shown to the user in a
        /// dialog instead of propagating.
        /// </summary>
        private void InitializeDockManager()
        {
            try
            {
                _dockManager.ForceInitialize();
            }
            catch (Exception exception)
            {
                MessageDialogs.ShowException(exception);
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
        }

        #region Property DockingManagerFileName
        /// <summary>
        /// Built on each read from the application data path and a file name taken from
        /// StringTable; used for loading and saving the dock layout.
        /// </summary>
        private string DockingManagerFileName
        {
            get
            {
                string fileName = Path.Combine(AppUtilities.GetAppDataPath(), StringTable.DecodeString(3124));
                return fileName;
            }
        }
        #endregion

        #region Property GridFileName
        /// <summary>
        /// Built the same way as DockingManagerFileName; the grid layout file read by
        /// RestoreUserControlGridFromFile and written by SaveLayout.
        /// </summary>
        private string GridFileName
        {
            get
            {
                string fileName = Path.Combine(AppUtilities.GetAppDataPath(), StringTable.DecodeString(3128));
                return fileName;
            }
        }
        #endregion

        #region Ribbon tab listener
        /// <summary>
        /// Entry point when the tab becomes active; merging comes first so one-time setup and later
        /// button updates act on a ribbon that is already shown in the host.
        /// </summary>
        public void TabEnter(RibbonTabContext context)
        {
            _ribbonTabContext = context;
            _ribbonTabContext.Ribbon.MergeRibbon(_ribbonControl);
            _ribbonTabContext.StatusBar.MergeStatusBar(_statusBar);

            InitializeOnFirstTabEnter();

            // The printer is pointed at this tab's grid on each entry; the step is skipped when no
            // printer service was injected.
            if (_schedulerPrinter != null)
            {
                _schedulerPrinter.SetContext(tasksGridControl);
            }

            BindCommandHandler();
            // Order matters: the selection of the previously registered ITaskSelection is copied
            // before this control registers itself, because once TaskSelection is this,
            // ApplySelectionFromForwarder returns without copying anything.
            ApplySelectionFromForwarder();
            _selectionForwarder.TaskSelection = this;

            _isActive = true;

            UpdateSearchControl();
            EnableButtons();

            tasksGridView.Focus();
        }

        /// <summary>
        /// Hides the base Focus; the non-short-circuit &amp; makes sure the grid view is focused
        /// even when base.Focus returns false, and the result is true only when both calls succeed.
        /// </summary>
        public new bool Focus()
        {
            bool focus = base.Focus();
            return focus & tasksGridView.Focus();
        }

        /// <summary>
        /// Runs on the first TabEnter only: applies saved row height settings, sets the
        /// mark-as-done tooltip, initializes the date navigator with single-date selection and
        /// hands it this control, then restores the saved layouts again, in addition to the restore
        /// done in Initialize.
        /// </summary>
        private void InitializeOnFirstTabEnter()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;

            ApplyRowHeightSettings();
            _buttonMarkAsDone.SuperTip = MessageDialogs.BuildMarkAsDoneTooltip();

            _dateRangeXtraUserControl.Initialize();
            // Single selection keeps one date in the calendar, which ShowDateOfSelectedTask,
            // GoToToday and ScrollTaskListGridToShowSelectedDate read through its DateTime
            // property.
            _dateRangeXtraUserControl.GetCalendar().Multiselect = false;
            _dateRangeXtraUserControl.SetSelection(this);

            RestoreLayout();
        }
        #endregion

        #region TabExit
        /// <summary>
        /// Leaves _selectionForwarder.TaskSelection pointing at this control, so the last selection
        /// made here stays available to other ITaskSelection users after the tab is left.
        /// </summary>
        public void TabExit()
        {
            if (_ribbonTabContext != null)
            {
                _ribbonTabContext.Ribbon.UnMergeRibbon();
                _ribbonTabContext.StatusBar.UnMergeStatusBar();
            }

            _isActive = false;

            UnbindCommandHandler();
        }
        #endregion

        #region Command handler
        /// <summary>
        /// Hands this control's bar items to the shared command handler and subscribes to its
        /// events. TabEnter and TabExit must alternate: every call adds one set of subscriptions
        /// that only UnbindCommandHandler removes.
        /// </summary>
        private void BindCommandHandler()
        {
            _taskCommandHandler.AddTaskItem = _buttonAddTask;
            _taskCommandHandler.ShowTaskItem = _menuItemAddTask1;
            _taskCommandHandler.EditTaskItem = _menuItemAddTask2;
            _taskCommandHandler.RefreshItem = _buttonDeleteTask;
            _taskCommandHandler.OpenTaskItem = _buttonEditTask;
            _taskCommandHandler.ViewTaskItem = _menuItemEditTask;
            _taskCommandHandler.NoteItem = _menuItemEditTask2;
            _taskCommandHandler.DeleteTaskItem = _buttonMarkAsDone;

            _taskCommandHandler.TasksSaved += ReaOnTasksSaved;
            _taskCommandHandler.TasksDeleted += ReaOnTasksDeleted;
            _taskCommandHandler.TasksUpdated += ReaOnTasksUpdated;
            _taskCommandHandler.DataChanged += ReaOnDataChanged;
            _taskCommandHandler.Refreshed += ReaOnTasksRefreshed;
        }

        /// <summary>
        /// Clears every item slot set by BindCommandHandler and removes the same five handlers, so
        /// another tab can bind its own items to the shared handler.
        /// </summary>
        private void UnbindCommandHandler()
        {
            _taskCommandHandler.AddTaskItem = null;
            _taskCommandHandler.ShowTaskItem = null;
            _taskCommandHandler.EditTaskItem = null;
            _taskCommandHandler.RefreshItem = null;
            _taskCommandHandler.OpenTaskItem = null;
            _taskCommandHandler.ViewTaskItem = null;
            _taskCommandHandler.NoteItem = null;
            _taskCommandHandler.DeleteTaskItem = null;

            _taskCommandHandler.TasksSaved -= ReaOnTasksSaved;
            _taskCommandHandler.TasksDeleted -= ReaOnTasksDeleted;
            _taskCommandHandler.TasksUpdated -= ReaOnTasksUpdated;
            _taskCommandHandler.DataChanged -= ReaOnDataChanged;
            _taskCommandHandler.Refreshed -= ReaOnTasksRefreshed;
        }
        #endregion

        #region bind/unbind events
        /// <summary>
        /// The calendar's date change scrolls the grid to that date; ShowDateOfSelectedTask removes
        /// and re-adds this handler around its own change of the calendar date.
        /// </summary>
        private void BindRangeEvents()
        {
            _dateRangeXtraUserControl.GetCalendar().EditDateModified += ReaOnScrollTasksGridToShowSelectedDate;
        }

        private void UnBindRangeEvents()
        {
            _dateRangeXtraUserControl.GetCalendar().EditDateModified -= ReaOnScrollTasksGridToShowSelectedDate;
        }
        #endregion

        /// <summary>
        /// Saves the top row when the command handler reports a refresh; ReaOnDataChanged writes it
        /// back. For example, if row 40 was at the top before the refresh, row 40 is set as the top
        /// row again after the data changes.
        /// </summary>
        private void ReaOnTasksRefreshed(object sender, EventArgs e)
        {
            _gridTopRowIndex = tasksGridView.TopRowIndex;
        }

        private void ReaOnDataChanged(object sender, EventArgs e)
        {
            tasksGridView.TopRowIndex = _gridTopRowIndex;
        }

        /// <summary>
        /// Remembers the first selected row handle so ReaOnTasksLoaded can select a row at that
        /// position once the reloaded data arrives.
        /// </summary>
        private void ReaOnTasksUpdated(object sender, TasksEventArgs e)
        {
            _focusedTaskRow = GetGridSelectedRow();
        }

        /// <summary>
        /// Selects the tasks named by the event; GetRowHandles matches only rows still shown in the
        /// grid, so tasks that are no longer there are simply not selected.
        /// </summary>
        private void ReaOnTasksDeleted(object sender, TasksEventArgs e)
        {
            SetSelectedTasks(e.Tasks);
        }

        private void ReaOnTasksSaved(object sender, TasksEventArgs e)
        {
            SetSelectedTasks(e.Tasks);
        }

        /// <summary>
        /// Copies the selection from the last registered ITaskSelection; nothing happens when none
        /// is registered, when it is this control, or when it has no selected tasks, in which case
        /// the grid keeps its own selection.
        /// </summary>
        private void ApplySelectionFromForwarder()
        {
            if (_selectionForwarder.TaskSelection == null)
            {
                return;
            }

            if (_selectionForwarder.TaskSelection == this)
            {
                return;
            }

            Task[] tasks = _selectionForwarder.TaskSelection.GetSelectedTasks();
            if (tasks.Length > 0)
            {
                SetSelectedTasks(tasks);
            }
        }

        /// <summary>
        ///     Indicates if the TasksXtraUserControl currently contains
        ///     tasks at the specified date
        /// </summary>
        public bool ContainsAppointmentsWithDate(DateTime date)
        {
            // An empty grid returns false at once without enumerating.
            if (tasksGridView.RowCount == 0)
            {
                return false;
            }

            // Only the date part of StartTime is compared, so a task starting at 23:30 matches a
            // query for the same day at 00:00; rows that are not Task objects are skipped by
            // EnumerateTasks, and only rows the grid currently shows are checked.
            foreach (Task task in EnumerateTasks())
            {
                DateTime startDate = task.StartTime;

                if (startDate.Date == date.Date)
                {
                    return true;
                }
            }

            return false;
        }

        #region Selecting in list

        /// <summary>
        /// Clamps the row to the last row before selecting it. For example, with 10 rows a saved
        /// row of 12 becomes 9; a row within range is used as given.
        /// </summary>
        private void SelectLastTaskInListIfPossible(int row)
        {
            if (row >= tasksGridView.RowCount)
            {
                row = tasksGridView.RowCount - 1;
            }

            Task task = GetTaskAtRow(row);
            SetSelectedTasks(new Task[] { task });
        }

        /// <summary>
        /// Returns the first handle of GetSelectedRows, or -1 when no row is selected.
        /// </summary>
        int GetGridSelectedRow()
        {
            int[] selectedRows = tasksGridView.GetSelectedRows();
            if (selectedRows.Length > 0)
            {
                int firstRowHandle = selectedRows.First();
                return firstRowHandle;
            }
            return -1;
        }

        /// <summary>
        /// A null array throws; otherwise the grid selection is replaced with the rows of these
        /// tasks and the first task's row is focused. With an empty array the first task is null,
        /// so GetRowIndexOfTask yields -1 and that is passed to FocusRow.
        /// </summary>
        public void SetSelectedTasks(Task[] tasks)
        {
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }

            ReplaceSelection(tasks);

            Task first = tasks.FirstOrDefault();
            FocusTaskRow(first);
        }

        /// <summary>
        /// Moves the calendar to the start date of the first selected task, and only when its date
        /// differs from the calendar's current date.
        /// </summary>
        private void ShowDateOfSelectedTask()
        {
            Task[] tasks = GetSelectedTasks();

            Task task = tasks.FirstOrDefault();
            if (task == null)
            {
                return;
            }
            DateTime taskDate = task.StartTime;

            DateTime selectedDate = _dateRangeXtraUserControl.GetCalendar().DateTime;
            bool activeDateIsEqualToSelectedDate = taskDate.Date == selectedDate.Date;

            if (activeDateIsEqualToSelectedDate)
            {
                return;
            }

            // The date-modified handler is removed while the date is set so the change does not
            // scroll the grid away from the selection; the finally block re-adds it even if
            // setting the date throws.
            UnBindRangeEvents();
            try
            {
                _dateRangeXtraUserControl.GetCalendar().DateTime = task.StartTime.Date;
            }
            finally
            {
                BindRangeEvents();
            }
        }

        #endregion

        #region On Date Range Changed

        /// <summary>
        /// Scrolls the grid so the row found for the calendar date is at the top; when no task
        /// starts on or after that date, FindRowIndexForDate returns -1 and that value is assigned
        /// to TopRowIndex.
        /// </summary>
        private void ScrollTaskListGridToShowSelectedDate()
        {
            int rowHandle = FindRowIndexForDate(_dateRangeXtraUserControl.GetCalendar().DateTime);
            tasksGridView.TopRowIndex = rowHandle;
        }

        private void ReaOnScrollTasksGridToShowSelectedDate(object sender, EventArgs e)
        {
            ScrollTaskListGridToShowSelectedDate();
        }

        #endregion

        /// <summary>
        /// In design mode only, binds a BindingSource typed as Task so the grid gets Task's
        /// properties as its schema without any data.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                BindingSource source = new BindingSource();
                source.DataSource = typeof(Task);
                tasksGridControl.DataSource = source;
            }
        }

        #region Initialization

        /// <summary>
        /// Only builds the child components; services, events and layouts wait for Initialize.
        /// </summary>
        public TasksXtraUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called once before the tab is entered. The two inserts at index 2 put the
        /// category submenu before the note submenu: add, edit, delete, mark done becomes add,
        /// edit, category, note, delete, mark done, with the refresh item appended last.
        /// </summary>
        public void Initialize(DevExpress.XtraBars.BarSubItem categorySubItem, DevExpress.XtraBars.BarSubItem noteSubItem, DevExpress.XtraBars.BarItem refreshViewBarButtonItem)
        {
            _popupMenuGrid.ItemLinks.Insert(2, noteSubItem);
            _popupMenuGrid.ItemLinks.Insert(2, categorySubItem);
            _popupMenuGrid.AddItem(refreshViewBarButtonItem);
            _popupMenuEmptyGrid.AddItem(refreshViewBarButtonItem);

            _categoryMenuBuilder = new CategoryMenuBuilder(_popupMenuGrid, categorySubItem);
            _noteMenuBuilder = new NoteMenuBuilder(_popupMenuGrid, noteSubItem);

            // Services are injected before anything below uses them; AddService then registers
            // this control with the service container.
            AppServices.Instance.InjectServices((object)this);
            AppServices.Instance.AddService(this);

            RestoreLayout();
            ClearFilterTextBox();
            BindEvents();

            _promptColorizer = new PromptColorizer(_searchBarEditItem);

            EnableButtons();
        }

        /// <summary>
        /// Clears only the grid's find filter; the text in the search box is left as it is.
        /// </summary>
        void ClearFilterTextBox()
        {
            tasksGridView.ApplyFindFilter(string.Empty);
        }

        #endregion

        #region Command Enabling/Disabling
        /// <summary>
        /// Down states mirror whether the column customization window or the customize form is
        /// currently open. Group buttons are enabled only when at least one column is grouped, and
        /// first/last buttons only when there are data rows; DataRowCount leaves out group rows.
        /// </summary>
        public void EnableButtons()
        {
            _buttonCustomizeHeaders.Down = !(tasksGridView.CustomizationForm == null);
            _buttonCustomizeForm.Down = !(_taskListControl.GetCustomizeForm() == null);

            bool isSomethingGrouped = tasksGridView.GroupCount > 0;
            _buttonDeleteAllGroups.Enabled = isSomethingGrouped;
            _buttonCollapseAllGroups.Enabled = isSomethingGrouped;
            _buttonExpandAllGroups.Enabled = isSomethingGrouped;

            bool hasRows = tasksGridView.DataRowCount > 0;
            _buttonLastTask.Enabled = hasRows;
            _buttonFirstTask.Enabled = hasRows;

            SharedState.GetAppSettings().UpdateItemStates();
        }
        #endregion

        private Task GetSelectedTask()
        {
            Task task = (Task)tasksGridView.GetFocusedRow();
            return task;
        }

        /// <summary>
        /// Called once from Initialize. The lambda subscriptions cannot be removed later, and the
        /// main ribbon subscription lets caption changes reach this control's own ribbon.
        /// </summary>
        private void BindEvents()
        {
            tasksGridView.DoubleClick += RaiseInDataDoubleClick;
            tasksGridView.MouseUp += RaiseInDataHot;
            tasksGridView.KeyPress += ReaOnGridKeyPress;
            tasksGridView.PopupMenuShowing += ReaOnGridViewPopupMenuShowing;
            tasksGridView.ShowCustomizationForm += (sender, e) => EnableButtons();
            tasksGridView.HideCustomizationForm += (sender, e) => EnableButtons();
            tasksGridView.EndGrouping += ReaOnEndGrouping;
            tasksGridView.SelectionChanged += ReaOnSelectionChanged;

            _taskListControl.TasksChanged += (sender, e) => EnableButtons();

            RepositoryItemTextEdit textEdit = (RepositoryItemTextEdit)_searchBarEditItem.Edit;
            textEdit.EditValueChanging += ReaOnSearchTextChanging;

            _barButtonItemDatesFilter.ItemClick += ReaOnDatesFilterItemClick;

            _dateRangeXtraUserControl.CaptionChanged += UpdateDockingManagerCaption;
            _dateRangeXtraUserControl.DateDoubleClick += ReaOnDateDoubleClick;
            BindRangeEvents();

            SharedState.GetMainRibbon().CaptionChanged += ReaOnMainRibbonChanged;
        }

        /// <summary>
        /// Copies the main ribbon's application caption into this control's ribbon whenever the
        /// main ribbon reports a change.
        /// </summary>
        private void ReaOnMainRibbonChanged(object sender, EventArgs e)
        {
            _ribbonControl.ApplicationCaption = SharedState.GetMainRibbon().GetApplicationCaption();
        }

        #region DoubleClicking

        /// <summary>
        /// Any mouse up in the grid refreshes the app-wide item states, since a click may have
        /// changed the selection or focus.
        /// </summary>
        void RaiseInDataHot(object sender, MouseEventArgs e)
        {
            SharedState.GetAppSettings().UpdateItemStates();
        }

        /// <summary>
        /// Adds a task on the double-clicked calendar date with the time part dropped; the second
        /// argument is passed as null.
        /// </summary>
        void ReaOnDateDoubleClick(object sender, EventArgs e)
        {
            DateTime date = _dateRangeXtraUserControl.GetCalendar().DateTime.Date;
            _taskCommandHandler.AddTaskAt(date, null);
        }

        /// <summary>
        /// The current mouse position is converted to grid client coordinates for the hit test;
        /// only a double-click inside a data row starts editing, so double-clicks on headers or
        /// empty space do nothing.
        /// </summary>
        void RaiseInDataDoubleClick(object sender, EventArgs e)
        {
            GridHitInfo hitInfoGridView = tasksGridView.CalcHitInfo(tasksGridControl.PointToClient(Control.MousePosition));
            if (hitInfoGridView.InDataRow)
            {
                _menuItemEditTask.PerformClick();
            }
        }

        #endregion

        /// <summary>
        /// Shows the navigator's formatted date as the dock panel title.
        /// </summary>
        private void UpdateDockingManagerCaption(object sender, EventArgs e)
        {
            _dockPanelDateNavigator.Text = _dateRangeXtraUserControl.GetFormattedDate();
        }

        /// <summary>
        /// Clears the search text and the grid filter, then UpdateSearchControl sees the empty text
        /// and disables this same button.
        /// </summary>
        void ReaOnDatesFilterItemClick(object sender, ItemClickEventArgs e)
        {
            _searchBarEditItem.EditValue = string.Empty;
            UpdateFiltering(_searchBarEditItem.EditValue.ToString());
            UpdateSearchControl();
        }

        /// <summary>
        /// The calendar is synced first so SelectedTasksChanged subscribers see the calendar
        /// already on the selected task's date.
        /// </summary>
        private void ReaOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowDateOfSelectedTask();
            OnSelectedTasksChanged();
        }

        /// <summary>
        /// Enter is marked handled so the grid does not act on it, and the edit item's click runs
        /// instead.
        /// </summary>
        private void ReaOnGridKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                _menuItemEditTask.PerformClick();
            }
        }

        private void ReaOnEndGrouping(object sender, EventArgs e)
        {
            EnableButtons();
            OnEndGrouping(e);
        }

        /// <summary>
        /// During EditValueChanging the item's EditValue still holds the old text, so the filter
        /// and button state use e.NewValue.
        /// </summary>
        private void ReaOnSearchTextChanging(object sender, ChangingEventArgs e)
        {
            string newValue = (string)e.NewValue;

            UpdateFiltering(newValue);
            UpdateSearchControl(newValue);
        }

        #region Updating

        /// <summary>
        /// A null EditValue is treated as empty text.
        /// </summary>
        private void UpdateSearchControl()
        {
            string searchText = (_searchBarEditItem.EditValue != null) ? _searchBarEditItem.EditValue.ToString() : string.Empty;
            UpdateSearchControl(searchText);
        }

        /// <summary>
        /// The dates filter button is enabled only while search text is present: an empty string
        /// disables it, any non-empty text enables it.
        /// </summary>
        private void UpdateSearchControl(string text)
        {
            bool isNotEmpty = !String.IsNullOrEmpty(text);

            _barButtonItemDatesFilter.Enabled = isNotEmpty;
        }

        /// <summary>
        /// After the visible rows change, the navigator's bold dates are refreshed;
        /// ContainsAppointmentsWithDate scans only the rows the grid currently shows.
        /// </summary>
        private void UpdateFiltering(string text)
        {
            tasksGridView.ApplyFindFilter(text);
            _dateRangeXtraUserControl.RefreshBoldDates();
        }

        #endregion

        #region Menu popping

        /// <summary>
        /// Row and empty-area menus replace the grid's built-in menu with this control's popups,
        /// shown at the click point converted to screen coordinates; column menus keep the built-in
        /// menu but hide the three items listed in the constants.
        /// </summary>
        void ReaOnGridViewPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Row)
            {
                e.Allow = false;
                _popupMenuGrid.ShowPopup(tasksGridControl.PointToScreen(e.Point));
            }
            else if (e.MenuType == GridMenuType.User)
            {
                e.Allow = false;
                _popupMenuEmptyGrid.ShowPopup(tasksGridControl.PointToScreen(e.Point));
            }
            else if (e.MenuType == GridMenuType.Column)
            {
                foreach (DXMenuItem item in e.Menu.Items)
                {
                    GridStringId stringId = (GridStringId)item.Tag;
                    if (stringId == HiddenColumnMenuItem1)
                    {
                        item.Visible = false;
                    }
                    if (stringId == HiddenColumnMenuItem2)
                    {
                        item.Visible = false;
                    }
                    if (stringId == HiddenColumnMenuItem3)
                    {
                        item.Visible = false;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens the grid's filter editor for the focused column.
        /// </summary>
        void ReaOnMenuShowFilterEditor(object sender, ItemClickEventArgs e)
        {
            tasksGridView.ShowFilterEditor(tasksGridView.FocusedColumn);
        }

        /// <summary>
        /// Restores the buffered dock layout and resets the grid state in memory; the layout files
        /// are not touched here and are overwritten only by the next SaveLayout.
        /// </summary>
        internal void ResetLayouts()
        {
            DeleteDockingManagerLayout();
            DeleteTasksGridViewLayout();
        }

        #region Data source

        /// <summary>
        /// Event handlers are removed from the old collection before the swap and added to the new
        /// one, so Loaded and Loading are handled only for the current data source; a null
        /// collection ends up with no handlers.
        /// </summary>
        internal void SetTaskDataSource(TaskCollection2 collection)
        {
            UnbindCollectionEvents();
            tasksGridControl.DataSource = collection;
            BindCollectionEvents();
        }

        /// <summary>
        /// Returns null when the data source is not a TaskCollection2, such as the design-time
        /// BindingSource.
        /// </summary>
        private TaskCollection2 GetTaskCollection()
        {
            TaskCollection2 collection = tasksGridControl.DataSource as TaskCollection2;
            return collection;
        }

        private void BindCollectionEvents()
        {
            TaskCollection2 collection = GetTaskCollection();
            if (collection == null)
            {
                return;
            }
            collection.Loaded += ReaOnTasksLoaded;
            collection.Loading += ReaOnTasksLoading;
        }

        private void UnbindCollectionEvents()
        {
            TaskCollection2 collection = GetTaskCollection();
            if (collection != null)
            {
                collection.Loaded -= ReaOnTasksLoaded;
                collection.Loading -= ReaOnTasksLoading;
            }
        }

        /// <summary>
        /// Captures the selected row before the collection reloads, paired with ReaOnTasksLoaded.
        /// </summary>
        private void ReaOnTasksLoading(object sender, EventArgs e)
        {
            _focusedTaskRow = GetGridSelectedRow();
        }

        /// <summary>
        /// Reselects the row at the saved position, clamped to the new row count: with row 5
        /// selected and 3 rows after the reload, row 2 is selected.
        /// </summary>
        private void ReaOnTasksLoaded(object sender, EventArgs e)
        {
            SelectLastTaskInListIfPossible(_focusedTaskRow);
            EnableButtons();
        }

        /// <summary>
        /// Returns every task in the collection, including ones hidden by the find filter or
        /// collapsed groups; the direct cast throws for a data source of another type rather than
        /// returning an empty array.
        /// </summary>
        internal Task[] GetAllTasks()
        {
            TaskCollection2 collection = (TaskCollection2)tasksGridControl.DataSource;
            if (collection != null)
            {
                Task[] tasks = collection.ToArray();
                return tasks;
            }
            return new Task[0];
        }

        #endregion

        #region Layout Grid & DockingManager

        /// <summary>
        /// Grid first, then dock layout; each step catches its own errors and falls back to its
        /// default state, so a bad grid file does not stop the dock layout from loading.
        /// </summary>
        private void RestoreLayout()
        {
            RestoreUserControlGridFromFile();
            RestoreDockingManagerFromFile();
        }

        /// <summary>
        /// Writes the grid layout and then the dock layout to their files in the application data
        /// folder.
        /// </summary>
        public void SaveLayout()
        {
            _taskListControl.SaveLayout(GridFileName);

            DockLayoutPersistence dockManagerLayouter = GetDockingManagerForSaving();
            dockManagerLayouter.SaveFileSafely(DockingManagerFileName);
        }

        /// <summary>
        /// Created on first use and then shared by restore, save and delete. SaveToBuffer runs only when the
        /// object is created.
        /// </summary>
        private DockLayoutPersistence GetDockingManagerForSaving()
        {
            if (_dockManagerHelper == null)
            {
                _dockManagerHelper = new DockLayoutPersistence(_dockManager);
                // Because Initialize restores the dock layout before anything else asks for this
                // object, the buffer normally holds the layout built in InitializeComponent,
                // before any saved file is loaded.
                _dockManagerHelper.SaveToBuffer();
            }
            return _dockManagerHelper;
        }

        /// <summary>
        /// After the saved layout is loaded, a floating navigator panel whose bounds lie on no
        /// current screen is reset to the buffered layout. Any exception also resets it, and the
        /// panel is configured again in both paths.
        /// </summary>
        private void RestoreDockingManagerFromFile()
        {
            try
            {
                DockLayoutPersistence dockManagerLayouter = GetDockingManagerForSaving();
                dockManagerLayouter.TryLoadFromFile(DockingManagerFileName);

                if (_dockPanelDateNavigator.FloatForm != null)
                {
                    bool dockRangeControlPanelIsVisible = ScreenUtilities.IsVisibleOnAnyScreen(_dockPanelDateNavigator.FloatForm.Bounds);
                    if (!dockRangeControlPanelIsVisible)
                    {
                        DeleteDockingManagerLayout();
                    }
                }

                DockPanelConfigurator.ConfigureDockPanel(_dockPanelDateNavigator);
            }
            catch (Exception)
            {
                DeleteDockingManagerLayout();
            }
        }

        /// <summary>
        /// Any failure while reading the grid layout file resets the grid to its default state.
        /// </summary>
        private void RestoreUserControlGridFromFile()
        {
            try
            {
                _taskListControl.TryRestoreLayout(GridFileName);
            }
            catch (Exception)
            {
                DeleteTasksGridViewLayout();
            }
        }

        /// <summary>
        /// Nothing is deleted from disk: the buffered dock layout is loaded back and the navigator
        /// panel configured again.
        /// </summary>
        private void DeleteDockingManagerLayout()
        {
            DockLayoutPersistence dockManagerLayouter = GetDockingManagerForSaving();
            dockManagerLayouter.TryLoadFromBuffer();
            DockPanelConfigurator.ConfigureDockPanel(_dockPanelDateNavigator);
        }

        private void DeleteTasksGridViewLayout()
        {
            _taskListControl.ResetGridState();
        }

        #endregion

        #region On Menu Items Selected

        #region Tab Tasks - Navigation

        void ReaOnMenuMarkToday(object sender, ItemClickEventArgs e)
        {
            GoToToday();
        }

        /// <summary>
        /// Scrolls to the top and selects row 0.
        /// </summary>
        void ReaOnMenuMarkFirstTask(object sender, ItemClickEventArgs e)
        {
            tasksGridView.TopRowIndex = 0;
            SelectLastTaskInListIfPossible(0);
        }

        /// <summary>
        /// Scrolls to and selects the last row: with 25 rows the handle is 24. RowCount counts
        /// visible group rows as well as data rows.
        /// </summary>
        void ReaOnMenuMarkLastTask(object sender, ItemClickEventArgs e)
        {
            int handle = tasksGridView.RowCount - 1;
            tasksGridView.TopRowIndex = handle;
            SelectLastTaskInListIfPossible(handle);
        }

        /// <summary>
        /// Sets the calendar to today's date from the injected date source. The date part is
        /// compared before and after; only when it stayed the same does this method scroll the grid
        /// itself.
        /// </summary>
        public void GoToToday()
        {
            DateTime previousDate = _dateRangeXtraUserControl.GetCalendar().DateTime.Date;

            _dateRangeXtraUserControl.GetCalendar().DateTime = _dateSource.GetCurrentTime().Date;

            bool dateDidNotChange = previousDate == _dateRangeXtraUserControl.GetCalendar().DateTime.Date;
            if (dateDidNotChange)
            {
                ScrollTaskListGridToShowSelectedDate();
            }
        }

        #endregion

        #region Tab Tasks - Customize

        /// <summary>
        /// Toggles the column customization window; the Show/Hide handlers added in BindEvents then
        /// update the button's Down state.
        /// </summary>
        void ReaOnMenuShowCustomization(object sender, ItemClickEventArgs e)
        {
            if (tasksGridView.CustomizationForm == null)
            {
                tasksGridView.ShowCustomization();
            }
            else
            {
                tasksGridView.HideCustomization();
            }
        }

        /// <summary>
        /// Toggles the customize form; no open or close event is handled here, so the button's Down
        /// state follows on the next EnableButtons call.
        /// </summary>
        void ReaOnMenuShowCustomizeForm(object sender, ItemClickEventArgs e)
        {
            if (_taskListControl.GetCustomizeForm() == null)
            {
                _taskListControl.ShowCustomizeForm(this, tasksGridView);
            }
            else
            {
                _taskListControl.CloseCustomizeForm();
            }
        }

        #endregion

        #region Tab Tasks - Grouping

        /// <summary>
        /// Clearing the groups and hiding the group panel happen inside one BeginUpdate/EndUpdate
        /// pair, so the grid redraws once.
        /// </summary>
        void ReaOnMenuDeleteAllGroups(object sender, ItemClickEventArgs e)
        {
            tasksGridView.BeginUpdate();
            {

                tasksGridView.ClearGrouping();

                tasksGridView.OptionsView.ShowGroupPanel = false;
            }
            tasksGridView.EndUpdate();
        }

        void ReaOnMenueMenuExpandAllGroups(object sender, ItemClickEventArgs e)
        {
            tasksGridView.ExpandAllGroups();
        }
        void ReaOnMenuCollapseAllGroups(object sender, ItemClickEventArgs e)
        {
            tasksGridView.CollapseAllGroups();
        }

        /// <summary>
        /// Each grouping option passes a fixed StringTable entry to ApplyGroupingSetting.
        /// </summary>
        void ReaOnMenuGroupingOption1(object sender, ItemClickEventArgs e)
        {
            _taskListControl.ApplyGroupingSetting(StringTable.DecodeString(2968));
        }

        void ReaOnMenuGroupingOption2(object sender, ItemClickEventArgs e)
        {
            _taskListControl.ApplyGroupingSetting(StringTable.DecodeString(2972));
        }

        void ReaOnMenuGroupingOption3(object sender, ItemClickEventArgs e)
        {
            _taskListControl.ApplyGroupingSetting(StringTable.DecodeString(2976));
        }

        void ReaOnMenuGroupingOption4(object sender, ItemClickEventArgs e)
        {
            _taskListControl.ApplyGroupingSetting(StringTable.DecodeString(2980));
        }

        void ReaOnMenuGroupingOption5(object sender, ItemClickEventArgs e)
        {
            // Options 5 and 6 concatenate option 4's string with two more StringTable entries.
            string grouping = StringTable.DecodeString(2980) + StringTable.DecodeString(3132) + StringTable.DecodeString(2984);
            _taskListControl.ApplyGroupingSetting(grouping);
        }

        void ReaOnMenuGroupingOption6(object sender, ItemClickEventArgs e)
        {
            string grouping = StringTable.DecodeString(2980) + StringTable.DecodeString(3132) + StringTable.DecodeString(2988);
            _taskListControl.ApplyGroupingSetting(grouping);
        }

        void ReaOnMenuResetGridLayout(object sender, ItemClickEventArgs e)
        {
            DeleteTasksGridViewLayout();
        }

        /// <summary>
        /// Passes null to ApplyGroupingSetting.
        /// </summary>
        void ReaOnMenuNoGrouping(object sender, ItemClickEventArgs e)
        {
            _taskListControl.ApplyGroupingSetting(null);
        }

        #endregion

        #endregion

        /// <summary>
        /// The delegate is copied to a local first, so an unsubscribe between the null check and
        /// the call cannot make it null.
        /// </summary>
        protected virtual void OnEndGrouping(EventArgs e)
        {
            EventHandler handler = EndGrouping;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns false when nothing is grouped, or when the activation dialog leaves the product
        /// licensed; otherwise it removes every group by clicking the delete-all-groups button,
        /// which runs ReaOnMenuDeleteAllGroups, and returns true.
        /// </summary>
        internal bool CheckGroupingLicense()
        {
            if (tasksGridView.GroupCount == 0)
            {
                return false;
            }

            string message = string.Format(Resources.License_TaskGroupingIsPossibleOnlyInXPro, Application.ProductName);
            using (ActivateProForm form = new ActivateProForm(message, false))
            {
                form.ShowDialog();
                if (LicenseBase.Instance().IsLicensed())
                {
                    return false;
                }
            }

            _buttonDeleteAllGroups.PerformClick();
            return true;
        }

        protected virtual void OnSelectedTasksChanged()
        {
            EventHandler handler = SelectedTasksChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region Row access

        /// <summary>
        /// Uses the first selected row; returns null when GetFirstSelectedRow reports -1.
        /// </summary>
        internal Task GetCurrentTask()
        {
            int row = GridViewExtensions.GetFirstSelectedRow(tasksGridView);
            Task task = row > -1 ? GetTaskAtRow(row) : null;
            return task;
        }

        /// <summary>
        /// Lazy: RowCount is read again on every step, so rows added or removed during enumeration
        /// change what is yielded. Rows that are not Task objects, such as group rows, are skipped.
        /// </summary>
        internal IEnumerable<Task> EnumerateTasks()
        {
            for (int rowIndex = 0; rowIndex < tasksGridView.RowCount; rowIndex++)
            {
                Task rowTask = tasksGridView.GetRow(rowIndex) as Task;
                if (rowTask != null)
                {
                    yield return rowTask;
                }
            }
        }

        /// <summary>
        /// Scans rows in display order for the first task whose start date is on or after the given
        /// date and returns the row before it, so the previous task stays visible above. With start
        /// days 1, 3 and 5 and a target day of 4, row 2 matches and 1 is returned; a match at row 0
        /// returns 0, and no match returns -1.
        /// </summary>
        internal int FindRowIndexForDate(DateTime date)
        {
            for (int row = 0; row < tasksGridView.RowCount; row++)
            {
                Task task = tasksGridView.GetRow(row) as Task;
                if (task == null)
                {
                    continue;
                }

                DateTime startTime = task.StartTime;
                if (startTime.Date >= date.Date)
                {
                    if (row == 0)
                    {
                        return row;
                    }
                    return row - 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Direct cast: a row that is not a Task throws, while a handle with no row object gives
        /// null.
        /// </summary>
        internal Task GetTaskAtRow(int row)
        {
            Task task = (Task)tasksGridView.GetRow(row);
            return task;
        }

        /// <summary>
        /// An empty collection returns an empty list; rows without a task are skipped, and the
        /// result follows the order of the handles.
        /// </summary>
        internal List<Task> GetTasksForRows(ICollection<int> handles)
        {
            List<Task> tasks = new List<Task>();
            if (handles.Count == 0)
            {
                return tasks;
            }

            foreach (int handle in handles)
            {
                Task task = (Task)tasksGridView.GetRow(handle);
                if (task != null)
                {
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        /// <summary>
        /// Matches by Id rather than by reference, so a reloaded copy of the same task is still
        /// found; a null task or one not in the grid gives -1.
        /// </summary>
        internal int GetRowIndexOfTask(Task task)
        {
            if (task == null)
            {
                return -1;
            }

            for (int row = 0; row < tasksGridView.RowCount; row++)
            {
                Task rowTask = tasksGridView.GetRow(row) as Task;
                if (rowTask != null && rowTask.Id == task.Id)
                {
                    return row;
                }
            }
            return -1;
        }

        /// <summary>
        /// The tasks are enumerated twice, once for the Ids and once for the list, so a sequence
        /// passed here must give the same items each time. A list holding only nulls passes the
        /// count check but matches no rows. With Ids "a" and "b" and rows whose Ids are b, x, a, y,
        /// the result is [0, 2], always in row order.
        /// </summary>
        internal int[] GetRowHandles(IEnumerable<Task> tasks)
        {
            string[] ids = tasks.Where(task => task != null).Select(task => task.Id).ToArray();

            List<Task> taskList = new List<Task>(tasks);
            if (taskList.Count == 0)
            {
                return new int[0];
            }

            List<int> handles = new List<int>();
            for (int row = 0; row < tasksGridView.RowCount; row++)
            {
                Task rowTask = tasksGridView.GetRow(row) as Task;
                if (rowTask != null && ids.Contains(rowTask.Id))
                {
                    handles.Add(row);
                }
            }
            return handles.ToArray();
        }

        /// <summary>
        /// Returns null when the task has no row, when FindSelectedRowIndex returns -1 for that
        /// row, or when the row it returns holds no task; otherwise the Id of the task in the
        /// returned row.
        /// </summary>
        internal string GetVisibleTaskId(Task task)
        {
            int row = GetRowIndexOfTask(task);
            if (row == -1)
            {
                return null;
            }

            int selectedRow = GridViewExtensions.FindSelectedRowIndex(tasksGridView, row);
            if (selectedRow == -1)
            {
                return null;
            }

            Task selectedTask = (Task)tasksGridView.GetRow(selectedRow);
            if (selectedTask == null)
            {
                return null;
            }
            return selectedTask.Id;
        }

        /// <summary>
        /// A negative top row index gives null instead of a row lookup.
        /// </summary>
        internal Task GetTopRowTask()
        {
            int topRow = tasksGridView.TopRowIndex;
            if (topRow < 0)
            {
                return null;
            }
            return GetTaskAtRow(topRow);
        }

        /// <summary>
        /// A task not found in the grid gives -1, which is assigned to TopRowIndex as is.
        /// </summary>
        internal void ScrollToTask(Task task)
        {
            int row = GetRowIndexOfTask(task);
            tasksGridView.TopRowIndex = row;
        }

        /// <summary>
        /// These helpers resolve tasks to row handles by Id and pass them to GridViewExtensions; a
        /// single task not in the grid becomes -1, and tasks not in the grid are left out of handle
        /// arrays.
        /// </summary>
        internal void FocusTaskRow(Task task)
        {
            int row = GetRowIndexOfTask(task);
            GridViewExtensions.FocusRow(tasksGridView, row);
        }

        internal void SelectTaskRow(Task task)
        {
            int row = GetRowIndexOfTask(task);
            GridViewExtensions.ScrollToRow(tasksGridView, row);
        }

        internal void AddToSelection(IEnumerable<Task> tasks)
        {
            int[] handles = GetRowHandles(tasks);
            GridViewExtensions.ScrollToFirstHandle(tasksGridView, handles);
        }

        internal void ReplaceSelection(IEnumerable<Task> tasks)
        {
            int[] handles = GetRowHandles(tasks);
            GridViewExtensions.SelectRows(tasksGridView, handles);
        }

        /// <summary>
        /// Resolves the focused task back to its row by Id; -1 when no Task row is focused.
        /// </summary>
        internal int GetFocusedTaskRowIndex()
        {
            Task task = (Task)tasksGridView.GetFocusedRow();
            int row = task != null ? GetRowIndexOfTask(task) : -1;
            return row;
        }

        internal Task GetFocusedTask()
        {
            return (Task)tasksGridView.GetFocusedRow();
        }

        /// <summary>
        /// Part of ITaskSelection; never returns null, and the tasks follow the order of
        /// GetSelectedRows.
        /// </summary>
        public Task[] GetSelectedTasks()
        {
            int[] selectedRows = tasksGridView.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                return new Task[0];
            }

            List<Task> tasks = GetTasksForRows(selectedRows);
            return tasks.ToArray();
        }

        #endregion

        #region Settings

        /// <summary>
        /// Applied once on the first TabEnter; SaveSettings writes the same two values back and
        /// persists them.
        /// </summary>
        private void ApplyRowHeightSettings()
        {
            tasksGridView.RowHeight = Settings.Default.TasksTableRowHeight;
            tasksGridView.OptionsView.RowAutoHeight = Settings.Default.TasksTableRowAutoHeight;
        }

        public void SaveSettings()
        {
            Settings.Default.TasksTableRowHeight = tasksGridView.RowHeight;
            Settings.Default.TasksTableRowAutoHeight = tasksGridView.OptionsView.RowAutoHeight;
            Settings.Default.Save();
        }

        #endregion

        /// <summary>
        /// Disposing the designer container also disposes the popup menus and dock manager created
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the ribbon, popup menus, status bar and the dock panel that hosts the date
        /// navigator. Navigation, grouping and customize items get click handlers here; the add,
        /// edit, delete and mark-done items do not, since BindCommandHandler hands them to
        /// TaskCommandHandler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TasksXtraUserControl));
            this._ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this._searchBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this._searchRepositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._buttonFilterEditor = new DevExpress.XtraBars.BarButtonItem();
            this._buttonFirstTask = new DevExpress.XtraBars.BarButtonItem();
            this._buttonLastTask = new DevExpress.XtraBars.BarButtonItem();
            this._buttonToday = new DevExpress.XtraBars.BarButtonItem();
            this._subItemGrouping = new DevExpress.XtraBars.BarSubItem();
            this._buttonGrouping1 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonGrouping2 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonGrouping3 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonGrouping4 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonGrouping5 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonGrouping6 = new DevExpress.XtraBars.BarButtonItem();
            this._buttonNoGrouping = new DevExpress.XtraBars.BarButtonItem();
            this._buttonCustomizeHeaders = new DevExpress.XtraBars.BarButtonItem();
            this._buttonDeleteAllGroups = new DevExpress.XtraBars.BarButtonItem();
            this._buttonCollapseAllGroups = new DevExpress.XtraBars.BarButtonItem();
            this._buttonExpandAllGroups = new DevExpress.XtraBars.BarButtonItem();
            this._subItemCustomize = new DevExpress.XtraBars.BarSubItem();
            this._buttonCustomizeForm = new DevExpress.XtraBars.BarButtonItem();
            this._buttonResetGridLayout = new DevExpress.XtraBars.BarButtonItem();
            this._barButtonItemDatesFilter = new DevExpress.XtraBars.BarButtonItem();
            this._buttonAddTask = new DevExpress.XtraBars.BarButtonItem();
            this._popupMenuAddTask = new DevExpress.XtraBars.PopupMenu(this.components);
            this._menuItemAddTask1 = new DevExpress.XtraBars.BarButtonItem();
            this._menuItemAddTask2 = new DevExpress.XtraBars.BarButtonItem();
            this._menuItemEditTask = new DevExpress.XtraBars.BarButtonItem();
            this._buttonDeleteTask = new DevExpress.XtraBars.BarButtonItem();
            this._buttonMarkAsDone = new DevExpress.XtraBars.BarButtonItem();
            this._buttonEditTask = new DevExpress.XtraBars.BarButtonItem();
            this._popupMenuEditTask = new DevExpress.XtraBars.PopupMenu(this.components);
            this._menuItemEditTask2 = new DevExpress.XtraBars.BarButtonItem();
            this._ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this._ribbonPageGroupTasks = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this._ribbonPageGroupNavigation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this._ribbonPageGroupView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this._ribbonPageGroupSearch = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this._statusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this._popupMenuEmptyGrid = new DevExpress.XtraBars.PopupMenu(this.components);
            this._dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this._dockPanelDateNavigator = new DevExpress.XtraBars.Docking.DockPanel();
            this._dockPanelDateNavigatorContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this._dateRangeXtraUserControl = new Polenter.DesktopReminder.Design.DateNavigating.DateNavigatorXtraUserControl();
            this._popupMenuGrid = new DevExpress.XtraBars.PopupMenu(this.components);
            this._taskListControl = new TaskListControl();
            ((System.ComponentModel.ISupportInitialize)(this._ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._searchRepositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuAddTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuEditTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuEmptyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dockManager)).BeginInit();
            this._dockPanelDateNavigator.SuspendLayout();
            this._dockPanelDateNavigatorContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _ribbonControl
            // 
            resources.ApplyResources(this._ribbonControl, StringTable.DecodeString(136));
            this._ribbonControl.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject(StringTable.DecodeString(3136)))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject(StringTable.DecodeString(3140)))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject(StringTable.DecodeString(3144))))});
            this._ribbonControl.ExpandCollapseItem.Id = 0;
            this._ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._ribbonControl.ExpandCollapseItem,
            this._searchBarEditItem,
            this._buttonFilterEditor,
            this._buttonFirstTask,
            this._buttonLastTask,
            this._buttonToday,
            this._subItemGrouping,
            this._buttonGrouping4,
            this._buttonGrouping5,
            this._buttonGrouping6,
            this._buttonGrouping1,
            this._buttonGrouping2,
            this._buttonCustomizeHeaders,
            this._buttonDeleteAllGroups,
            this._buttonCollapseAllGroups,
            this._buttonExpandAllGroups,
            this._subItemCustomize,
            this._buttonResetGridLayout,
            this._buttonNoGrouping,
            this._barButtonItemDatesFilter,
            this._buttonAddTask,
            this._menuItemEditTask,
            this._buttonDeleteTask,
            this._buttonMarkAsDone,
            this._buttonGrouping3,
            this._menuItemAddTask1,
            this._menuItemAddTask2,
            this._buttonEditTask,
            this._menuItemEditTask2,
            this._buttonCustomizeForm});
            this._ribbonControl.MaxItemId = 6;
            this._ribbonControl.Name = StringTable.DecodeString(136);
            this._ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this._ribbonPage});
            this._ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._searchRepositoryItemTextEdit});
            this._ribbonControl.StatusBar = this._statusBar;
            // 
            // _searchBarEditItem
            // 
            resources.ApplyResources(this._searchBarEditItem, StringTable.DecodeString(3148));
            this._searchBarEditItem.CategoryGuid = new System.Guid(StringTable.DecodeString(3152));
            this._searchBarEditItem.Edit = this._searchRepositoryItemTextEdit;
            this._searchBarEditItem.Id = 1;
            this._searchBarEditItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
            this._searchBarEditItem.Name = StringTable.DecodeString(3148);
            this._searchBarEditItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // _searchRepositoryItemTextEdit
            // 
            resources.ApplyResources(this._searchRepositoryItemTextEdit, StringTable.DecodeString(2800));
            this._searchRepositoryItemTextEdit.Name = StringTable.DecodeString(2800);
            // 
            // _buttonFilterEditor
            // 
            resources.ApplyResources(this._buttonFilterEditor, StringTable.DecodeString(3156));
            this._buttonFilterEditor.CategoryGuid = new System.Guid(StringTable.DecodeString(3152));
            this._buttonFilterEditor.Glyph = Glyphs.filter_16_16_32;
            this._buttonFilterEditor.Id = 2;
            this._buttonFilterEditor.LargeGlyph = Glyphs.filter_32_32_32;
            this._buttonFilterEditor.Name = StringTable.DecodeString(3156);
            this._buttonFilterEditor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this._buttonFilterEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuShowFilterEditor);
            // 
            // _buttonFirstTask
            // 
            resources.ApplyResources(this._buttonFirstTask, StringTable.DecodeString(3160));
            this._buttonFirstTask.CategoryGuid = new System.Guid(StringTable.DecodeString(3164));
            this._buttonFirstTask.Glyph = Glyphs.nav_blue_up_16_16_32;
            this._buttonFirstTask.Id = 3;
            this._buttonFirstTask.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Home);
            this._buttonFirstTask.LargeGlyph = Glyphs.nav_blue_up_32_32_32;
            this._buttonFirstTask.Name = StringTable.DecodeString(3160);
            this._buttonFirstTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this._buttonFirstTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuMarkFirstTask);
            // 
            // _buttonLastTask
            // 
            resources.ApplyResources(this._buttonLastTask, StringTable.DecodeString(3168));
            this._buttonLastTask.CategoryGuid = new System.Guid(StringTable.DecodeString(3164));
            this._buttonLastTask.Glyph = Glyphs.nav_blue_down_16_16_32;
            this._buttonLastTask.Id = 4;
            this._buttonLastTask.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.End);
            this._buttonLastTask.LargeGlyph = Glyphs.nav_blue_down_32_32_32;
            this._buttonLastTask.Name = StringTable.DecodeString(3168);
            this._buttonLastTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this._buttonLastTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuMarkLastTask);
            // 
            // _buttonToday
            // 
            resources.ApplyResources(this._buttonToday, StringTable.DecodeString(3172));
            this._buttonToday.CategoryGuid = new System.Guid(StringTable.DecodeString(3164));
            this._buttonToday.Glyph = Glyphs.home_16_16_32;
            this._buttonToday.Id = 5;
            this._buttonToday.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H));
            this._buttonToday.LargeGlyph = Glyphs.home_32_32_32;
            this._buttonToday.Name = StringTable.DecodeString(3172);
            this._buttonToday.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this._buttonToday.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuMarkToday);
            // 
            // _subItemGrouping
            // 
            resources.ApplyResources(this._subItemGrouping, StringTable.DecodeString(3176));
            this._subItemGrouping.Glyph = Glyphs.tree_16_16_32;
            this._subItemGrouping.Id = 6;
            this._subItemGrouping.LargeGlyph = Glyphs.tree_32_32_32;
            this._subItemGrouping.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping1),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping2),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping3),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping4),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping5),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonGrouping6),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonNoGrouping, true)});
            this._subItemGrouping.Name = StringTable.DecodeString(3176);
            // 
            // _buttonGrouping1
            // 
            resources.ApplyResources(this._buttonGrouping1, StringTable.DecodeString(3180));
            this._buttonGrouping1.Id = 10;
            this._buttonGrouping1.Name = StringTable.DecodeString(3180);
            this._buttonGrouping1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption1);
            // 
            // _buttonGrouping2
            // 
            resources.ApplyResources(this._buttonGrouping2, StringTable.DecodeString(3184));
            this._buttonGrouping2.Id = 11;
            this._buttonGrouping2.Name = StringTable.DecodeString(3184);
            this._buttonGrouping2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption2);
            // 
            // _buttonGrouping3
            // 
            resources.ApplyResources(this._buttonGrouping3, StringTable.DecodeString(3188));
            this._buttonGrouping3.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonGrouping3.Id = 26;
            this._buttonGrouping3.Name = StringTable.DecodeString(3188);
            this._buttonGrouping3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption3);
            // 
            // _buttonGrouping4
            // 
            resources.ApplyResources(this._buttonGrouping4, StringTable.DecodeString(3192));
            this._buttonGrouping4.Id = 7;
            this._buttonGrouping4.Name = StringTable.DecodeString(3192);
            this._buttonGrouping4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption4);
            // 
            // _buttonGrouping5
            // 
            resources.ApplyResources(this._buttonGrouping5, StringTable.DecodeString(3196));
            this._buttonGrouping5.Id = 8;
            this._buttonGrouping5.Name = StringTable.DecodeString(3196);
            this._buttonGrouping5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption5);
            // 
            // _buttonGrouping6
            // 
            resources.ApplyResources(this._buttonGrouping6, StringTable.DecodeString(3200));
            this._buttonGrouping6.Id = 9;
            this._buttonGrouping6.Name = StringTable.DecodeString(3200);
            this._buttonGrouping6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuGroupingOption6);
            // 
            // _buttonNoGrouping
            // 
            resources.ApplyResources(this._buttonNoGrouping, StringTable.DecodeString(3204));
            this._buttonNoGrouping.Id = 20;
            this._buttonNoGrouping.Name = StringTable.DecodeString(3204);
            this._buttonNoGrouping.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuNoGrouping);
            // 
            // _buttonCustomizeHeaders
            // 
            this._buttonCustomizeHeaders.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this._buttonCustomizeHeaders, StringTable.DecodeString(3208));
            this._buttonCustomizeHeaders.Id = 12;
            this._buttonCustomizeHeaders.Name = StringTable.DecodeString(3208);
            this._buttonCustomizeHeaders.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuShowCustomization);
            // 
            // _buttonDeleteAllGroups
            // 
            resources.ApplyResources(this._buttonDeleteAllGroups, StringTable.DecodeString(3212));
            this._buttonDeleteAllGroups.Glyph = Glyphs.tree_delete_16_16_32;
            this._buttonDeleteAllGroups.Id = 14;
            this._buttonDeleteAllGroups.LargeGlyph = Glyphs.tree_delete_32_32_32;
            this._buttonDeleteAllGroups.Name = StringTable.DecodeString(3212);
            this._buttonDeleteAllGroups.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this._buttonDeleteAllGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuDeleteAllGroups);
            // 
            // _buttonCollapseAllGroups
            // 
            resources.ApplyResources(this._buttonCollapseAllGroups, StringTable.DecodeString(3216));
            this._buttonCollapseAllGroups.Glyph = Glyphs.tree_collapse_16_16_32;
            this._buttonCollapseAllGroups.Id = 15;
            this._buttonCollapseAllGroups.LargeGlyph = Glyphs.tree_collapse_32_32_32;
            this._buttonCollapseAllGroups.Name = StringTable.DecodeString(3216);
            this._buttonCollapseAllGroups.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this._buttonCollapseAllGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuCollapseAllGroups);
            // 
            // _buttonExpandAllGroups
            // 
            resources.ApplyResources(this._buttonExpandAllGroups, StringTable.DecodeString(3220));
            this._buttonExpandAllGroups.Glyph = Glyphs.tree_expand_16_16_32;
            this._buttonExpandAllGroups.Id = 16;
            this._buttonExpandAllGroups.LargeGlyph = Glyphs.tree_expand_32_32_32;
            this._buttonExpandAllGroups.Name = StringTable.DecodeString(3220);
            this._buttonExpandAllGroups.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this._buttonExpandAllGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenueMenuExpandAllGroups);
            // 
            // _subItemCustomize
            // 
            resources.ApplyResources(this._subItemCustomize, StringTable.DecodeString(3224));
            this._subItemCustomize.Glyph = Glyphs.view_details_16_16_32;
            this._subItemCustomize.Id = 17;
            this._subItemCustomize.LargeGlyph = Glyphs.view_details_32_32_32;
            this._subItemCustomize.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonCustomizeHeaders),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonCustomizeForm),
            new DevExpress.XtraBars.LinkPersistInfo(this._buttonResetGridLayout, true)});
            this._subItemCustomize.Name = StringTable.DecodeString(3224);
            // 
            // _buttonCustomizeForm
            // 
            this._buttonCustomizeForm.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this._buttonCustomizeForm, StringTable.DecodeString(3228));
            this._buttonCustomizeForm.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonCustomizeForm.Id = 5;
            this._buttonCustomizeForm.Name = StringTable.DecodeString(3228);
            this._buttonCustomizeForm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuShowCustomizeForm);
            // 
            // _buttonResetGridLayout
            // 
            resources.ApplyResources(this._buttonResetGridLayout, StringTable.DecodeString(3232));
            this._buttonResetGridLayout.Id = 19;
            this._buttonResetGridLayout.Name = StringTable.DecodeString(3232);
            this._buttonResetGridLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReaOnMenuResetGridLayout);
            // 
            // _barButtonItemDatesFilter
            // 
            resources.ApplyResources(this._barButtonItemDatesFilter, StringTable.DecodeString(2876));
            this._barButtonItemDatesFilter.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._barButtonItemDatesFilter.Glyph = Glyphs.filter_delete_16_16_32;
            this._barButtonItemDatesFilter.Id = 21;
            this._barButtonItemDatesFilter.Name = StringTable.DecodeString(2876);
            this._barButtonItemDatesFilter.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // _buttonAddTask
            // 
            this._buttonAddTask.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this._buttonAddTask, StringTable.DecodeString(176));
            this._buttonAddTask.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonAddTask.DropDownControl = this._popupMenuAddTask;
            this._buttonAddTask.Id = 22;
            this._buttonAddTask.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Insert);
            this._buttonAddTask.LargeGlyph = Glyphs.document_add2_32_32_32;
            this._buttonAddTask.Name = StringTable.DecodeString(176);
            this._buttonAddTask.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // _popupMenuAddTask
            // 
            this._popupMenuAddTask.ItemLinks.Add(this._menuItemAddTask1);
            this._popupMenuAddTask.ItemLinks.Add(this._menuItemAddTask2);
            this._popupMenuAddTask.Name = StringTable.DecodeString(184);
            this._popupMenuAddTask.Ribbon = this._ribbonControl;
            // 
            // _menuItemAddTask1
            // 
            resources.ApplyResources(this._menuItemAddTask1, StringTable.DecodeString(188));
            this._menuItemAddTask1.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._menuItemAddTask1.Id = 1;
            this._menuItemAddTask1.Name = StringTable.DecodeString(188);
            // 
            // _menuItemAddTask2
            // 
            resources.ApplyResources(this._menuItemAddTask2, StringTable.DecodeString(192));
            this._menuItemAddTask2.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._menuItemAddTask2.Id = 2;
            this._menuItemAddTask2.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert));
            this._menuItemAddTask2.Name = StringTable.DecodeString(192);
            // 
            // _menuItemEditTask
            // 
            resources.ApplyResources(this._menuItemEditTask, StringTable.DecodeString(196));
            this._menuItemEditTask.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._menuItemEditTask.Glyph = Glyphs.document_edit_16_16_32;
            this._menuItemEditTask.Id = 23;
            this._menuItemEditTask.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Space);
            this._menuItemEditTask.Name = StringTable.DecodeString(196);
            this._menuItemEditTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // _buttonDeleteTask
            // 
            resources.ApplyResources(this._buttonDeleteTask, StringTable.DecodeString(200));
            this._buttonDeleteTask.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonDeleteTask.Glyph = Glyphs.delete_16_16_32;
            this._buttonDeleteTask.Id = 24;
            this._buttonDeleteTask.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Delete));
            this._buttonDeleteTask.Name = StringTable.DecodeString(200);
            this._buttonDeleteTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // _buttonMarkAsDone
            // 
            resources.ApplyResources(this._buttonMarkAsDone, StringTable.DecodeString(204));
            this._buttonMarkAsDone.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonMarkAsDone.Id = 25;
            this._buttonMarkAsDone.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F2);
            this._buttonMarkAsDone.LargeGlyph = Glyphs.clock_ok_32_32_32;
            this._buttonMarkAsDone.Name = StringTable.DecodeString(204);
            this._buttonMarkAsDone.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // _buttonEditTask
            // 
            this._buttonEditTask.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this._buttonEditTask, StringTable.DecodeString(3236));
            this._buttonEditTask.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._buttonEditTask.DropDownControl = this._popupMenuEditTask;
            this._buttonEditTask.Glyph = Glyphs.document_edit_16_16_32;
            this._buttonEditTask.Id = 3;
            this._buttonEditTask.Name = StringTable.DecodeString(3236);
            this._buttonEditTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // _popupMenuEditTask
            // 
            this._popupMenuEditTask.ItemLinks.Add(this._menuItemEditTask);
            this._popupMenuEditTask.ItemLinks.Add(this._menuItemEditTask2);
            this._popupMenuEditTask.Name = StringTable.DecodeString(212);
            this._popupMenuEditTask.Ribbon = this._ribbonControl;
            // 
            // _menuItemEditTask2
            // 
            resources.ApplyResources(this._menuItemEditTask2, StringTable.DecodeString(216));
            this._menuItemEditTask2.CategoryGuid = new System.Guid(StringTable.DecodeString(180));
            this._menuItemEditTask2.Id = 4;
            this._menuItemEditTask2.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space));
            this._menuItemEditTask2.Name = StringTable.DecodeString(216);
            this._menuItemEditTask2.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // _ribbonPage
            // 
            this._ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this._ribbonPageGroupTasks,
            this._ribbonPageGroupNavigation,
            this._ribbonPageGroupView,
            this._ribbonPageGroupSearch});
            this._ribbonPage.Name = StringTable.DecodeString(220);
            resources.ApplyResources(this._ribbonPage, StringTable.DecodeString(220));
            // 
            // _ribbonPageGroupTasks
            // 
            this._ribbonPageGroupTasks.ItemLinks.Add(this._buttonAddTask);
            this._ribbonPageGroupTasks.ItemLinks.Add(this._buttonEditTask);
            this._ribbonPageGroupTasks.ItemLinks.Add(this._buttonDeleteTask);
            this._ribbonPageGroupTasks.ItemLinks.Add(this._buttonMarkAsDone, true);
            this._ribbonPageGroupTasks.Name = StringTable.DecodeString(224);
            resources.ApplyResources(this._ribbonPageGroupTasks, StringTable.DecodeString(224));
            // 
            // _ribbonPageGroupNavigation
            // 
            this._ribbonPageGroupNavigation.ItemLinks.Add(this._buttonToday);
            this._ribbonPageGroupNavigation.ItemLinks.Add(this._buttonFirstTask);
            this._ribbonPageGroupNavigation.ItemLinks.Add(this._buttonLastTask);
            this._ribbonPageGroupNavigation.Name = StringTable.DecodeString(3240);
            resources.ApplyResources(this._ribbonPageGroupNavigation, StringTable.DecodeString(3240));
            // 
            // _ribbonPageGroupView
            // 
            this._ribbonPageGroupView.ItemLinks.Add(this._subItemGrouping);
            this._ribbonPageGroupView.ItemLinks.Add(this._buttonDeleteAllGroups);
            this._ribbonPageGroupView.ItemLinks.Add(this._buttonExpandAllGroups);
            this._ribbonPageGroupView.ItemLinks.Add(this._buttonCollapseAllGroups);
            this._ribbonPageGroupView.ItemLinks.Add(this._subItemCustomize, true);
            this._ribbonPageGroupView.Name = StringTable.DecodeString(3244);
            resources.ApplyResources(this._ribbonPageGroupView, StringTable.DecodeString(3244));
            // 
            // _ribbonPageGroupSearch
            // 
            this._ribbonPageGroupSearch.ItemLinks.Add(this._searchBarEditItem);
            this._ribbonPageGroupSearch.ItemLinks.Add(this._barButtonItemDatesFilter);
            this._ribbonPageGroupSearch.Name = StringTable.DecodeString(2820);
            resources.ApplyResources(this._ribbonPageGroupSearch, StringTable.DecodeString(2820));
            // 
            // _statusBar
            // 
            resources.ApplyResources(this._statusBar, StringTable.DecodeString(236));
            this._statusBar.Name = StringTable.DecodeString(236);
            this._statusBar.Ribbon = this._ribbonControl;
            // 
            // _popupMenuEmptyGrid
            // 
            this._popupMenuEmptyGrid.ItemLinks.Add(this._buttonAddTask);
            this._popupMenuEmptyGrid.Name = StringTable.DecodeString(2896);
            this._popupMenuEmptyGrid.Ribbon = this._ribbonControl;
            // 
            // _dockManager
            // 
            this._dockManager.Form = this;
            this._dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this._dockPanelDateNavigator});
            this._dockManager.TopZIndexControls.AddRange(new string[] {
            StringTable.DecodeString(244),
            StringTable.DecodeString(248),
            StringTable.DecodeString(252),
            StringTable.DecodeString(256),
            StringTable.DecodeString(260),
            StringTable.DecodeString(264),
            StringTable.DecodeString(268)});
            // 
            // _dockPanelDateNavigator
            // 
            this._dockPanelDateNavigator.Controls.Add(this._dockPanelDateNavigatorContainer);
            this._dockPanelDateNavigator.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this._dockPanelDateNavigator.ID = new System.Guid(StringTable.DecodeString(3248));
            resources.ApplyResources(this._dockPanelDateNavigator, StringTable.DecodeString(276));
            this._dockPanelDateNavigator.Name = StringTable.DecodeString(276);
            this._dockPanelDateNavigator.OriginalSize = new System.Drawing.Size(200, 170);
            // 
            // _dockPanelDateNavigatorContainer
            // 
            this._dockPanelDateNavigatorContainer.Controls.Add(this._dateRangeXtraUserControl);
            resources.ApplyResources(this._dockPanelDateNavigatorContainer, StringTable.DecodeString(280));
            this._dockPanelDateNavigatorContainer.Name = StringTable.DecodeString(280);
            // 
            // _dateRangeXtraUserControl
            // 
            resources.ApplyResources(this._dateRangeXtraUserControl, StringTable.DecodeString(284));
            this._dateRangeXtraUserControl.Name = StringTable.DecodeString(284);
            // 
            // _popupMenuGrid
            // 
            this._popupMenuGrid.ItemLinks.Add(this._buttonAddTask);
            this._popupMenuGrid.ItemLinks.Add(this._buttonEditTask);
            this._popupMenuGrid.ItemLinks.Add(this._buttonDeleteTask);
            this._popupMenuGrid.ItemLinks.Add(this._buttonMarkAsDone);
            this._popupMenuGrid.Name = StringTable.DecodeString(3252);
            this._popupMenuGrid.Ribbon = this._ribbonControl;
            // 
            // _taskListControl
            // 
            resources.ApplyResources(this._taskListControl, StringTable.DecodeString(3256));
            this._taskListControl.Name = StringTable.DecodeString(3256);
            // 
            // TasksXtraUserControl
            // 
            resources.ApplyResources(this, StringTable.DecodeString(48));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._taskListControl);
            this.Controls.Add(this._dockPanelDateNavigator);
            this.Controls.Add(this._statusBar);
            this.Controls.Add(this._ribbonControl);
            this.Name = StringTable.DecodeString(3260);
            ((System.ComponentModel.ISupportInitialize)(this._ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._searchRepositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuAddTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuEditTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuEmptyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dockManager)).EndInit();
            this._dockPanelDateNavigator.ResumeLayout(false);
            this._dockPanelDateNavigatorContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._popupMenuGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl _ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage _ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup _ribbonPageGroupNavigation;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar _statusBar;
        private DevExpress.XtraBars.BarEditItem _searchBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _searchRepositoryItemTextEdit;
        private DevExpress.XtraBars.BarButtonItem _buttonFilterEditor;
        private DevExpress.XtraBars.BarButtonItem _buttonFirstTask;
        private DevExpress.XtraBars.BarButtonItem _buttonLastTask;
        private DevExpress.XtraBars.BarButtonItem _buttonToday;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup _ribbonPageGroupSearch;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup _ribbonPageGroupView;
        private DevExpress.XtraBars.BarSubItem _subItemGrouping;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping1;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping2;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping4;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping5;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping6;
        private DevExpress.XtraBars.BarButtonItem _buttonCustomizeHeaders;
        private DevExpress.XtraBars.BarButtonItem _buttonDeleteAllGroups;
        private DevExpress.XtraBars.BarButtonItem _buttonCollapseAllGroups;
        private DevExpress.XtraBars.BarButtonItem _buttonExpandAllGroups;
        private DevExpress.XtraBars.BarSubItem _subItemCustomize;
        private DevExpress.XtraBars.BarButtonItem _buttonResetGridLayout;
        private DevExpress.XtraBars.BarButtonItem _buttonNoGrouping;
        private DevExpress.XtraBars.BarButtonItem _barButtonItemDatesFilter;
        private DevExpress.XtraBars.BarButtonItem _buttonAddTask;
        private DevExpress.XtraBars.BarButtonItem _menuItemEditTask;
        private DevExpress.XtraBars.BarButtonItem _buttonDeleteTask;
        private DevExpress.XtraBars.BarButtonItem _buttonMarkAsDone;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup _ribbonPageGroupTasks;
        private DevExpress.XtraBars.Docking.DockManager _dockManager;
        private DevExpress.XtraBars.Docking.DockPanel _dockPanelDateNavigator;
        private DevExpress.XtraBars.Docking.ControlContainer _dockPanelDateNavigatorContainer;
        private Polenter.DesktopReminder.Design.DateNavigating.DateNavigatorXtraUserControl _dateRangeXtraUserControl;
        private DevExpress.XtraBars.BarButtonItem _buttonGrouping3;
        private DevExpress.XtraBars.PopupMenu _popupMenuGrid;
        private DevExpress.XtraBars.PopupMenu _popupMenuEmptyGrid;
        private DevExpress.XtraBars.PopupMenu _popupMenuAddTask;
        private DevExpress.XtraBars.BarButtonItem _menuItemAddTask1;
        private DevExpress.XtraBars.BarButtonItem _menuItemAddTask2;
        private DevExpress.XtraBars.BarButtonItem _buttonEditTask;
        private DevExpress.XtraBars.BarButtonItem _menuItemEditTask2;
        private DevExpress.XtraBars.PopupMenu _popupMenuEditTask;
        private DevExpress.XtraBars.BarButtonItem _buttonCustomizeForm;
        /// <summary>
        /// Owns the actual grid; tasksGridControl and tasksGridView are read from it.
        /// </summary>
        private TaskListControl _taskListControl;

        private partial class NoteMenuBuilder
        {
            /// <summary>
            /// Items created for the current popup, kept so the next rebuild can dispose them.
            /// </summary>
            private readonly List<BarButtonItem> _items;
            private readonly BarSubItem _subItem;
            [Service] private TaskCommandHandler _taskCommandHandler;
            [Service] private SyncManager _syncManager;

            /// <summary>
            /// Injects its own services and rebuilds the note submenu every time the grid popup is
            /// about to open.
            /// </summary>
            public NoteMenuBuilder(PopupMenu popupMenu, BarSubItem subItem)
            {
                _items = new List<BarButtonItem>();
                _subItem = subItem;
                AppServices.Instance.InjectServices(this);
                popupMenu.BeforePopup += ReaOnBeforePopup;
            }

            /// <summary>
            /// Clears links and disposes the items of the previous popup before building new ones.
            /// When there are no notes the submenu is hidden and the method returns; the finally
            /// block still calls EndUpdate to match BeginUpdate.
            /// </summary>
            private void ReaOnBeforePopup(object sender, CancelEventArgs e)
            {
                _subItem.BeginUpdate();
                _subItem.ClearLinks();
                DisposeItems();

                try
                {
                    if (_syncManager.GetNotes().Count == 0)
                    {
                        _subItem.Visibility = BarItemVisibility.Never;
                        return;
                    }

                    _subItem.Visibility = BarItemVisibility.Always;

                    foreach (Note note in _syncManager.GetNotes())
                    {
                        BarButtonItem item = new BarButtonItem(null, note.Title);
                        item.ItemClick += ReaOnNoteItemClick;
                        // The note Id is stored in Tag and read back as a string when the item is
                        // clicked.
                        item.Tag = note.Id;
                        _items.Add(item);
                        _subItem.AddItem(item);
                    }
                }
                finally
                {
                    _subItem.EndUpdate();
                }
            }

            private void ReaOnNoteItemClick(object sender, ItemClickEventArgs e)
            {
                // The Tag is cast back to the note Id string, and the note is applied to the
                // selected tasks inside a DisposableScope.
                string noteId = (string)e.Item.Tag;
                using (new DisposableScope())
                {
                    _taskCommandHandler.SetNoteForSelected(noteId);
                }
            }

            /// <summary>
            /// Disposes every item from the previous build and empties the list, so the next build
            /// starts from no items.
            /// </summary>
            private void DisposeItems()
            {
                foreach (BarButtonItem item in _items)
                {
                    item.Dispose();
                }
                _items.Clear();
            }
        }

        private partial class CategoryMenuBuilder
        {
            private readonly List<BarButtonItem> _items;
            private readonly BarSubItem _subItem;
            [Service] private TaskCommandHandler _taskCommandHandler;
            [Service] private SyncManager _syncManager;

            public CategoryMenuBuilder(PopupMenu popupMenu, BarSubItem subItem)
            {
                _items = new List<BarButtonItem>();
                _subItem = subItem;
                AppServices.Instance.InjectServices(this);
                popupMenu.BeforePopup += ReaOnBeforePopup;
            }

            /// <summary>
            /// Rebuilds the category submenu on each popup; with no categories the submenu stays
            /// visible but has no items. Each item carries its category Id in Tag and a color
            /// glyph.
            /// </summary>
            private void ReaOnBeforePopup(object sender, CancelEventArgs e)
            {
                _subItem.BeginUpdate();
                _subItem.ClearLinks();
                DisposeItems();

                foreach (Category category in _syncManager.GetCategories())
                {
                    BarButtonItem item = new BarButtonItem(null, category.DisplayName);
                    item.ItemClick += ReaOnCategoryItemClick;
                    item.Tag = category.Id;
                    item.Glyph = CreateColorGlyph(category.Color);
                    _items.Add(item);
                    _subItem.AddItem(item);
                }

                _subItem.EndUpdate();
            }

            /// <summary>
            /// Draws a 16x16 swatch: the rectangle is 15x15 because DrawRectangle draws one pixel
            /// past its width and height, which keeps the outline inside the bitmap.
            /// Color.FromArgb(int) takes alpha from the high byte, so a color value with alpha 0
            /// gives a transparent fill.
            /// </summary>
            private Image CreateColorGlyph(int color)
            {
                Bitmap bitmap = new Bitmap(16, 16);
                Graphics graphics = Graphics.FromImage(bitmap);
                Rectangle rectangle = new Rectangle(0, 0, bitmap.Width - 1, bitmap.Height - 1);
                SolidBrush brush = new SolidBrush(Color.FromArgb(color));
                graphics.FillRectangle(brush, rectangle);
                graphics.DrawRectangle(SystemPens.ControlText, rectangle);
                brush.Dispose();
                graphics.Dispose();
                return bitmap;
            }

            private void ReaOnCategoryItemClick(object sender, ItemClickEventArgs e)
            {
                // The Tag is unboxed as the int category Id set in ReaOnBeforePopup.
                int categoryId = (int)e.Item.Tag;
                using (new DisposableScope())
                {
                    _taskCommandHandler.SetLabelForSelected(categoryId);
                }
            }

            private void DisposeItems()
            {
                foreach (BarButtonItem item in _items)
                {
                    // Glyphs were created by CreateColorGlyph for these items, so each glyph is
                    // disposed along with its item.
                    item.Glyph.Dispose();
                    item.Dispose();
                }
                _items.Clear();
            }
        }
    }
}
