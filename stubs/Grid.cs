using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraEditors.Repository; using DevExpress.XtraGrid.Columns; using DevExpress.XtraGrid.Views.Base; using DevExpress.XtraGrid.Views.Grid; using DevExpress.XtraGrid.Views.Grid.ViewInfo;
namespace DevExpress.XtraGrid {
 public enum ColumnSortMode { Default, Value, DisplayText, Custom }
 public class ViewRepositoryCollection : CollectionBase { public void AddRange(BaseView[] views) {} }
 public class GridControl : Control, ISupportInitialize { public const int InvalidRowHandle = -2147483648; public object DataSource { get; set; } public BaseView MainView { get; set; } public RepositoryItemCollection RepositoryItems { get; } public ViewRepositoryCollection ViewCollection { get; } public ToolTipController ToolTipController { get; set; } public void BeginUpdate() {} public void EndUpdate() {} public BaseView GetViewAt(Point point) => null; public void ForceInitialize() {} public void BeginInit() {} public void EndInit() {} }
}
namespace DevExpress.XtraGrid.Columns {
 public class OptionsColumn { public bool FixedWidth { get; set; } public bool AllowEdit { get; set; } public bool ReadOnly { get; set; } }
 public class GridColumn : Component { public string FieldName { get; set; } public string FieldNameSortGroup { get; set; } public string Name { get; set; } public string Caption { get; set; } public bool Visible { get; set; } public int VisibleIndex { get; set; } public int Width { get; set; } public int MaxWidth { get; set; } public int MinWidth { get; set; } public OptionsColumn OptionsColumn { get; } public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; } public AppearanceObject AppearanceCell { get; } public AppearanceObject AppearanceHeader { get; } public RepositoryItem ColumnEdit { get; set; } public FormatInfo DisplayFormat { get; } public void Group() {} }
 public class GridColumnCollection : CollectionBase { public void AddRange(GridColumn[] columns) {} public GridColumn this[string fieldName] => null; public GridColumn this[int index] => null; }
 public class GridColumnSortInfo { public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) {} }
 public class GridColumnSortInfoCollection : CollectionBase { public void AddRange(GridColumnSortInfo[] infos) {} }
}
namespace DevExpress.Utils { public class FormatInfo { public FormatType FormatType { get; set; } public string FormatString { get; set; } } }
namespace DevExpress.XtraGrid.Views.Base {
 public class BaseView : Component { public GridControl GridControl { get; set; } public string Name { get; set; } public void BeginUpdate() {} public void EndUpdate() {} public void SaveLayoutToXml(string xmlFile) {} public void RestoreLayoutFromXml(string xmlFile) {} public void SaveLayoutToStream(System.IO.Stream stream) {} public void RestoreLayoutFromStream(System.IO.Stream stream) {} public event EventHandler DoubleClick; public event KeyPressEventHandler KeyPress; public event MouseEventHandler MouseUp; public bool Focus() => true; }
 public class ColumnView : BaseView { public DevExpress.Data.BaseGridController DataController { get; } public GridColumnCollection Columns { get; } public GridColumnSortInfoCollection SortInfo { get; } public int FocusedRowHandle { get; set; } public GridColumn FocusedColumn { get; set; } public object GetRow(int rowHandle) => null; public object GetFocusedRow() => null; public int[] GetSelectedRows() => null; public void SelectRow(int rowHandle) {} public void ClearSelection() {} public void BeginSelection() {} public void EndSelection() {} public int SelectedRowsCount { get; } public int RowCount { get; } public int DataRowCount { get; } public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText; public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged; public void ShowFilterEditor(GridColumn defaultColumn) {} public void ClearColumnsFilter() {} public void ApplyFindFilter(string filter) {} public string FindFilterText { get; set; } }
 public class CustomColumnDisplayTextEventArgs : EventArgs { public GridColumn Column { get; } public object Value { get; } public string DisplayText { get; set; } public int ListSourceRowIndex { get; } }
 public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
 public class RowObjectCustomDrawEventArgs : EventArgs { public int RowHandle { get; } public object Info { get; } }
 public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}
