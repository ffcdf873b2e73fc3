// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid.Views.Grid), written for this program only.
// GridView adds to ColumnView the grid options, grouping API, hit testing, scrolling, the column
// header menu, RowCellStyle/CustomDrawGroupRow and the column chooser window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Imitates the DevExpress grid view on top of a WinForms DataGridView. Option setters that
    /// call Changed mark the view dirty, and the rest of the options are only stored. GridView maps
    /// the grid's display rows to data rows and group rows so that it can do hit testing,
    /// scrolling, row visibility checks, the group panel, the right-click menus and the column
    /// chooser window.
    /// </summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum RowVisibleState { Hidden, Visible, Partially }

    public enum GridMenuType { Column, Group, Row, User, Summary, Footer }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    /// <summary>Base of the option groups: a change re-applies the view.</summary>
    public abstract class GridOptionsBase
    {
        internal GridView View;

        internal void Changed()
        {
            if (View != null) View.MarkDirty(true);
        }
    }

    public class GridOptionsView : GridOptionsBase
    {
        private bool rowAutoHeight;
        private bool columnAutoWidth = true;
        private bool showGroupedColumns = true;

        /// <summary>Rows grow to fit wrapped cell text.</summary>
        public bool RowAutoHeight { get { return rowAutoHeight; } set { if (rowAutoHeight == value) return; rowAutoHeight = value; Changed(); } }
        private bool showGroupPanel = true;

        /// <summary>Shows a strip above the rows naming the grouped columns (its right-click menu clears or expands groups).</summary>
        public bool ShowGroupPanel { get { return showGroupPanel; } set { if (showGroupPanel == value) return; showGroupPanel = value; Changed(); } }
        /// <summary>Columns share the control's width.</summary>
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { if (columnAutoWidth == value) return; columnAutoWidth = value; Changed(); } }
        /// <summary>Kept; group rows always show their expand/collapse glyph.</summary>
        public bool ShowGroupExpandCollapseButtons { get; set; }
        /// <summary>When false, grouped columns are not shown as columns.</summary>
        public bool ShowGroupedColumns { get { return showGroupedColumns; } set { if (showGroupedColumns == value) return; showGroupedColumns = value; Changed(); } }
    }

    public class GridOptionsBehavior : GridOptionsBase
    {
        /// <summary>New group rows start expanded (otherwise collapsed).</summary>
        public bool AutoExpandAllGroups { get; set; }
        /// <summary>Kept; the grid is always read-only.</summary>
        public bool Editable { get; set; }
        /// <summary>Kept; a group's expanded state survives re-sorting anyway.</summary>
        public bool KeepGroupExpandedOnSorting { get; set; }
        /// <summary>Kept; the grid is always read-only.</summary>
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsCustomization : GridOptionsBase
    {
        private bool allowRowSizing;

        /// <summary>Rows can be resized with the mouse; the new height becomes RowHeight.</summary>
        public bool AllowRowSizing { get { return allowRowSizing; } set { if (allowRowSizing == value) return; allowRowSizing = value; Changed(); } }
        /// <summary>Offers "Filter Editor..." in the column header menu.</summary>
        public bool AllowFilter { get; set; } = true;
        /// <summary>Offers grouping in the column header menu.</summary>
        public bool AllowGroup { get; set; } = true;
        /// <summary>Offers "Hide This Column" in the column header menu.</summary>
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsFind : GridOptionsBase
    {
        private string findFilterColumns = "*";

        /// <summary>Kept; this stand-in has no find panel, ApplyFindFilter filters directly.</summary>
        public bool AllowFindPanel { get; set; }
        /// <summary>Field names the find text is searched in, separated by ';' or ','; "*" means the visible columns.</summary>
        public string FindFilterColumns { get { return findFilterColumns; } set { findFilterColumns = value; Changed(); } }
    }

    public class GridOptionsLayout : GridOptionsBase
    {
        /// <summary>Kept; layout files always hold sorting and grouping.</summary>
        public bool StoreDataSettings { get; set; }
    }

    public class GridOptionsMenu : GridOptionsBase
    {
        /// <summary>Kept; there is no group panel.</summary>
        public bool EnableGroupPanelMenu { get; set; }
    }

    public class GridOptionsPrint : GridOptionsBase
    {
        /// <summary>Kept for the printing code.</summary>
        public bool ExpandAllGroups { get; set; }
    }

    public class GridOptionsSelection : GridOptionsBase
    {
        private bool multiSelect;

        /// <summary>Several rows can be selected (Ctrl/Shift+click); otherwise the focused row is the selection.</summary>
        public bool MultiSelect { get { return multiSelect; } set { if (multiSelect == value) return; multiSelect = value; Changed(); } }
        /// <summary>Kept; whole rows are always highlighted.</summary>
        public bool EnableAppearanceFocusedCell { get; set; }
        /// <summary>Kept; rows are always selected whole.</summary>
        public GridMultiSelectMode MultiSelectMode { get; set; }
        /// <summary>Kept; the row indicator column is always shown.</summary>
        public bool UseIndicatorForSelection { get; set; }
    }

    /// <summary>The grid's own popup menu (column header and group row menus), handed to PopupMenuShowing.</summary>
    public class GridViewMenu : DXPopupMenu { }

    /// <summary>
    /// Raised on a right click. Point is in grid control coordinates. For Column and Group menus,
    /// Menu holds the grid's items (Tag is a GridStringId); setting Allow to false or hiding items
    /// changes what is shown. For Row and User menus Menu is null and nothing is shown by the grid.
    /// </summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            Point = point;
            Allow = true;
        }

        public bool Allow { get; set; }
        /// <summary>
        /// Assigning a menu here, or adding items to it, has no effect in this stub: only the
        /// grid's own items are shown, with the Caption, Enabled and Visible values the handler
        /// leaves on them. DevExpress shows the items of e.Menu, including items the handler adds.
        /// </summary>
        public GridViewMenu Menu { get; set; }
        public GridMenuType MenuType { get; private set; }
        public Point Point { get; private set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Raised when a data cell is painted; BackColor, ForeColor and Font set on Appearance are used for that cell.</summary>
    public class RowCellStyleEventArgs : EventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            Appearance = appearance;
        }

        public AppearanceObject Appearance { get; private set; }
        public object CellValue { get; private set; }
        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>The grid view: rows and columns, optionally grouped by one or more columns.</summary>
    public class GridView : ColumnView, ISupportInitialize
    {
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsFind optionsFind = new GridOptionsFind();
        private readonly GridOptionsLayout optionsLayout = new GridOptionsLayout();
        private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();
        private readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
        private int rowHeight = -1;
        private int topRowIndex;
        private Form customizationForm;
        private RowObjectCustomDrawEventHandler customDrawGroupRow;

        public GridView()
        {
            foreach (GridOptionsBase o in new GridOptionsBase[] { optionsView, optionsBehavior, optionsCustomization, optionsFind, optionsLayout, optionsMenu, optionsPrint, optionsSelection })
                o.View = this;
        }

        public GridOptionsView OptionsView { get { return optionsView; } }
        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public GridOptionsFind OptionsFind { get { return optionsFind; } }
        public GridOptionsLayout OptionsLayout { get { return optionsLayout; } }
        public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public GridOptionsPrint OptionsPrint { get { return optionsPrint; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }

        /// <summary>Height of the rows in pixels; -1 (the default) or 0 uses the font's height.</summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                if (rowHeight == value) return;
                rowHeight = value;
                ApplyRowHeights();
            }
        }

        /// <summary>Kept; columns are not best-fitted.</summary>
        public int BestFitMaxRowCount { get; set; }

        /// <summary>Kept; the focused row is drawn as selected.</summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        /// <summary>
        /// Handle of the data row at the top of the visible area (for a group row at the top, the
        /// first data row after it). Setting it scrolls that row, with the group rows just above
        /// it, to the top.
        /// </summary>
        public int TopRowIndex
        {
            // In this stub TopRowIndex is a data row handle, and a group row at the top is
            // skipped. In DevExpress it is a visible index, which can also point at a group row.
            get
            {
                EnsureView();
                if (Grid == null || Grid.Rows.Count == 0) return topRowIndex;
                int top = Grid.TopRowDisplayIndex;
                for (int i = Math.Max(top, 0); i < Display.Count; i++)
                    if (Display[i].Data != null) return Display[i].Data.Handle;
                return topRowIndex;
            }
            set
            {
                topRowIndex = value;
                if (value < 0) return;
                int index = DisplayIndexOfHandle(value);
                if (index < 0) return;
                while (index > 0 && Display[index - 1].Group != null) index--;
                SetFirstDisplayed(index);
            }
        }

        public int GroupCount { get { return GroupColumns.Count; } }

        /// <summary>What lies under a point given in grid control client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            EnsureView();
            if (Grid == null) return new GridHitInfo(GridHitTest.None, GridControl.InvalidRowHandle, null);
            if (GridControl != null && GridControl.GroupPanel.Visible && GridControl.GroupPanel.Bounds.Contains(pt))
                return new GridHitInfo(GridHitTest.GroupPanel, GridControl.InvalidRowHandle, null);
            pt = ToGridPoint(pt);
            DataGridView.HitTestInfo hit = Grid.HitTest(pt.X, pt.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0)
                return new GridHitInfo(GridHitTest.Column, GridControl.InvalidRowHandle, Grid.Columns[hit.ColumnIndex].Tag as GridColumn);
            if ((hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader) && hit.RowIndex >= 0)
            {
                ViewRow vr = ViewRowAt(hit.RowIndex);
                if (vr != null)
                {
                    if (vr.Group != null) return new GridHitInfo(GridHitTest.Row, vr.Group.Handle, null);
                    if (hit.Type == DataGridViewHitTestType.RowHeader) return new GridHitInfo(GridHitTest.RowIndicator, vr.Data.Handle, null);
                    return new GridHitInfo(GridHitTest.RowCell, vr.Data.Handle, hit.ColumnIndex >= 0 ? Grid.Columns[hit.ColumnIndex].Tag as GridColumn : null);
                }
            }
            return new GridHitInfo(GridHitTest.None, GridControl.InvalidRowHandle, null);
        }

        public void ClearGrouping() { ClearGroupingCore(); }

        public void ExpandAllGroups() { SetAllGroupsExpanded(true); }

        public void CollapseAllGroups() { SetAllGroupsExpanded(false); }

        /// <summary>The value the group row groups by (for a data row, that row's value of the column).</summary>
        public object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            EnsureView();
            GroupRowInfo g = GetGroupRow(rowHandle);
            DataRowInfo r = g != null ? g.FirstRow : GetDataRow(rowHandle);
            if (r == null) return null;
            GridColumn c = column ?? (g != null ? g.Column : null);
            if (c == null) return null;
            int index = Columns.IndexOf(c);
            return index >= 0 && index < r.Values.Length ? r.Values[index] : GetFieldValue(r.Row, c.FieldName);
        }

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            int index = DisplayIndexOfHandle(rowHandle);
            if (index < 0 || Grid == null || index >= Grid.Rows.Count) return RowVisibleState.Hidden;
            int first = Grid.TopRowDisplayIndex;
            if (first < 0 || index < first) return RowVisibleState.Hidden;
            int y = 0;
            for (int i = first; i < index; i++) if (Grid.Rows[i].Visible) y += Grid.Rows[i].Height;
            int area = Grid.RowAreaHeight;
            if (y + Grid.Rows[index].Height <= area) return RowVisibleState.Visible;
            if (y < area) return RowVisibleState.Partially;
            return RowVisibleState.Hidden;
        }

        /// <summary>Scrolls the least needed to show the row fully (its group is expanded first).</summary>
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            DataRowInfo r = GetDataRow(rowHandle);
            if (r != null && r.Group != null)
            {
                bool collapsed = false;
                for (GroupRowInfo g = r.Group; g != null; g = g.Parent) if (!g.Expanded) collapsed = true;
                if (collapsed)
                {
                    for (GroupRowInfo g = r.Group; g != null; g = g.Parent) if (!g.Expanded) ToggleGroup(g, true);
                }
            }
            int index = DisplayIndexOfHandle(rowHandle);
            if (index < 0 || Grid == null) return;
            if (IsRowVisible(rowHandle) == RowVisibleState.Visible) return;
            int first = Grid.TopRowDisplayIndex;
            if (index < first) SetFirstDisplayed(index);
            else
            {
                // Put the row at the bottom: the new top is the first row from which it still fits.
                int area = Grid.RowAreaHeight;
                int top = index;
                int used = Grid.Rows[index].Height;
                while (top > 0 && used + Grid.Rows[top - 1].Height <= area) { top--; used += Grid.Rows[top].Height; }
                SetFirstDisplayed(top);
            }
            if (invalidate) Grid.Invalidate();
        }

        #region Customization window

        /// <summary>The column chooser window while it is shown, else null.</summary>
        public Form CustomizationForm { get { return customizationForm; } }

        /// <summary>Shows a window listing all columns; checking a column shows it, unchecking hides it.</summary>
        public void ShowCustomization()
        {
            if (customizationForm != null) { customizationForm.Activate(); return; }
            EnsureView();
            var form = new Form
            {
                Text = "Customization",
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(220, 300),
            };
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            foreach (GridColumn c in Columns.ToList()) list.Items.Add(c, c.Visible);
            list.ItemCheck += (s, e) =>
            {
                GridColumn c = list.Items[e.Index] as GridColumn;
                if (c != null) c.Visible = e.NewValue == CheckState.Checked;
            };
            form.Controls.Add(list);
            form.FormClosed += (s, e) =>
            {
                customizationForm = null;
                EventHandler h = HideCustomizationForm;
                if (h != null) h(this, EventArgs.Empty);
            };
            if (GridControl != null)
            {
                Point p = GridControl.PointToScreen(new Point(Math.Max(0, GridControl.Width - form.Width), GridControl.Height > form.Height ? GridControl.Height - form.Height : 0));
                form.Location = p;
            }
            customizationForm = form;
            Form owner = GridControl != null ? GridControl.FindForm() : null;
            if (owner != null) form.Show(owner); else form.Show();
            EventHandler shown = ShowCustomizationForm;
            if (shown != null) shown(this, EventArgs.Empty);
        }

        public void HideCustomization()
        {
            if (customizationForm != null) customizationForm.Close();
        }

        public event EventHandler ShowCustomizationForm;
        public event EventHandler HideCustomizationForm;

        #endregion

        #region Events

        /// <summary>Raised after the grouping changed and the rows were regrouped.</summary>
        public event EventHandler EndGrouping;

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public event RowCellStyleEventHandler RowCellStyle;

        /// <summary>Raised for every group row when the rows are built; the handler may set GridGroupRowInfo.GroupText.</summary>
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow
        {
            add { customDrawGroupRow += value; MarkDirty(false); }
            remove { customDrawGroupRow -= value; MarkDirty(false); }
        }

        internal override void OnGroupingDone()
        {
            EventHandler h = EndGrouping;
            if (h != null) h(this, EventArgs.Empty);
        }

        internal override void OnCustomDrawGroupRow(RowObjectCustomDrawEventArgs e)
        {
            RowObjectCustomDrawEventHandler h = customDrawGroupRow;
            if (h != null) h(this, e);
        }

        internal override void OnRowCellStyle(int rowHandle, GridColumn column, object value, AppearanceObject appearance)
        {
            RowCellStyleEventHandler h = RowCellStyle;
            if (h != null) h(this, new RowCellStyleEventArgs(rowHandle, column, value, appearance));
        }

        #endregion

        #region Options applied to the DataGridView

        internal override bool DefaultGroupExpanded { get { return optionsBehavior.AutoExpandAllGroups; } }

        internal override bool ShowGroupedColumnsInGrid { get { return optionsView.ShowGroupedColumns; } }

        internal override bool MultiSelectEnabled { get { return optionsSelection.MultiSelect; } }

        internal override string FindFilterColumnList { get { return optionsFind.FindFilterColumns; } }

        internal override int RowHeightValue { get { return optionsView.RowAutoHeight ? -1 : rowHeight; } }

        internal override bool RowAutoHeightValue { get { return optionsView.RowAutoHeight; } }

        internal override void ApplyGridOptions(GridDataGridView g)
        {
            g.MultiSelect = optionsSelection.MultiSelect;
            g.RowHeadersVisible = true;
            g.AllowUserToResizeRows = optionsCustomization.AllowRowSizing && !optionsView.RowAutoHeight;
            g.AutoSizeColumnsMode = optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (optionsView.RowAutoHeight)
            {
                g.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                g.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            }
            else
            {
                g.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                g.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
        }

        private bool groupPanelHooked;

        internal override void UpdateGroupPanel()
        {
            GridControl gc = GridControl;
            if (gc == null) return;
            Label panel = gc.GroupPanel;
            if (!groupPanelHooked)
            {
                groupPanelHooked = true;
                panel.MouseUp += OnGroupPanelMouseUp;
            }
            panel.Visible = optionsView.ShowGroupPanel;
            panel.Text = GroupCount > 0
                ? "Grouped by: " + string.Join(" \u203A ", GroupColumns.Select(c => c.Caption).ToArray())
                : "Right-click a column header to group by that column";
        }

        internal override void DetachFrom(GridControl control)
        {
            if (groupPanelHooked) { control.GroupPanel.MouseUp -= OnGroupPanelMouseUp; control.GroupPanel.Visible = false; groupPanelHooked = false; }
            base.DetachFrom(control);
        }

        private void OnGroupPanelMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || GridControl == null) return;
            var strip = new ContextMenuStrip();
            strip.Items.Add(new ToolStripMenuItem("Full Expand", null, (s, a) => ExpandAllGroups()) { Enabled = GroupCount > 0 });
            strip.Items.Add(new ToolStripMenuItem("Full Collapse", null, (s, a) => CollapseAllGroups()) { Enabled = GroupCount > 0 });
            strip.Items.Add(new ToolStripMenuItem("Clear Grouping", null, (s, a) => ClearGrouping()) { Enabled = GroupCount > 0 });
            GridControl owner = GridControl;
            strip.Closed += (s, a) => owner.BeginInvoke((MethodInvoker)strip.Dispose);
            strip.Show(GridControl.GroupPanel, e.Location);
        }

        private void ApplyRowHeights()
        {
            GridDataGridView g = Grid;
            if (g == null || optionsView.RowAutoHeight) return;
            int h = rowHeight > 0 ? Math.Max(rowHeight, 4) : g.RowTemplate.Height;
            bool old = Syncing;
            Syncing = true;
            try
            {
                foreach (DataGridViewRow row in g.Rows) if (row.Height != h) row.Height = h;
            }
            catch (Exception) { }
            finally { Syncing = old; }
        }

        internal override void OnUserRowHeight(int height)
        {
            rowHeight = height;
            GridControl gc = GridControl;
            if (gc != null && gc.IsHandleCreated)
            {
                try { gc.BeginInvoke((MethodInvoker)ApplyRowHeights); } catch (InvalidOperationException) { }
            }
        }

        internal override void SaveViewSettings(XElement view)
        {
            view.SetAttributeValue("rowHeight", rowHeight);
            view.SetAttributeValue("rowAutoHeight", optionsView.RowAutoHeight);
        }

        internal override void RestoreViewSettings(XElement view)
        {
            int h;
            bool b;
            if (int.TryParse((string)view.Attribute("rowHeight"), out h)) rowHeight = h;
            if (bool.TryParse((string)view.Attribute("rowAutoHeight"), out b)) optionsView.RowAutoHeight = b;
        }

        #endregion

        #region Popup menus

        internal override void OnContextMenuRequested(Point gridPoint)
        {
            Point p = ToControlPoint(gridPoint);
            GridHitInfo hit = CalcHitInfo(p);
            GridMenuType type;
            GridViewMenu menu = null;
            var actions = new List<KeyValuePair<DXMenuItem, Action>>();
            if (hit.HitTest == GridHitTest.Column && hit.Column != null)
            {
                type = GridMenuType.Column;
                menu = BuildColumnMenu(hit.Column, actions);
            }
            else if (hit.HitTest == GridHitTest.Row && hit.RowHandle < 0)
            {
                type = GridMenuType.Group;
                menu = new GridViewMenu();
                AddItem(menu, actions, "Full Expand", GridStringId.MenuGroupPanelFullExpand, true, ExpandAllGroups);
                AddItem(menu, actions, "Full Collapse", GridStringId.MenuGroupPanelFullCollapse, true, CollapseAllGroups);
            }
            else if (hit.InDataRow) type = GridMenuType.Row;
            else type = GridMenuType.User;

            var e = new PopupMenuShowingEventArgs(type, menu, p);
            PopupMenuShowingEventHandler h = PopupMenuShowing;
            try
            {
                if (h != null) h(this, e);
            }
            catch (Exception ex)
            {
                // A failing handler would otherwise end the program from a mouse click.
                Trace.WriteLine("PopupMenuShowing handler failed: " + ex);
                return;
            }
            if (!e.Allow || actions.Count == 0 || GridControl == null) return;

            var strip = new ContextMenuStrip();
            // Only the items this grid created are listed here, so any items a PopupMenuShowing
            // handler added to e.Menu are dropped. DevExpress would show them.
            foreach (var pair in actions)
            {
                DXMenuItem item = pair.Key;
                if (!item.Visible) continue;
                Action action = pair.Value;
                var mi = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled };
                mi.Click += (s, a) => action();
                strip.Items.Add(mi);
            }
            if (strip.Items.Count == 0) { strip.Dispose(); return; }
            GridControl owner = GridControl;
            strip.Closed += (s, a) => owner.BeginInvoke((MethodInvoker)strip.Dispose);
            strip.Show(GridControl, p);
        }

        private GridViewMenu BuildColumnMenu(GridColumn column, List<KeyValuePair<DXMenuItem, Action>> actions)
        {
            var menu = new GridViewMenu();
            bool grouped = GroupColumns.Contains(column);
            AddItem(menu, actions, "Sort Ascending", GridStringId.MenuColumnSortAscending, true, () => SortByColumnOnly(column, DevExpress.Data.ColumnSortOrder.Ascending));
            AddItem(menu, actions, "Sort Descending", GridStringId.MenuColumnSortDescending, true, () => SortByColumnOnly(column, DevExpress.Data.ColumnSortOrder.Descending));
            AddItem(menu, actions, "Clear Sorting", GridStringId.MenuColumnClearSorting, column.SortOrder != DevExpress.Data.ColumnSortOrder.None && !grouped, () => column.SortOrder = DevExpress.Data.ColumnSortOrder.None);
            if (optionsCustomization.AllowGroup)
            {
                if (grouped) AddItem(menu, actions, "UnGroup", GridStringId.MenuColumnUnGroup, true, column.UnGroup);
                else AddItem(menu, actions, "Group By This Column", GridStringId.MenuColumnGroup, true, column.Group);
                AddItem(menu, actions, "Clear Grouping", GridStringId.MenuColumnClearGrouping, GroupCount > 0, ClearGrouping);
            }
            if (optionsCustomization.AllowQuickHideColumns)
                AddItem(menu, actions, "Hide This Column", GridStringId.MenuColumnRemoveColumn, VisibleOrder.Count > 1, () => column.Visible = false);
            AddItem(menu, actions, "Column Chooser", GridStringId.MenuColumnColumnCustomization, true, ShowCustomization);
            if (optionsCustomization.AllowFilter)
                AddItem(menu, actions, "Filter Editor...", GridStringId.MenuColumnFilterEditor, true, () => ShowFilterEditor(column));
            return menu;
        }

        private static void AddItem(GridViewMenu menu, List<KeyValuePair<DXMenuItem, Action>> actions, string caption, GridStringId id, bool enabled, Action action)
        {
            var item = new DXMenuItem();
            item.Caption = caption;
            item.Tag = id;
            item.Visible = true;
            item.Enabled = enabled;
            if (menu.Items != null) menu.Items.Add(item);
            actions.Add(new KeyValuePair<DXMenuItem, Action>(item, action));
        }

        #endregion

        void ISupportInitialize.BeginInit() { BeginUpdate(); }

        void ISupportInitialize.EndInit() { EndUpdate(); }
    }
}
