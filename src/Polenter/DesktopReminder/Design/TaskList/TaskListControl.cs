/*
 * Shows a list of Model.Task items in a grid. Callers bind tasks, focus or select rows by task id,
 * pick a grouping from a setting string, and save or restore the grid layout. OnLoad applies view
 * options and attaches handlers. These handlers turn label ids into names and colors through the
 * scheduler storage held by ae.SharedState, make the text of Today tasks bold, rewrite the
 * captions of status group rows and build tooltips. The layout persistence object is created on
 * first use and snapshots the layout at that moment, and ResetGridState returns to that snapshot.
 * Opening or closing the customization form raises TasksChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Grid;
using DateUtilities;
using DevExpress.XtraGrid.Views.Grid;
using GridLayout;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Strings;
using TaskScheduling;

namespace Polenter.DesktopReminder.Design.TaskList
{
	/// <summary>
	/// Kontrolka pokazuj¹ca zdarzenia zebrane z kalendarzy.
	/// </summary>
	public partial class TaskListControl : UserControl
	{
		/// <summary>
		/// Created lazily by GetLayoutPersistence; its buffer keeps the layout from the moment of
		/// creation as the reset point.
		/// </summary>
		private GridLayoutPersistence layoutPersistence;
		/// <summary>
		/// Non-null only while a form opened by ShowCustomizeForm is open; cleared from its Closed
		/// event.
		/// </summary>
		private CustomizeRowsXtraForm customizeForm;

		public TaskListControl()
		{
			InitializeComponent();
		}

		internal DevExpress.XtraGrid.GridControl GetTaskGrid()
		{
			return gridControl;
		}

		internal GridView GetGridView()
		{
			return gridView;
		}

		internal CustomSchedulerStorage GetSchedulerStorage()
		{
			// The cast throws if the shared scheduler view's storage is not a
			// CustomSchedulerStorage; every label lookup in the grid handlers goes through here.
			return (CustomSchedulerStorage)ae.SharedState.GetSchedulerView().Storage;
		}

		internal CustomizeRowsXtraForm GetCustomizeForm()
		{
			return customizeForm;
		}

		/// <summary>
		/// Every change of the field, open or close, raises TasksChanged.
		/// </summary>
		private void SetCustomizeForm(CustomizeRowsXtraForm value)
		{
			customizeForm = value;
			OnTasksChanged();
		}

		/// <summary>
		/// Pobiera aktualnie wyœwietlane zadania.
		/// </summary>
		internal IEnumerable<Model.Task> Tasks
		{
			get
			{
				// Null when no source is bound or the source is not an IEnumerable<Model.Task>;
				// callers check for that.
				var tasks = gridControl.DataSource as IEnumerable<Model.Task>;

				return tasks;
			}
		}

		internal event EventHandler TasksChanged;

		internal void ShowCustomizeForm(IWin32Window owner, GridView view)
		{
			// Only one form at a time; while one is open a second call does nothing.
			if (GetCustomizeForm() != null)
				return;

			// The owner must be a Control, or the cast throws.
			SetCustomizeForm(new CustomizeRowsXtraForm(view, (Control)owner));
			GetCustomizeForm().Closed += OnCustomizeFormClosed;
			GetCustomizeForm().Show(owner);
		}

		/// <summary>
		/// Zamyka okienko zwi¹zane z personalizowaniem widoku.
		/// </summary>
		internal void CloseCustomizeForm()
		{
			if (GetCustomizeForm() == null)
				return;
			// The field is not cleared here but in OnCustomizeFormClosed, once the form raises
			// Closed.
			GetCustomizeForm().Close();
		}

		internal void TryRestoreLayout(string layoutName)
		{
			try
			{
				// On first use this snapshots the current layout into the buffer before the file
				// replaces it, so a later reset returns to the layout that was in place before
				// loading.
				GridLayoutPersistence persistence = GetLayoutPersistence();
				persistence.TryLoadFromFile(layoutName);
				// Reapplied after loading so the options and label sort mode set in code win over
				// what the file stored.
				ConfigureGridView();
				ConfigureSorting();
			}
			catch (Exception)
			{
				// Any exception while loading or configuring falls back to the buffered layout.
				ResetGridState();
			}
		}

		internal void SaveLayout(string layoutName)
		{
			GridLayoutPersistence persistence = GetLayoutPersistence();
			persistence.SaveFileSafely(layoutName);
		}

		internal void ResetGridState()
		{
			GridLayoutPersistence persistence = GetLayoutPersistence();
			// If the buffer cannot be loaded, nothing is reconfigured and an open customization
			// form is not refreshed.
			if (!persistence.TryLoadFromBuffer())
				return;

			ConfigureGridView();
			ConfigureSorting();

			// An open customization form is refreshed so it matches the reset layout.
			if (GetCustomizeForm() != null)
				GetCustomizeForm().RefreshEditors();
		}

		/// <summary>
		/// Ustawia wiersze widoczne na liœcie.
		/// </summary>
		internal void BindTasks(IEnumerable<Model.Task> tasks)
		{
			gridControl.BeginUpdate();
			// Tasks later reads this object back; a null or non-Task sequence makes Tasks return
			// null.
			gridControl.DataSource = tasks;
			gridControl.EndUpdate();
		}

		/// <summary>
		/// Przywraca widok z podanego strumienia.
		/// </summary>
		internal void RestoreLayoutFromStream2(Stream stream)
		{
			// Unlike TryRestoreLayout, the code options and label sorting are not reapplied
			// afterwards.
			gridView.RestoreLayoutFromStream(stream);
		}

		/// <summary>
		/// Grupuje wg podanych kolumn.
		/// </summary>
		internal void ApplyGroupingSetting(string grouping)
		{
			// Null, empty or whitespace clears all grouping; ApplyGrouping still turns the group
			// panel on.
			if (string.IsNullOrWhiteSpace(grouping))
			{
				ApplyGrouping(NoGrouping);
				return;
			}

			// Matches are exact, case-sensitive comparisons with TaskColumnNames, which are column
			// names such as "colStatus", not field names.
			switch (grouping)
			{
				case TaskColumnNames.Status:
					ApplyGrouping(GroupByStatus);
					return;

				case TaskColumnNames.LabelId:
					ApplyGrouping(GroupByLabel);
					return;

				case TaskColumnNames.Note:
					ApplyGrouping(GroupByNote);
					return;

				case TaskColumnNames.Year:
					ApplyGrouping(GroupByYear);
					return;
			}

			// Only the first two parts count, so "colYear,colMonth,colText" groups by year, then
			// month. A single unknown name or an unrecognised pair leaves the current grouping
			// untouched.
			string[] columnNames = StringExtensions.SplitTrimmed(grouping, new char[] { ',', ';' });
			if (columnNames.Length < 2)
				return;

			if ((columnNames[0] == TaskColumnNames.Year) && (columnNames[1] == TaskColumnNames.Month))
				ApplyGrouping(GroupByYearAndMonth);

			if ((columnNames[0] == TaskColumnNames.Year) && (columnNames[1] == TaskColumnNames.WeekNumber))
				ApplyGrouping(GroupByYearAndWeek);
		}

		/// <summary>
		/// Pobiera zaznaczony wiersz (jedyny).
		/// </summary>
		internal Model.Task GetFocusedTask()
		{
			// The as-cast yields null when the focused row holds no Model.Task.
			Model.Task focusedTask = gridView.GetFocusedRow() as Model.Task;

			return focusedTask;
		}

		/// <summary>
		/// Pobiera zaznaczone wiersze.
		/// </summary>
		internal Model.Task[] GetSelectedTasks()
		{
			int[] selRows = gridView.GetSelectedRows();
			// Each handle goes through a hard cast, so a row that is not a Model.Task throws.
			Model.Task[] selectedTasks = selRows.Select(GetTaskForRow).ToArray();

			return selectedTasks;
		}

		internal void FocusTaskById(string id)
		{
			// An unknown id gives int.MinValue, which is passed on to FocusRow unchanged.
			int rowHandle = FindRowHandle(id);

			GridViewExtensions.FocusRow(gridView, rowHandle);
		}

		internal void SelectTasks(params string[] ids)
		{
			// Cleared first, so null or empty ids leave nothing selected.
			gridView.ClearSelection();

			if ((ids == null) || (ids.Length == 0))
				return;

			// Ids matching the same row, such as "A1" and "a1", collapse to one handle. Every
			// unmatched id becomes int.MinValue, and these collapse to a single entry that is
			// still passed on.
			int[] rowHandles = ids
				.Select(FindRowHandle)
				.Distinct()
				.ToArray();

			GridViewExtensions.SelectRows(gridView, rowHandles);
		}

		/// <summary>
		/// Zwraca indeks wiersza zawieraj¹cego zadanie o podanym ID.
		/// </summary>
		internal int FindRowHandle(string id)
		{
			// int.MinValue is the not-found result, both here and after a scan with no match.
			if (id == null)
				return int.MinValue;

			Model.Task task;
			// Handles are scanned from 0 up to DataRowCount - 1, so when ids repeat, the first
			// match in the view's current order wins.
			for (int handle = 0; handle < gridView.DataRowCount; handle++)
			{
				task = gridView.GetRow(handle) as Model.Task;

				if (task == null)
					continue;

				if (StringComparer.CurrentCultureIgnoreCase.Equals(task.Id, id))
					return handle;
			}

			return int.MinValue;
		}

		/// <summary>
		/// Pobiera zadanie dla wskazanego wiersza.
		/// </summary>
		internal Model.Task GetTaskAtRow(int rowHandle)
		{
			// Hard cast: throws where GetFocusedTask would return null.
			Model.Task task = (Model.Task)gridView.GetRow(rowHandle);
			return task;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// In the designer no runtime setup runs, so no handler reaches the shared scheduler
			// storage.
			if (DesignMode)
				return;

			// Status items come first so the status column can map values to images; handlers are
			// attached last, after the view is configured.
			InitializeStatusItems();
			ConfigureGridView();
			ConfigureSorting();
			AttachEventHandlers();
		}

		private void AttachEventHandlers()
		{
			gridView.CustomColumnDisplayText += OnCustomColumnDisplayText;
			gridView.RowCellStyle += OnRowCellStyle;
			gridView.CustomDrawGroupRow += OnCustomDrawGroupRow;
			toolTipController.GetActiveObjectInfo += OnGetActiveObjectInfo;
		}

		private void InitializeStatusItems()
		{
			repositoryItemStatus.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
			// Each status maps to an image index in imageCollection: Future has none (-1), Urgent
			// 0, Today 1, Missed 2.
			repositoryItemStatus.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Model.TaskStatus.Future, -1));
			repositoryItemStatus.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Model.TaskStatus.Urgent, 0));
			repositoryItemStatus.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Model.TaskStatus.Today, 1));
			repositoryItemStatus.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Model.TaskStatus.Missed, 2));
		}

		private void ConfigureGridView()
		{
			gridView.BeginUpdate();
			try
			{
				gridControl.ToolTipController = toolTipController;

				gridView.BestFitMaxRowCount = -1;
				gridView.OptionsBehavior.AutoExpandAllGroups = true;
				gridView.OptionsBehavior.Editable = false;
				gridView.OptionsBehavior.KeepGroupExpandedOnSorting = true;
				gridView.OptionsBehavior.ReadOnly = true;
				gridView.OptionsCustomization.AllowQuickHideColumns = true;
				gridView.OptionsCustomization.AllowGroup = true;
				gridView.OptionsCustomization.AllowFilter = false;
				gridView.OptionsSelection.MultiSelect = true;
				gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
				gridView.OptionsSelection.UseIndicatorForSelection = true;
				gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				gridView.OptionsView.ShowGroupedColumns = false;
				gridView.OptionsView.ShowGroupExpandCollapseButtons = true;
				// The panel shows only when grouping already exists, as after a layout load;
				// ApplyGrouping always turns it on.
				gridView.OptionsView.ShowGroupPanel = (gridView.GroupCount) > 0;
				gridView.OptionsView.ColumnAutoWidth = true;
				gridView.OptionsFind.AllowFindPanel = false;
				// The find panel is disabled, yet the columns it would search are still taken from
				// settings.
				gridView.OptionsFind.FindFilterColumns = Settings.Default.FindFilterTaskColumns;
				gridView.OptionsMenu.EnableGroupPanelMenu = true;
				gridView.OptionsPrint.ExpandAllGroups = false;
				gridView.OptionsLayout.StoreDataSettings = true;
			}
			finally
			{
				gridView.EndUpdate();
			}
		}

		private void ConfigureSorting()
		{
			// Label cells display names built in OnCustomColumnDisplayText, so sorting by display
			// text orders labels by name rather than by numeric id.
			colLabelId.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
		}

		private GridLayoutPersistence GetLayoutPersistence()
		{
			if (layoutPersistence == null)
			{
				layoutPersistence = new GridLayoutPersistence(gridView);
				// This snapshot is taken once and never refreshed; ResetGridState always returns
				// to it.
				layoutPersistence.SaveToBuffer();
			}

			return layoutPersistence;
		}

		private void OnCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column == colLabelId)
			{
				if (e.Value == null)
					return;

				// The id is mapped to a label index by the storage, then to a name; an empty cell
				// keeps its default text.
				int labelId = (int)e.Value;
				CustomSchedulerStorage storage = GetSchedulerStorage();
				int labelIndex = storage.GetLabelIndexForCategory(labelId);
				e.DisplayText = TaskScheduleHelpers.GetLabelDisplayName(labelIndex, storage.Appointments.Labels);
			}

			if (e.Column != colText)
				return;

			if (Tasks == null)
				return;
			// ListSourceRowIndex is the position in the data source, not in the sorted view. For
			// example, with three tasks sorted in reverse, the top visible row carries index 2, so
			// the bound sequence is indexed rather than the view.
			var tasks = Tasks.ToArray();
			var task = tasks[e.ListSourceRowIndex];

			if (task != null)
				e.DisplayText = TaskScheduleHelpers.GetFormattedTaskText(task, false);
		}

		private void OnRowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			if (e.Column == colLabelId)
			{
				int labelId = (int)e.CellValue;
				// Id 0 keeps the default back color; any other id takes the color of its label
				// found through the storage.
				if (labelId == 0)
					return;

				CustomSchedulerStorage storage = GetSchedulerStorage();
				int labelIndex = storage.GetLabelIndexForCategory(labelId);
				DevExpress.XtraScheduler.AppointmentLabel label = TaskScheduleHelpers.GetLabelAt(labelIndex, storage.Appointments.Labels);
				e.Appearance.BackColor = label.Color;
			}

			if (e.Column != colText)
				return;

			Model.Task task = gridView.GetRow(e.RowHandle) as Model.Task;
			if (task == null)
				return;

			// Only Today tasks get bold text; the new font is built from the cell's current font.
			if (task.Context_Status == Model.TaskStatus.Today)
			{
				e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
			}
		}

		private void OnCustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			GridView view = sender as GridView;

			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo group = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
			// Only status group rows are rewritten, to "caption: status text".
			if (group.Column != colStatus)
				return;

			Model.TaskStatus status = (Model.TaskStatus)view.GetGroupRowValue(e.RowHandle, group.Column);
			string statusText = TaskScheduleHelpers.GetTaskStatusText(status);

			group.GroupText = string.Format("{0}: {1}", group.Column.Caption, statusText);
		}

		private void OnGetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Tooltips appear only over grid cells. Status, scheduled and label cells get
			// column-specific text.
			if (e.SelectedControl != gridControl)
				return;

			DevExpress.Utils.ToolTipControlInfo info = null;
			GridView view = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
			if (view == null)
				return;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = view.CalcHitInfo(e.ControlMousePosition);
			if (gridHitInfo.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
				return;
			if (gridHitInfo.Column == colStatus)
			{
				Model.Task taskStatus = view.GetRow(gridHitInfo.RowHandle) as Model.Task;
				if (taskStatus != null)
					info = new DevExpress.Utils.ToolTipControlInfo(taskStatus, TaskScheduleHelpers.GetTaskStatusText(taskStatus.Context_Status));
			}
			else if (gridHitInfo.Column == colScheduled)
			{
				Model.Task taskScheduled = view.GetRow(gridHitInfo.RowHandle) as Model.Task;
				if (taskScheduled != null)
					info = new DevExpress.Utils.ToolTipControlInfo(taskScheduled, TaskScheduleHelpers.GetScheduleSummary(taskScheduled));
			}
			else if (gridHitInfo.Column == colLabelId)
			{
				Model.Task taskLabel = view.GetRow(gridHitInfo.RowHandle) as Model.Task;
				if (taskLabel != null)
				{
					int labelIndex = GetSchedulerStorage().GetLabelIndexForCategory(taskLabel.LabelId);
					string labelName = TaskScheduleHelpers.GetLabelDisplayName(labelIndex, GetSchedulerStorage().Appointments.Labels);
					info = new DevExpress.Utils.ToolTipControlInfo(taskLabel, labelName);
				}
			}

			// Any other cell, or one of those three whose row holds no Task, gets the task text
			// with its described start time and a hand icon.
			if (info == null)
			{
				Model.Task task = view.GetRow(gridHitInfo.RowHandle) as Model.Task;
				if (task != null)
					info = new DevExpress.Utils.ToolTipControlInfo(task, TaskScheduleHelpers.GetTaskText(task), DateHelper.DescribeDate(task.StartTime, true, true), DevExpress.Utils.ToolTipIconType.Hand);
			}

			// Leaving e.Info untouched means no tooltip from this handler.
			if (info != null)
				e.Info = info;
		}

		private void OnCustomizeFormClosed(object sender, EventArgs e)
		{
			// Clearing the field lets ShowCustomizeForm open a new form and raises TasksChanged.
			SetCustomizeForm(null);
		}

		private void ApplyGrouping(MethodInvoker groupAction)
		{
			gridView.BeginUpdate();
			// Existing grouping is always cleared, so each choice replaces the grouping rather
			// than adding to it.
			gridView.ClearGrouping();
			// wyœwietlaj zawsze panel, bo przyda siê do grupowania
			gridView.OptionsView.ShowGroupPanel = true;
			// Runs inside one update. The order of Group calls sets nesting: Year is outer, Month
			// or Week inner.
			groupAction();
			gridView.EndUpdate();
		}

		private void OnTasksChanged()
		{
			EventHandler handler = TasksChanged;
			// The sender is null, not this control.
			if (handler != null)
				handler(null, EventArgs.Empty);
		}

		/// <summary>
		/// Used for an empty setting so that only the clearing and the panel display happen.
		/// </summary>
		private static void NoGrouping()
		{
		}

		private void GroupByStatus()
		{
			colStatus.Group();
		}

		private void GroupByLabel()
		{
			colLabelId.Group();
		}

		private void GroupByNote()
		{
			colNote.Group();
		}

		private void GroupByYear()
		{
			colYear.Group();
		}

		private void GroupByYearAndMonth()
		{
			colYear.Group();
			colMonth.Group();
		}

		private void GroupByYearAndWeek()
		{
			colYear.Group();
			colWeekNumber.Group();
		}

		private Model.Task GetTaskForRow(int rowHandle)
		{
			return (Model.Task)gridView.GetRow(rowHandle);
		}

		/// <summary>
		/// Values equal the designer column names; ApplyGroupingSetting matches against them. Month
		/// and WeekNumber are recognised only as the second item after Year.
		/// </summary>
		internal static class TaskColumnNames
		{
			public const string Status = "colStatus";
			public const string StartDayOfWeek = "colStartDayOfWeek";
			public const string StartDate = "colStartDate";
			public const string WeekNumber = "colWeekNumber";
			public const string StartTimeOfDay = "colStartTimeOfDay";
			public const string Text = "colText";
			public const string TimeToStartTask = "colTimeToStartTask";
			public const string LabelId = "colLabelId";
			public const string Scheduled = "colScheduled";
			public const string Note = "colNote";
			public const string Year = "colYear";
			public const string Month = "colMonth";
		}
	}
}