namespace DevExpress.Data { public class BaseGridController { public int FindRowByRowValue(object value) => 0; } }
namespace DevExpress.XtraGrid.Views.Grid {
 public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
 public enum RowVisibleState { Hidden, Visible, Partially }
 public enum GridMenuType { Column, Group, Row, User, Summary, Footer }
 public class GridOptionsView { public bool RowAutoHeight { get; set; } public bool ShowGroupPanel { get; set; } public bool ColumnAutoWidth { get; set; } public bool ShowGroupExpandCollapseButtons { get; set; } public bool ShowGroupedColumns { get; set; } }
 public class GridOptionsBehavior { public bool AutoExpandAllGroups { get; set; } public bool Editable { get; set; } public bool KeepGroupExpandedOnSorting { get; set; } public bool ReadOnly { get; set; } }
 public class GridOptionsCustomization { public bool AllowRowSizing { get; set; } public bool AllowFilter { get; set; } public bool AllowGroup { get; set; } public bool AllowQuickHideColumns { get; set; } }
 public class GridOptionsFind { public bool AllowFindPanel { get; set; } public string FindFilterColumns { get; set; } }
 public class GridOptionsLayout { public bool StoreDataSettings { get; set; } }
 public class GridOptionsMenu { public bool EnableGroupPanelMenu { get; set; } }
 public class GridOptionsPrint { public bool ExpandAllGroups { get; set; } }
 public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
 public class GridOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } public bool UseIndicatorForSelection { get; set; } }
 public class GridViewMenu : DevExpress.Utils.Menu.DXPopupMenu { }
 public class PopupMenuShowingEventArgs : EventArgs { public bool Allow { get; set; } public GridViewMenu Menu { get; set; } public GridMenuType MenuType { get; } public Point Point { get; } public GridHitInfo HitInfo { get; } }
 public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
 public class RowCellStyleEventArgs : EventArgs { public AppearanceObject Appearance { get; } public object CellValue { get; } public GridColumn Column { get; } public int RowHandle { get; } }
 public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
 public class GridView : ColumnView {
  public GridView() {} public GridView(GridControl ownerGrid) {}
  public GridOptionsView OptionsView { get; } public GridOptionsBehavior OptionsBehavior { get; } public GridOptionsCustomization OptionsCustomization { get; } public GridOptionsFind OptionsFind { get; } public GridOptionsLayout OptionsLayout { get; } public GridOptionsMenu OptionsMenu { get; } public GridOptionsPrint OptionsPrint { get; } public GridOptionsSelection OptionsSelection { get; }
  public int RowHeight { get; set; } public int BestFitMaxRowCount { get; set; } public DrawFocusRectStyle FocusRectStyle { get; set; } public int TopRowIndex { get; set; } public int GroupCount { get; }
  public GridHitInfo CalcHitInfo(Point pt) => null; public void ClearGrouping() {} public void CollapseAllGroups() {} public void ExpandAllGroups() {} public Form CustomizationForm { get; } public void ShowCustomization() {} public void HideCustomization() {}
  public event EventHandler ShowCustomizationForm; public event EventHandler HideCustomizationForm; public event EventHandler EndGrouping; public event PopupMenuShowingEventHandler PopupMenuShowing; public event RowCellStyleEventHandler RowCellStyle; public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
  public object GetGroupRowValue(int rowHandle, GridColumn column) => null; public RowVisibleState IsRowVisible(int rowHandle) => 0; public void MakeRowVisible(int rowHandle, bool invalidate) {}
 }
}
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
 public enum GridHitTest { None, RowCell, Row, Column, GroupPanel, RowIndicator }
 public class GridHitInfo { public bool InDataRow { get; } public GridHitTest HitTest { get; } public int RowHandle { get; } public GridColumn Column { get; } public bool InRow { get; } public bool InRowCell { get; } }
 public class GridGroupRowInfo { public string GroupText { get; set; } public GridColumn Column { get; } }
}
namespace DevExpress.XtraGrid.Localization { public enum GridStringId { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { }
namespace DevExpress.XtraGrid.Editors { public class SearchEditLookUpPopup : UserControl { } }
