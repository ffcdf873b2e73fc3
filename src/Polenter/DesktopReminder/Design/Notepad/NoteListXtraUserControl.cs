/*
 * Shows notes in a read-only, multi-select grid and reports user actions to the hosting form as
 * events. Each Note is wrapped in a NoteRow, and an array of these becomes the BindingSource data.
 * Grid options and event handlers are set up once, on the first non-design load. Selection, focus
 * and find-filter helpers then read back from the same grid view and binding source. Without a
 * Licensed status, only the first five notes are listed.
 */
using System;
using ae;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Model;
using System.ComponentModel;
using Polenter.DesktopReminder.Properties;
using System.Windows.Forms;
using Licensing4;

namespace Polenter.DesktopReminder.Design.Notepad {

    public partial class NoteListXtraUserControl : XtraUserControl {

        /// <summary>
        /// Set on first load so view setup and event hooking run once; a second hook-up would raise
        /// every event twice.
        /// </summary>
        private Boolean _IsLoaded;

        private IContainer _Components;
        private GridControl _NotesGridControl;
        private GridView _NotesView;
        private BindingSource _NotesBindingSource;
        private GridColumn _TitleColumn;
        private GridColumn _LastModifiedColumn;
        private GridColumn _TaskCount;

        #region Events

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        internal event EventHandler SelectionChanged;
        internal event EventHandler CurrentNoteDoubleClick;

        #endregion

        #region Gets/Sets

        internal GridControl GetGridControl() {
            return _NotesGridControl;
        }
        #endregion

        #region Methods

        public NoteListXtraUserControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Skipped in the designer, where the grid setup and handlers are not wanted.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (!DesignMode) _Load();
        }

        private void _Load() {
            if (_IsLoaded) return;
            _IsLoaded = true;
            _SetupView();
            _SetupEvents();
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; so the view gets focus even when focusing the control
        /// itself returns false; true only if both succeed.
        /// </summary>
        internal Boolean FocusGrid() {
            return base.Focus() & _NotesView.Focus();
        }

        /// <summary>
        /// BeginUpdate with EndUpdate in finally batches the option changes into one redraw and
        /// keeps the view from staying locked if a setter throws.
        /// </summary>
        private void _SetupView() {
            _NotesView.BeginUpdate();
            try {
                _NotesView.BestFitMaxRowCount = -1;

                _NotesView.OptionsFind.AllowFindPanel = false;
                _NotesView.OptionsCustomization.AllowFilter = false;

                _NotesView.OptionsSelection.MultiSelect = true;
                _NotesView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                _NotesView.OptionsSelection.EnableAppearanceFocusedCell = false;

                _NotesView.OptionsView.ShowGroupExpandCollapseButtons = true;
                // Shows the group panel only when grouping already exists, since users cannot add
                // groups here.
                _NotesView.OptionsView.ShowGroupPanel = _NotesView.GroupCount > 0;
                _NotesView.OptionsCustomization.AllowGroup = false;
                _NotesView.OptionsView.ShowGroupedColumns = false;
                _NotesView.OptionsView.ColumnAutoWidth = true;
                // The find panel is hidden, but SetFindFilter still filters through the view,
                // matching text in any column.
                _NotesView.OptionsFind.FindFilterColumns = "*";
                _NotesView.OptionsMenu.EnableGroupPanelMenu = false;
                _NotesView.OptionsBehavior.Editable = false;
                _NotesView.OptionsBehavior.ReadOnly = true;

                _NotesView.OptionsBehavior.AutoExpandAllGroups = true;
                _NotesView.OptionsBehavior.KeepGroupExpandedOnSorting = true;
                _NotesView.OptionsPrint.ExpandAllGroups = false;
                _NotesView.OptionsLayout.StoreDataSettings = true;
                _NotesView.OptionsSelection.UseIndicatorForSelection = true;
                _NotesView.OptionsCustomization.AllowQuickHideColumns = true;

                _LastModifiedColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                // The date pattern comes from application settings, so changing it there changes
                // this column's display.
                _LastModifiedColumn.DisplayFormat.FormatString = Settings.Default.LastModifiedFormat;
            } finally {
                _NotesView.EndUpdate();
            }
        }

        /// <summary>
        /// Maps row handles back to the Note objects; returns an empty array rather than null when
        /// nothing is selected.
        /// </summary>
        internal Note[] GetSelectedNotes() {
            var selectedRows = _NotesView.GetSelectedRows();
            if (selectedRows.Length == 0) return new Note[0];
            var rows = selectedRows.Select(c => _NotesView.GetRow(c)).Cast<NoteRow>().ToArray();
            return rows.Select(c => c.Note).ToArray();
        }

        /// <summary>
        /// Hook the grid events
        /// </summary>
        private void _SetupEvents() {
            // handle enter key being pressed 
            _NotesView.KeyPress += _NotesView_KeyPress;
            _NotesView.MouseUp += _NotesView_MouseUp;
            _NotesView.DoubleClick += _NotesView_DoubleClick;
            _NotesView.CustomColumnDisplayText += _NotesView_CustomColumnDisplayText;
            _NotesView.PopupMenuShowing += _NotesView_PopupMenuShowing;

            _NotesView.SelectionChanged += _NotesView_SelectionChanged;
        }

        /// <summary>
        /// Blanks TaskCount cells for zero and for the Int32.MinValue marker NoteRow returns when
        /// Tasks is null. Example: a note with 3 tasks shows 3; one with no task list or 0 tasks
        /// shows an empty cell.
        /// </summary>
        private void _NotesView_CustomColumnDisplayText(Object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Column != _TaskCount) {
                return;
            }
            if (e.Value == null) return;
            // i was not able to hide the default value of the task. So instead of hiding it, 
            // i will not show any default value
            int value;
            // Anything that does not parse as an integer keeps the grid's default text.
            if (!Int32.TryParse(e.Value.ToString(), out value)) return;
            if (value == Int32.MinValue) {
                e.DisplayText = null;
                return;
            }
            if (value != 0) return;
            e.DisplayText = null;
        }

