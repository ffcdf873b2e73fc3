// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid), written for this program only.
// It offers the members the program's sources use, built on System.Windows.Forms.DataGridView.
// This file: GridControl, columns, formatting, localization ids, hit-info and group-row info.
// The view logic (data, sorting, grouping, find filter, selection, layout files) is in GridView.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>How a column's rows are compared when sorting and grouping.</summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>The views a grid control owns; the first one added becomes the main view when none is set.</summary>
    public class ViewRepositoryCollection : CollectionBase
    {
        private readonly GridControl owner;

        internal ViewRepositoryCollection(GridControl owner) { this.owner = owner; }

        internal bool Contains(BaseView view) { return InnerList.Contains(view); }

        public void AddRange(BaseView[] views)
        {
            if (views == null) return;
            foreach (BaseView view in views)
            {
                if (view == null || InnerList.Contains(view)) continue;
                InnerList.Add(view);
                if (owner.MainView == null) owner.MainView = view;
            }
        }
    }

    /// <summary>
    /// The grid control: a Control that hosts a DataGridView and shows its MainView's rows.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        private readonly GridDataGridView grid;
        private readonly ViewRepositoryCollection viewCollection;
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            viewCollection = new ViewRepositoryCollection(this);
            grid = new GridDataGridView();
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
            groupPanel = new Label
            {
                Dock = DockStyle.Top,
                Height = 24,
                Visible = false,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(6, 0, 0, 0),
                BackColor = SystemColors.ControlDark,
                ForeColor = SystemColors.ControlLightLight,
            };
            Controls.Add(groupPanel);
            Size = new Size(400, 200);
        }

        private readonly Label groupPanel;

        internal GridDataGridView Grid { get { return grid; } }

        /// <summary>The strip above the rows that names the grouped columns (OptionsView.ShowGroupPanel).</summary>
        internal Label GroupPanel { get { return groupPanel; } }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                // Setting the same source again re-reads it.
                dataSource = value;
                ColumnView view = mainView as ColumnView;
                if (view != null) view.OnDataSourceChanged();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (ReferenceEquals(mainView, value)) return;
                BaseView old = mainView;
                mainView = value;
                if (old != null) old.DetachFrom(this);
                if (value != null)
                {
                    if (!viewCollection.Contains(value)) viewCollection.AddRange(new[] { value });
                    value.AttachTo(this);
                }
            }
        }

        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }

        public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }

        /// <summary>Kept for the program's tooltip handler; the controller itself shows the tips.</summary>
        public ToolTipController ToolTipController { get; set; }

        public void BeginUpdate() { if (mainView != null) mainView.BeginUpdate(); }

        public void EndUpdate() { if (mainView != null) mainView.EndUpdate(); }

        /// <summary>Returns the main view when the point (client coordinates) lies on the control.</summary>
        public BaseView GetViewAt(Point point)
        {
            return ClientRectangle.Contains(point) ? mainView : null;
        }

        /// <summary>Builds the main view's columns and rows now.</summary>
        public void ForceInitialize()
        {
            ColumnView view = mainView as ColumnView;
            if (view != null) view.EnsureView();
        }

        private BaseView initView;

        void ISupportInitialize.BeginInit()
        {
            if (initView != null || mainView == null) return;
            initView = mainView;
            initView.BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            BaseView view = initView;
            initView = null;
            if (view != null) view.EndUpdate();
            ForceInitialize();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ForceInitialize();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) ForceInitialize();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            grid.Focus();
        }
    }

    /// <summary>The DataGridView the grid control hosts; key and paint hooks call back into the view.</summary>
    internal class GridDataGridView : DataGridView
    {
        internal ColumnView View;

        public GridDataGridView()
        {
            DoubleBuffered = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            ShowCellToolTips = false;
            RowHeadersWidth = 24;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            // Mono copies the control's font into these styles once, when the grid is made.
            Font = DefaultCellStyle.Font = ColumnHeadersDefaultCellStyle.Font = AppearanceObject.DefaultFont;
        }

        private static readonly System.Reflection.MethodInfo vScrollHandler =
            typeof(DataGridView).GetMethod("OnVScrollBarScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(object), typeof(ScrollEventArgs) }, null);

        /// <summary>Index of the grid row shown at the top (read by hit testing, which works on Mono too).</summary>
        internal int TopRowDisplayIndex
        {
            get
            {
                if (Rows.Count == 0) return -1;
                try
                {
                    int x = RowHeadersVisible ? Math.Max(1, RowHeadersWidth / 2) : 2;
                    int y = (ColumnHeadersVisible ? ColumnHeadersHeight : 0) + 1;
                    HitTestInfo hit = HitTest(x, y);
                    if (hit.RowIndex >= 0) return hit.RowIndex;
                    return Math.Max(0, FirstDisplayedScrollingRowIndex);
                }
                catch (Exception) { return 0; }
            }
        }

        /// <summary>Height available for rows below the column headers.</summary>
        internal int RowAreaHeight
        {
            get
            {
                int h = ClientSize.Height - (ColumnHeadersVisible ? ColumnHeadersHeight : 0);
                if (HorizontalScrollBar != null && HorizontalScrollBar.Visible) h -= HorizontalScrollBar.Height;
                return Math.Max(0, h);
            }
        }

        /// <summary>Width Mono shares out among the Fill columns: the client width less the row headers, the vertical scroll bar and the other columns.</summary>
        internal int FillSpace
        {
            get
            {
                int w = ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0) - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);
                foreach (DataGridViewColumn c in Columns) if (c.Visible && c.InheritedAutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) w -= c.Width;
                return w;
            }
        }

        /// <summary>Scrolls so that the grid row is at the top (as far as the scroll range allows).</summary>
        internal void ScrollToRowIndex(int index)
        {
            if (index < 0 || index >= Rows.Count) return;
            if (vScrollHandler == null)
            {
                try { FirstDisplayedScrollingRowIndex = index; } catch (Exception) { }
                return;
            }
            // Mono's FirstDisplayedScrollingRowIndex setter does not scroll: drive its scroll bar handler instead.
            try
            {
                ScrollBar bar = VerticalScrollBar;
                int offset = 0;
                for (int i = 0; i < index; i++) if (Rows[i].Visible) offset += Rows[i].Height;
                int max = Math.Max(0, bar.Maximum - bar.LargeChange + 1);
                offset = Math.Max(0, Math.Min(offset, max));
                if (offset == VerticalScrollingOffset && TopRowDisplayIndex == index) return;
                bar.Value = Math.Min(Math.Max(offset, bar.Minimum), bar.Maximum);
                vScrollHandler.Invoke(this, new object[] { bar, new ScrollEventArgs(ScrollEventType.ThumbPosition, offset) });
            }
            catch (Exception) { }
        }

        /// <summary>Above zero while Mono lays the grid out; it then sets the Fill columns' widths from their FillWeight.</summary>
        internal int LayingOut;

        protected override void OnLayout(LayoutEventArgs e)
        {
            LayingOut++;
            try { base.OnLayout(e); }
            finally { LayingOut--; }
        }

        protected override void OnResize(EventArgs e)
        {
            LayingOut++;
            try { base.OnResize(e); }
            finally { LayingOut--; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (View != null && View.HandleGridKey(keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (View != null && View.HandleGridKey(keyData)) return true;
            return base.ProcessDialogKey(keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Per-column behaviour flags. FixedWidth stops resizing; the grid is read-only anyway.</summary>
    public class OptionsColumn
    {
        private bool fixedWidth;
        internal GridColumn Owner;

        public bool FixedWidth { get { return fixedWidth; } set { fixedWidth = value; if (Owner != null) Owner.Changed(true); } }
        public bool AllowEdit { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A grid column bound by FieldName to a property of the row objects. A FieldName that is not a
    /// property of the row gives empty cells. A column is hidden until Visible is set to true or
    /// VisibleIndex to 0 or more.
    /// </summary>
    public class GridColumn : Component
    {
        private string fieldName = string.Empty;
        private string fieldNameSortGroup = string.Empty;
        private string caption;
        private int width = 75;
        private int maxWidth;
        private int minWidth = 20;
        private DevExpress.XtraGrid.ColumnSortMode sortMode;
        private RepositoryItem columnEdit;
        private readonly OptionsColumn optionsColumn = new OptionsColumn();
        private readonly AppearanceObject appearanceCell = new AppearanceObject();
        private readonly FormatInfo displayFormat = new FormatInfo();

        // Used while the column is not in a view yet.
        internal bool PendingVisible;
        internal int PendingVisibleIndex = -1;
        internal int PendingGroupIndex = -1;
        internal DevExpress.Data.ColumnSortOrder PendingSortOrder = DevExpress.Data.ColumnSortOrder.None;

        internal ColumnView View;

        public GridColumn()
        {
            optionsColumn.Owner = this;
            displayFormat.Changed = () => Changed(false);
        }

        internal void Changed(bool layout)
        {
            if (View != null) View.OnColumnChanged(layout);
        }

        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(false); } }

        /// <summary>The field used to sort and group by this column (FieldName when empty).</summary>
        public string FieldNameSortGroup { get { return fieldNameSortGroup; } set { fieldNameSortGroup = value ?? string.Empty; Changed(false); } }

        public string Name { get; set; }

        /// <summary>The header text; when never set, it is made from FieldName.</summary>
        public string Caption
        {
            get { return string.IsNullOrEmpty(caption) ? MakeCaption(fieldName) : caption; }
            set { caption = value; Changed(true); }
        }

        public bool Visible
        {
            get { return View != null ? View.IsColumnVisible(this) : PendingVisible; }
            set
            {
                if (View != null) View.SetColumnVisible(this, value);
                else { PendingVisible = value; if (!value) PendingVisibleIndex = -1; }
            }
        }

        /// <summary>Position among the visible columns, -1 when hidden. Setting it shows and moves the column.</summary>
        public int VisibleIndex
        {
            get { return View != null ? View.GetColumnVisibleIndex(this) : (PendingVisible ? PendingVisibleIndex : -1); }
            set
            {
                if (View != null) View.SetColumnVisibleIndex(this, value);
                else { PendingVisibleIndex = value; PendingVisible = value >= 0; }
            }
        }

        public int Width { get { return width; } set { width = Math.Max(1, value); Changed(true); } }

        internal void SetWidthFromGrid(int value) { width = Math.Max(1, value); }

        /// <summary>The width the grid shows the column at (Width while it is not shown).</summary>
        public int VisibleWidth { get { if (View != null && View.Grid != null) foreach (DataGridViewColumn d in View.Grid.Columns) if (d.Tag == this) return d.Width; return width; } }

        public int MaxWidth { get { return maxWidth; } set { maxWidth = value; Changed(true); } }

        public int MinWidth { get { return minWidth; } set { minWidth = value; Changed(true); } }

        public OptionsColumn OptionsColumn { get { return optionsColumn; } }

        public DevExpress.XtraGrid.ColumnSortMode SortMode { get { return sortMode; } set { sortMode = value; Changed(false); } }

        public AppearanceObject AppearanceCell { get { return appearanceCell; } }

        /// <summary>The editor the cells are shown with. An image combo shows its item's image or description.</summary>
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(false); } }

        public FormatInfo DisplayFormat { get { return displayFormat; } }

        /// <summary>Sort direction; None removes the column from the sorting.</summary>
        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get { return View != null ? View.GetColumnSortOrder(this) : PendingSortOrder; }
            set { if (View != null) View.SetColumnSortOrder(this, value); else PendingSortOrder = value; }
        }

        /// <summary>Position among the grouped columns, -1 when not grouped.</summary>
        public int GroupIndex
        {
            get { return View != null ? View.GetColumnGroupIndex(this) : PendingGroupIndex; }
            set { if (View != null) View.SetColumnGroupIndex(this, value); else PendingGroupIndex = value; }
        }

        /// <summary>Groups the view by this column after the columns already grouped.</summary>
        public void Group()
        {
            if (View != null) View.SetColumnGroupIndex(this, int.MaxValue);
            else PendingGroupIndex = int.MaxValue;
        }

        /// <summary>Removes this column from the grouping.</summary>
        public void UnGroup() { GroupIndex = -1; }

        private static string MakeCaption(string field)
        {
            if (string.IsNullOrEmpty(field)) return string.Empty;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < field.Length; i++)
            {
                char c = field[i];
                if (c == '_' || c == '.') { sb.Append(' '); continue; }
                if (i > 0 && char.IsUpper(c) && char.IsLower(field[i - 1])) sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString().Trim();
        }

        public override string ToString() { return Caption; }
    }

    /// <summary>The columns of a view, looked up by index or by FieldName.</summary>
    public class GridColumnCollection : CollectionBase
    {
        private readonly ColumnView view;

        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public void AddRange(GridColumn[] columns)
        {
            if (columns == null) return;
            foreach (GridColumn column in columns)
            {
                if (column == null || InnerList.Contains(column)) continue;
                InnerList.Add(column);
                view.OnColumnAdded(column);
            }
        }

        /// <summary>The column bound to the field (or with that Name); null when there is none.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (GridColumn c in InnerList) if (string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) return c;
                foreach (GridColumn c in InnerList) if (string.Equals(c.Name, fieldName, StringComparison.Ordinal)) return c;
                return null;
            }
        }

        public GridColumn this[int index] { get { return (GridColumn)InnerList[index]; } }

        internal List<GridColumn> ToList()
        {
            var list = new List<GridColumn>(InnerList.Count);
            foreach (GridColumn c in InnerList) list.Add(c);
            return list;
        }

        internal int IndexOf(GridColumn column) { return InnerList.IndexOf(column); }
    }

    /// <summary>A column and its sort direction, as the designer lists them for the initial sorting.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        internal GridColumn Column { get; private set; }
        internal DevExpress.Data.ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The view's sorting; AddRange sorts by the listed columns in that order.</summary>
    public class GridColumnSortInfoCollection : CollectionBase
    {
        private readonly ColumnView view;

        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            if (infos == null) return;
            view.BeginUpdate();
            try
            {
                foreach (GridColumnSortInfo info in infos)
                {
                    if (info == null || info.Column == null) continue;
                    InnerList.Add(info);
                    info.Column.SortOrder = info.SortOrder;
                }
            }
            finally { view.EndUpdate(); }
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// How a column formats its values: FormatString is used as a .NET format string, either
    /// composite ("{0:d}") or plain ("d").
    /// </summary>
    public class FormatInfo
    {
        private FormatType formatType;
        private string formatString;
        internal Action Changed;

        public FormatType FormatType { get { return formatType; } set { formatType = value; if (Changed != null) Changed(); } }
        public string FormatString { get { return formatString; } set { formatString = value; if (Changed != null) Changed(); } }

        internal string Format(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            string fmt = formatString;
            if (!string.IsNullOrEmpty(fmt))
            {
                try
                {
                    if (fmt.Contains("{0")) return string.Format(fmt, value);
                    IFormattable f = value as IFormattable;
                    if (f != null) return f.ToString(fmt, null);
                }
                catch (FormatException) { }
            }
            return Convert.ToString(value);
        }
    }
}

