namespace Polenter.DesktopReminder.Design.TaskList
{
	partial class TaskListControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn colStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colStartDayOfWeek;
		private DevExpress.XtraGrid.Columns.GridColumn colStartDate;
		private DevExpress.XtraGrid.Columns.GridColumn colWeekNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colStartTimeOfDay;
		private DevExpress.XtraGrid.Columns.GridColumn colText;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemNote;
		private DevExpress.XtraGrid.Columns.GridColumn colTimeToStartTask;
		private DevExpress.XtraGrid.Columns.GridColumn colLabelId;
		private DevExpress.XtraGrid.Columns.GridColumn colScheduled;
		private DevExpress.XtraGrid.Columns.GridColumn colNote;
		private DevExpress.XtraGrid.Columns.GridColumn colYear;
		private DevExpress.XtraGrid.Columns.GridColumn colMonth;
		private DevExpress.Utils.ImageCollection imageCollection;
		private DevExpress.Utils.ToolTipController toolTipController;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListControl));
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.colStartDayOfWeek = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colWeekNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStartTimeOfDay = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemNote = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.colTimeToStartTask = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLabelId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colScheduled = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNote = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colYear = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMonth = new DevExpress.XtraGrid.Columns.GridColumn();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemNote)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			resources.ApplyResources(this.gridControl, "gridControl");
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemStatus,
            this.repositoryItemNote});
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStatus,
            this.colStartDayOfWeek,
            this.colStartDate,
            this.colWeekNumber,
            this.colStartTimeOfDay,
            this.colText,
            this.colTimeToStartTask,
            this.colLabelId,
            this.colScheduled,
            this.colNote,
            this.colYear,
            this.colMonth});
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowRowSizing = true;
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStatus, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStartDate, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// colStatus
			// 
			resources.ApplyResources(this.colStatus, "colStatus");
			this.colStatus.ColumnEdit = this.repositoryItemStatus;
			this.colStatus.FieldName = "Context_Status";
			this.colStatus.FieldNameSortGroup = "Context_Status";
			this.colStatus.MaxWidth = 60;
			this.colStatus.Name = "colStatus";
			this.colStatus.OptionsColumn.FixedWidth = true;
			this.colStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// repositoryItemStatus
			// 
			resources.ApplyResources(this.repositoryItemStatus, "repositoryItemStatus");
			this.repositoryItemStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemStatus.Buttons"))))});
			this.repositoryItemStatus.Name = "repositoryItemStatus";
			this.repositoryItemStatus.SmallImages = this.imageCollection;
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			this.imageCollection.InsertImage(global::Resources2.Glyphs.warning_16_16_32, "16x16.msgWarning.png", typeof(global::Resources2.Glyphs), 0);
			this.imageCollection.Images.SetKeyName(0, "16x16.msgWarning.png");
			this.imageCollection.InsertImage(global::Resources2.Glyphs.home_16_16_32, "16x16.home.png", typeof(global::Resources2.Glyphs), 1);
			this.imageCollection.Images.SetKeyName(1, "16x16.home.png");
			this.imageCollection.InsertImage(global::Resources2.Glyphs.fire_16_16_32, "16x16.funnel.png", typeof(global::Resources2.Glyphs), 2);
			this.imageCollection.Images.SetKeyName(2, "16x16.funnel.png");
			// 
			// colStartDayOfWeek
			// 
			resources.ApplyResources(this.colStartDayOfWeek, "colStartDayOfWeek");
			this.colStartDayOfWeek.FieldName = "DayOfWeekAsText";
			this.colStartDayOfWeek.FieldNameSortGroup = "DayOfWeek";
			this.colStartDayOfWeek.MaxWidth = 60;
			this.colStartDayOfWeek.MinWidth = 30;
			this.colStartDayOfWeek.Name = "colStartDayOfWeek";
			this.colStartDayOfWeek.OptionsColumn.ReadOnly = true;
			// 
			// colStartDate
			// 
			resources.ApplyResources(this.colStartDate, "colStartDate");
			this.colStartDate.FieldName = "StartTime";
			this.colStartDate.FieldNameSortGroup = "StartTime";
			this.colStartDate.MaxWidth = 100;
			this.colStartDate.MinWidth = 60;
			this.colStartDate.Name = "colStartDate";
			this.colStartDate.OptionsColumn.ReadOnly = true;
			// 
			// colWeekNumber
			// 
			this.colWeekNumber.AppearanceCell.Options.UseTextOptions = true;
			this.colWeekNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colWeekNumber, "colWeekNumber");
			this.colWeekNumber.FieldName = "WeekOfYear";
			this.colWeekNumber.MaxWidth = 60;
			this.colWeekNumber.Name = "colWeekNumber";
			this.colWeekNumber.OptionsColumn.ReadOnly = true;
			// 
			// colStartTimeOfDay
			// 
			resources.ApplyResources(this.colStartTimeOfDay, "colStartTimeOfDay");
			this.colStartTimeOfDay.FieldName = "TimeOfDayAsText";
			this.colStartTimeOfDay.FieldNameSortGroup = "TimeOfDay";
			this.colStartTimeOfDay.MaxWidth = 80;
			this.colStartTimeOfDay.MinWidth = 40;
			this.colStartTimeOfDay.Name = "colStartTimeOfDay";
			this.colStartTimeOfDay.OptionsColumn.ReadOnly = true;
			// 
			// colText
			// 
			resources.ApplyResources(this.colText, "colText");
			this.colText.ColumnEdit = this.repositoryItemNote;
			this.colText.FieldName = "Text";
			this.colText.MinWidth = 100;
			this.colText.Name = "colText";
			// 
			// repositoryItemNote
			// 
			this.repositoryItemNote.Appearance.Options.UseTextOptions = true;
			this.repositoryItemNote.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.repositoryItemNote.Name = "repositoryItemNote";
			// 
			// colTimeToStartTask
			// 
			resources.ApplyResources(this.colTimeToStartTask, "colTimeToStartTask");
			this.colTimeToStartTask.FieldName = "Context_TimeToStartTaskAsText";
			this.colTimeToStartTask.FieldNameSortGroup = "Context_TimeToStartTask";
			this.colTimeToStartTask.MaxWidth = 100;
			this.colTimeToStartTask.MinWidth = 60;
			this.colTimeToStartTask.Name = "colTimeToStartTask";
			// 
			// colLabelId
			// 
			this.colLabelId.AppearanceCell.Options.UseTextOptions = true;
			this.colLabelId.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colLabelId, "colLabelId");
			this.colLabelId.FieldName = "LabelId";
			this.colLabelId.MaxWidth = 200;
			this.colLabelId.MinWidth = 40;
			this.colLabelId.Name = "colLabelId";
			// 
			// colScheduled
			// 
			resources.ApplyResources(this.colScheduled, "colScheduled");
			this.colScheduled.FieldName = "Context_Scheduled";
			this.colScheduled.MaxWidth = 200;
			this.colScheduled.MinWidth = 80;
			this.colScheduled.Name = "colScheduled";
			// 
			// colNote
			// 
			resources.ApplyResources(this.colNote, "colNote");
			this.colNote.FieldName = "NoteTitle";
			this.colNote.Name = "colNote";
			// 
			// colYear
			// 
			resources.ApplyResources(this.colYear, "colYear");
			this.colYear.FieldName = "Year";
			this.colYear.MaxWidth = 60;
			this.colYear.Name = "colYear";
			// 
			// colMonth
			// 
			resources.ApplyResources(this.colMonth, "colMonth");
			this.colMonth.FieldName = "Month";
			this.colMonth.MaxWidth = 60;
			this.colMonth.Name = "colMonth";
			// 
			// TaskListControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControl);
			this.Name = "TaskListControl";
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemNote)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