        /// <summary>
        /// Fire PopupMenuShowing event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NotesView_PopupMenuShowing(Object sender, PopupMenuShowingEventArgs e) {
            OnPopupMenuShowing(e);
        }

        protected virtual void OnPopupMenuShowing(PopupMenuShowingEventArgs e) {

            var handler = PopupMenuShowing;
            if (handler != null) {
                handler(this, e);
            }
        }


        private void _NotesView_MouseUp(Object sender, MouseEventArgs e) {
            // make sure that the grid got the focus. clicking the grid does seem to switch the application/note-window
            FocusGrid();
        }

        private void _NotesView_KeyPress(Object sender, KeyPressEventArgs e) {
            // The key is marked handled even when no note is focused, so the grid never processes
            // Enter itself.
            if (e.KeyChar == '\r') {
                // Enter opens the focused note directly, since the mouse may not be over a data row.
                if (GetFocusedNote() != null) {
                    OnCurrentNoteDoubleClick();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raise event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NotesView_SelectionChanged(Object sender, SelectionChangedEventArgs e) {
            OnSelectionChanged();
        }


        /// <summary>
        /// Raise event when an item in the grid got double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NotesView_DoubleClick(Object sender, EventArgs e) {
            // Hit-tests the current mouse position so double clicks on headers or empty space do
            // not open a note.
            if (_NotesView.CalcHitInfo(PointToClient(Control.MousePosition)).InDataRow) {
                var selectedNote = GetFocusedNote();
                if (selectedNote != null) {
                    OnCurrentNoteDoubleClick();
                }
            }
        }


        /// <summary>
        /// Raise event.
        /// </summary>
        protected virtual void OnSelectionChanged() {
            var handler = SelectionChanged;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Raise event.
        /// </summary>
        protected virtual void OnCurrentNoteDoubleClick() {
            EventHandler handler = CurrentNoteDoubleClick;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A null source gives an empty array, so GetNoteRows and the grid never see null. Row
        /// order follows the collection.
        /// </summary>
        internal void LoadNotes(NoteXpCollection source) {
            if (source == null) {
                _NotesBindingSource.DataSource = new NoteRow[0];
            } else {
                var rows = source.Select(c => new NoteRow(c)).ToArray();
                // Without a Licensed status the list is cut to its first five rows; with 12 notes,
                // 5 are shown and the rest stay out of the binding source.
                if (LicenseBase.Instance().GetStatus() != dl.LicenseStatus.Licensed) {
                    rows = rows.Take(5).ToArray();
                }
                _NotesBindingSource.DataSource = rows;
            }
        }

        internal void SetFindFilter(String findText) {
            _NotesView.ApplyFindFilter(findText);
        }

        internal String GetFindFilterText() {
            var result = _NotesView.FindFilterText;
            return result;
        }


        /// <summary>
        /// All data in the grid.
        /// </summary>
        /// <returns></returns>
        internal NoteRow[] GetNoteRows() {
            // The designer sets DataSource to the NoteRow type, so before LoadNotes this cast
            // fails and an empty array is returned.
            var result = _NotesBindingSource.DataSource as NoteRow[];
            if (result == null) return new NoteRow[0];
            return result;
        }

        internal Note GetFocusedNote() {
            Int32 currentRowHadle = _NotesView.FocusedRowHandle;
            // InvalidRowHandle means no row is focused, for example when the list is empty.
            if (currentRowHadle == GridControl.InvalidRowHandle) {
                return null;
            }
            var row = (NoteRow)_NotesView.GetRow(currentRowHadle);
            if (row == null) return null;
            return row.Note;
        }

        /// <summary>
        /// Select the desired noteId in the grid.
        /// </summary>
        /// <param name="noteId"></param>
        internal void SelectNoteById(String noteId) {
            var rows = GetNoteRows();
            // With duplicate ids the first matching row wins; an unknown id leaves focus and
            // selection unchanged.
            var selectedRow = rows.FirstOrDefault(s => s.Note.Id == noteId);

            if (selectedRow == null) return;

            // Turns the row object into the view's row handle, which can differ from the array
            // index once the view is sorted.
            var selectedRowId = _NotesView.DataController.FindRowByRowValue(selectedRow);
            _NotesView.FocusedRowHandle = selectedRowId;
            // Clearing first leaves the found note as the only selected row despite multi-select.
            _NotesView.ClearSelection();
            _NotesView.SelectRow(selectedRowId);
        }

        /// <summary>
        /// We need to dispose the BindingSource, since it implements IDisposable.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // The BindingSource was built with _Components as its container, so disposing the
            // container also disposes it.
            if (disposing) {
                if ((_Components != null)) {
                    _Components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit bracket the setup so the grid, binding source and view apply their
        /// settings together. Binding to the NoteRow type gives the columns a schema, and each
        /// FieldName must match a NoteRow property name.
        /// </summary>
        private void InitializeComponent() {
            _Components = new Container();
            var resources = new ComponentResourceManager(typeof(NoteListXtraUserControl));
            _NotesGridControl = new GridControl();
            _NotesBindingSource = new BindingSource(_Components);
            _NotesView = new GridView();
            _TitleColumn = new GridColumn();
            _LastModifiedColumn = new GridColumn();
            _TaskCount = new GridColumn();
            ((ISupportInitialize)_NotesGridControl).BeginInit();
            ((ISupportInitialize)_NotesBindingSource).BeginInit();
            ((ISupportInitialize)_NotesView).BeginInit();
            SuspendLayout();

            _NotesGridControl.DataSource = _NotesBindingSource;
            resources.ApplyResources(_NotesGridControl, "_NotesGridControl");
            _NotesGridControl.MainView = _NotesView;
            _NotesGridControl.Name = "_NotesGridControl";
            _NotesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { _NotesView });

            _NotesBindingSource.DataSource = typeof(NoteRow);

            _NotesView.Columns.AddRange(new GridColumn[] { _TitleColumn, _LastModifiedColumn, _TaskCount });
            _NotesView.GridControl = _NotesGridControl;
            _NotesView.Name = "_NotesView";
            _NotesView.OptionsCustomization.AllowGroup = false;
            _NotesView.OptionsView.ShowGroupPanel = false;

            resources.ApplyResources(_TitleColumn, "_TitleColumn");
            _TitleColumn.FieldName = "Title";
            _TitleColumn.Name = "_TitleColumn";
            _TitleColumn.OptionsColumn.AllowEdit = false;
            _TitleColumn.OptionsColumn.ReadOnly = true;

            resources.ApplyResources(_LastModifiedColumn, "_LastModifiedColumn");
            _LastModifiedColumn.FieldName = "LastModified";
            _LastModifiedColumn.MaxWidth = 150;
            _LastModifiedColumn.Name = "_LastModifiedColumn";

            resources.ApplyResources(_TaskCount, "_TaskCount");
            _TaskCount.FieldName = "TaskCount";
            _TaskCount.Name = "_TaskCount";
            _TaskCount.OptionsColumn.FixedWidth = true;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_NotesGridControl);
            Name = "NoteListXtraUserControl";
            ((ISupportInitialize)_NotesGridControl).EndInit();
            ((ISupportInitialize)_NotesBindingSource).EndInit();
            ((ISupportInitialize)_NotesView).EndInit();
            ResumeLayout(false);
        }
        #endregion

        public partial class NoteRow {
            /// <summary>
            /// Hidden from property-based binding so the wrapped Note itself is not offered as a
            /// column.
            /// </summary>
            [BrowsableAttribute(false)]
            public Note Note { get; private set; }

            public NoteRow(Note note) {
                Note = note;
            }

            [ReadOnlyAttribute(true)]
            public String Title {
                get { return Note.Title; }
            }

            /// <summary>
            /// Stored as UTC and converted to the machine's local time only for display.
            /// </summary>
            public DateTime LastModified {
                get { return Note.LastModifiedUtc.ToLocalTime(); }
            }

            public Int32 TaskCount {
                get {
                    // Int32.MinValue marks a missing task list, unlike an empty list, which gives
                    // 0; the display handler blanks both.
                    if (Note.Tasks == null) return Int32.MinValue;
                    return Note.Tasks.Count;
                }
            }
        }
    }
}