namespace DevExpress.Data
{
    /// <summary>Data access of a view: finds the handle of a row object.</summary>
    public class BaseGridController
    {
        private readonly ColumnView view;

        internal BaseGridController(ColumnView view) { this.view = view; }

        /// <summary>The row handle of the row equal to value; GridControl.InvalidRowHandle when it is not shown.</summary>
        public int FindRowByRowValue(object value) { return view.FindRowHandle(value); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Lets a handler replace the text a cell shows (also used for sorting by display text and the find filter).</summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        internal CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int listSourceRowIndex)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
            ListSourceRowIndex = listSourceRowIndex;
        }

        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
        /// <summary>Index of the row in the bound list (not in the view's order).</summary>
        public int ListSourceRowIndex { get; private set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>Raised for each group row when the rows are built; Info is a GridGroupRowInfo whose GroupText may be changed.</summary>
    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        internal RowObjectCustomDrawEventArgs(int rowHandle, object info)
        {
            RowHandle = rowHandle;
            Info = info;
        }

        public int RowHandle { get; private set; }
        public object Info { get; private set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, Row, Column, GroupPanel, RowIndicator }

    /// <summary>What lies under a point of the grid control.</summary>
    public class GridHitInfo
    {
        internal GridHitInfo(GridHitTest hitTest, int rowHandle, GridColumn column)
        {
            HitTest = hitTest;
            RowHandle = rowHandle;
            Column = column;
        }

        public GridHitTest HitTest { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator; } }
        public bool InDataRow { get { return InRow && RowHandle >= 0; } }
    }

    /// <summary>A group row as CustomDrawGroupRow sees it; setting GroupText changes the row's text.</summary>
    public class GridGroupRowInfo
    {
        internal GridGroupRowInfo(GridColumn column, string groupText)
        {
            Column = column;
            GroupText = groupText;
        }

        public string GroupText { get; set; }
        public GridColumn Column { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>
    /// Ids carried in the Tag of the column header menu items this stand-in builds. Their numbers
    /// are this stand-in's own.
    /// </summary>
    public enum GridStringId
    {
        MenuColumnSortAscending = 1,
        MenuColumnSortDescending = 2,
        MenuColumnClearSorting = 3,
        MenuColumnGroup = 4,
        MenuColumnUnGroup = 5,
        MenuColumnClearGrouping = 6,
        MenuColumnRemoveColumn = 7,
        MenuColumnColumnCustomization = 8,
        MenuColumnFilterEditor = 9,
        MenuGroupPanelFullExpand = 10,
        MenuGroupPanelFullCollapse = 11,
    }
}

namespace DevExpress.XtraGrid.Editors
{
    /// <summary>Popup panel of a search look-up editor; the editor stand-in may host its list in it.</summary>
    public class SearchEditLookUpPopup : UserControl { }
}
