// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid views), written for this program only.
// BaseView/ColumnView/GridView drive the DataGridView that GridControl hosts: rows are read from the
// DataSource through PropertyDescriptors by FieldName, then filtered (find text, column filters),
// sorted and grouped. Row handles are indexes of the data rows in that order; group rows have
// negative handles (-1, -2, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of the grid's views: update batching, layout files and the mouse/key events.</summary>
    public class BaseView : Component
    {
        private GridControl gridControl;
        internal int UpdateCount;

        /// <summary>The grid control that shows this view; setting it makes the view that control's MainView.</summary>
        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (ReferenceEquals(gridControl, value)) return;
                if (value == null)
                {
                    GridControl old = gridControl;
                    if (old != null && ReferenceEquals(old.MainView, this)) old.MainView = null;
                    gridControl = null;
                    return;
                }
                value.MainView = this;
            }
        }

        public string Name { get; set; }

        internal virtual void AttachTo(GridControl control)
        {
            if (gridControl != null && !ReferenceEquals(gridControl, control) && ReferenceEquals(gridControl.MainView, this))
                gridControl.MainView = null;
            gridControl = control;
        }

        internal virtual void DetachFrom(GridControl control)
        {
            if (ReferenceEquals(gridControl, control)) gridControl = null;
        }

        public virtual void BeginUpdate() { UpdateCount++; }

        public virtual void EndUpdate() { if (UpdateCount > 0) UpdateCount--; }

        /// <summary>Writes the layout (columns, their order, widths, sorting and grouping) to an XML file.</summary>
        public void SaveLayoutToXml(string xmlFile)
        {
            using (var stream = new FileStream(xmlFile, FileMode.Create, FileAccess.Write)) SaveLayoutCore(stream);
        }

        /// <summary>Reads a layout written by SaveLayoutToXml. A missing or unreadable file changes nothing.</summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            try
            {
                if (!File.Exists(xmlFile)) return;
                using (var stream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read, FileShare.Read)) RestoreLayoutCore(stream);
            }
            catch (Exception ex) { Trace.WriteLine("Grid layout not restored: " + ex.Message); }
        }

        /// <summary>Writes the layout at the stream's position; the stream stays open.</summary>
        public void SaveLayoutToStream(Stream stream) { SaveLayoutCore(stream); }

        /// <summary>Reads a layout from the stream's position; unreadable data changes nothing. The stream stays open.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            try { RestoreLayoutCore(stream); }
            catch (Exception ex) { Trace.WriteLine("Grid layout not restored: " + ex.Message); }
        }

        internal virtual void SaveLayoutCore(Stream stream) { }

        internal virtual void RestoreLayoutCore(Stream stream) { }

        public event EventHandler DoubleClick;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseUp;

        internal void RaiseDoubleClick(EventArgs e) { EventHandler h = DoubleClick; if (h != null) h(this, e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPressEventHandler h = KeyPress; if (h != null) h(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseEventHandler h = MouseUp; if (h != null) h(this, e); }

        /// <summary>Gives the keyboard focus to the grid; false when the view is not shown.</summary>
        public bool Focus()
        {
            if (gridControl == null) return false;
            return gridControl.Grid.Focus();
        }
    }

    /// <summary>
    /// The data part of a view: binding, columns, display texts, filtering, sorting, grouping, focus
    /// and selection, and filling the DataGridView.
    /// </summary>
    public class ColumnView : BaseView
    {
        #region Row model

        internal sealed class DataRowInfo
        {
            public object Row;
            public int ListIndex;
            public object[] Values;
            public string[] Texts;
            public object[] SortKeys;
            public int Handle;
            public GroupRowInfo Group;
        }

        internal sealed class GroupRowInfo
        {
            public int Handle;
            public int Level;
            public GridColumn Column;
            public object Key;
            public string Text;
            public string Path;
            public bool Expanded;
            public GroupRowInfo Parent;
            public DataRowInfo FirstRow;
            public int RowCount;
        }

        internal sealed class ViewRow
        {
            public DataRowInfo Data;
            public GroupRowInfo Group;
        }

        private sealed class RefComparer : IEqualityComparer<object>
        {
            public static readonly RefComparer Instance = new RefComparer();
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }

        #endregion

        private readonly GridColumnCollection columns;
        private readonly GridColumnSortInfoCollection sortInfo;
        private readonly BaseGridController dataController;
        internal readonly List<GridColumn> VisibleOrder = new List<GridColumn>();
        internal readonly List<GridColumn> GroupColumns = new List<GridColumn>();
        internal readonly List<KeyValuePair<GridColumn, ColumnSortOrder>> SortColumns = new List<KeyValuePair<GridColumn, ColumnSortOrder>>();
        private readonly Dictionary<GridColumn, string> columnFilters = new Dictionary<GridColumn, string>();
        private readonly Dictionary<string, bool> expandedState = new Dictionary<string, bool>();
        private readonly Dictionary<Type, PropertyDescriptorCollection> propertyCache = new Dictionary<Type, PropertyDescriptorCollection>();

        internal List<DataRowInfo> DataRows = new List<DataRowInfo>();
        internal List<GroupRowInfo> Groups = new List<GroupRowInfo>();
        internal List<ViewRow> Display = new List<ViewRow>();
        private List<GridColumn> builtColumns = new List<GridColumn>();
        private HashSet<object> selected = new HashSet<object>(RefComparer.Instance);
        private object focusedObject;
        private string focusedGroupPath;
        private bool focusSet;

        private bool dirty = true;
        private bool columnsDirty = true;
        private bool building;
        private bool rebuildPending;
        private bool groupingChanged;
        private int selectionBatch;
        private bool selectionChangedInBatch;
        internal bool Syncing;
        private string findFilterText = string.Empty;

        private object hookedSource;
        private readonly List<INotifyPropertyChanged> hookedItems = new List<INotifyPropertyChanged>();

        internal GridDataGridView Grid;

        public ColumnView()
        {
            columns = new GridColumnCollection(this);
            sortInfo = new GridColumnSortInfoCollection(this);
            dataController = new BaseGridController(this);
        }

        public BaseGridController DataController { get { return dataController; } }

        public GridColumnCollection Columns { get { return columns; } }

        /// <summary>Initial sorting as set by the designer.</summary>
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }

        #region Update batching and rebuilding

        public override void BeginUpdate() { base.BeginUpdate(); }

        public override void EndUpdate()
        {
            base.EndUpdate();
            if (UpdateCount == 0 && dirty) EnsureView();
        }

        /// <summary>Marks the rows as out of date. Outside Begin/EndUpdate the rows are rebuilt at once (or, for notifications, on the next message).</summary>
        internal void MarkDirty(bool columnLayout, bool deferred = false)
        {
            dirty = true;
            if (columnLayout) columnsDirty = true;
            if (UpdateCount > 0 || building) return;
            if (deferred) ScheduleRebuild();
            else EnsureView();
        }

        private void ScheduleRebuild()
        {
            GridControl gc = GridControl;
            if (rebuildPending || gc == null || !gc.IsHandleCreated) return;
            rebuildPending = true;
            try
            {
                gc.BeginInvoke((MethodInvoker)delegate { rebuildPending = false; if (dirty && UpdateCount == 0) EnsureView(); });
            }
            catch (InvalidOperationException) { rebuildPending = false; }
        }

        private void OnSourceChangedNotification()
        {
            GridControl gc = GridControl;
            if (gc != null && gc.IsHandleCreated && gc.InvokeRequired)
            {
                try { gc.BeginInvoke((MethodInvoker)delegate { MarkDirty(false, true); }); } catch (InvalidOperationException) { }
                return;
            }
            MarkDirty(false, true);
        }

        internal void OnColumnChanged(bool layout) { MarkDirty(true); }

        internal void OnColumnAdded(GridColumn column)
        {
            column.View = this;
            if (column.PendingVisible)
            {
                int index = column.PendingVisibleIndex;
                if (index < 0 || index > VisibleOrder.Count) VisibleOrder.Add(column);
                else VisibleOrder.Insert(index, column);
            }
            if (column.PendingGroupIndex >= 0) InsertGroup(column, column.PendingGroupIndex);
            if (column.PendingSortOrder != ColumnSortOrder.None) SetColumnSortOrder(column, column.PendingSortOrder);
            MarkDirty(true);
        }

        /// <summary>Builds the rows now if anything changed since the last build.</summary>
        internal void EnsureView()
        {
            if (!dirty || building) return;
            building = true;
            try
            {
                Rebuild();
            }
            finally
            {
                building = false;
            }
            FillGrid();
            if (groupingChanged)
            {
                groupingChanged = false;
                OnGroupingDone();
            }
        }

        internal virtual void OnGroupingDone() { }

        internal virtual bool DefaultGroupExpanded { get { return true; } }

        internal virtual bool ShowGroupedColumnsInGrid { get { return true; } }

        internal virtual bool MultiSelectEnabled { get { return false; } }

        #endregion

        #region Data source

        internal void OnDataSourceChanged()
        {
            focusSet = false;
            HookSource();
            MarkDirty(false);
        }

        internal override void AttachTo(GridControl control)
        {
            base.AttachTo(control);
            if (Grid != null) UnhookGrid();
            Grid = control.Grid;
            Grid.View = this;
            HookGrid();
            HookSource();
            MarkDirty(true);
        }

        internal override void DetachFrom(GridControl control)
        {
            if (Grid != null && ReferenceEquals(Grid, control.Grid))
            {
                UnhookGrid();
                Syncing = true;
                try { Grid.Rows.Clear(); Grid.Columns.Clear(); } finally { Syncing = false; }
                Grid.View = null;
                Grid = null;
            }
            base.DetachFrom(control);
            HookSource();
            dirty = true;
            columnsDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IBindingList bl = hookedSource as IBindingList;
                if (bl != null) bl.ListChanged -= OnListChanged;
                INotifyCollectionChanged nc = hookedSource as INotifyCollectionChanged;
                if (nc != null) nc.CollectionChanged -= OnCollectionChanged;
                hookedSource = null;
                foreach (INotifyPropertyChanged npc in hookedItems) npc.PropertyChanged -= OnItemPropertyChanged;
                hookedItems.Clear();
            }
            base.Dispose(disposing);
        }

        private object DataSourceObject { get { return GridControl != null ? GridControl.DataSource : null; } }

        private void HookSource()
        {
            object source = DataSourceObject;
            object target = source as IBindingList != null || source as INotifyCollectionChanged != null ? source : ResolveList(source);
            if (ReferenceEquals(target, hookedSource)) return;
            IBindingList oldBl = hookedSource as IBindingList;
            if (oldBl != null) oldBl.ListChanged -= OnListChanged;
            INotifyCollectionChanged oldNc = hookedSource as INotifyCollectionChanged;
            if (oldNc != null) oldNc.CollectionChanged -= OnCollectionChanged;
            hookedSource = null;
            IBindingList bl = target as IBindingList;
            INotifyCollectionChanged nc = target as INotifyCollectionChanged;
            if (bl != null) { bl.ListChanged += OnListChanged; hookedSource = target; }
            else if (nc != null) { nc.CollectionChanged += OnCollectionChanged; hookedSource = target; }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e) { OnSourceChangedNotification(); }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) { OnSourceChangedNotification(); }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) { OnSourceChangedNotification(); }

        private static IList ResolveList(object source)
        {
            if (source == null || source is string || source is Type) return null;
            IListSource listSource = source as IListSource;
            if (listSource != null)
            {
                try { return listSource.GetList(); } catch (Exception) { return null; }
            }
            IList list = source as IList;
            if (list != null) return list;
            IEnumerable en = source as IEnumerable;
            if (en != null)
            {
                var copy = new ArrayList();
                foreach (object o in en) copy.Add(o);
                return copy;
            }
            return null;
        }

        /// <summary>Reads a field of a row through its PropertyDescriptors; a missing field or a throwing getter gives null.</summary>
        internal object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            object current = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (current == null) return null;
                PropertyDescriptor pd = FindProperty(current, part);
                if (pd == null) return null;
                try { current = pd.GetValue(current); }
                catch (Exception) { return null; }
            }
            return current;
        }

        private PropertyDescriptor FindProperty(object row, string name)
        {
            PropertyDescriptorCollection props;
            if (row is ICustomTypeDescriptor)
                props = TypeDescriptor.GetProperties(row);
            else
            {
                Type t = row.GetType();
                if (!propertyCache.TryGetValue(t, out props))
                {
                    props = TypeDescriptor.GetProperties(t);
                    propertyCache[t] = props;
                }
            }
            return props.Find(name, false);
        }

        #endregion

        #region Building the rows

        private void Rebuild()
        {
            dirty = false;
            IList list = ResolveList(DataSourceObject);
            List<GridColumn> cols = columns.ToList();
            builtColumns = cols;

            foreach (INotifyPropertyChanged npc in hookedItems) npc.PropertyChanged -= OnItemPropertyChanged;
            hookedItems.Clear();

            var all = new List<DataRowInfo>();
            if (list != null)
            {
                int count;
                try { count = list.Count; } catch (Exception) { count = 0; }
                for (int i = 0; i < count; i++)
                {
                    object row;
                    try { row = list[i]; } catch (Exception) { continue; }
                    if (row == null) continue;
                    var info = new DataRowInfo { Row = row, ListIndex = i, Values = new object[cols.Count], Texts = new string[cols.Count] };
                    for (int c = 0; c < cols.Count; c++)
                    {
                        object value = GetFieldValue(row, cols[c].FieldName);
                        info.Values[c] = value;
                        info.Texts[c] = GetDisplayText(cols[c], value, i);
                    }
                    all.Add(info);
                    INotifyPropertyChanged npc = row as INotifyPropertyChanged;
                    if (npc != null) { npc.PropertyChanged += OnItemPropertyChanged; hookedItems.Add(npc); }
                }
            }

            // Filtering: column filters and the find text.
            var rows = new List<DataRowInfo>(all.Count);
            List<int> findColumns = GetFindColumnIndexes(cols);
            string find = (findFilterText ?? string.Empty).Trim();
            foreach (DataRowInfo r in all)
            {
                if (!PassesColumnFilters(r, cols)) continue;
                if (find.Length > 0 && !MatchesFind(r, findColumns, find)) continue;
                rows.Add(r);
            }

            // Sorting: grouped columns first, then the sorted columns.
            var keys = new List<KeyValuePair<int, ColumnSortOrder>>();
            foreach (GridColumn g in GroupColumns)
            {
                int idx = cols.IndexOf(g);
                if (idx < 0) continue;
                ColumnSortOrder order = GetColumnSortOrder(g);
                keys.Add(new KeyValuePair<int, ColumnSortOrder>(idx, order == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending));
            }
            foreach (var s in SortColumns)
            {
                if (GroupColumns.Contains(s.Key)) continue;
                int idx = cols.IndexOf(s.Key);
                if (idx >= 0 && s.Value != ColumnSortOrder.None) keys.Add(new KeyValuePair<int, ColumnSortOrder>(idx, s.Value));
            }
            foreach (DataRowInfo r in rows)
            {
                r.SortKeys = new object[cols.Count];
                foreach (var k in keys) r.SortKeys[k.Key] = GetSortKey(cols[k.Key], r, k.Key);
            }
            if (keys.Count > 0)
            {
                rows.Sort((a, b) =>
                {
                    foreach (var k in keys)
                    {
                        int c = CompareValues(a.SortKeys[k.Key], b.SortKeys[k.Key]);
                        if (c != 0) return k.Value == ColumnSortOrder.Descending ? -c : c;
                    }
                    return a.ListIndex.CompareTo(b.ListIndex);
                });
            }
            for (int i = 0; i < rows.Count; i++) rows[i].Handle = i;
            DataRows = rows;

            BuildGroups(cols);
            BuildDisplay();

            // Keep focus and selection on rows that are still shown.
            var visibleRows = new HashSet<object>(rows.Select(r => r.Row), RefComparer.Instance);
            var keep = new HashSet<object>(selected.Where(visibleRows.Contains), RefComparer.Instance);
            bool selectionLost = keep.Count != selected.Count;
            selected = keep;
            if (focusedObject != null && !visibleRows.Contains(focusedObject)) focusedObject = null;
            if (focusedGroupPath != null && !Groups.Any(g => g.Path == focusedGroupPath)) focusedGroupPath = null;
            if (focusedObject == null && focusedGroupPath == null && rows.Count > 0)
            {
                focusedObject = rows[0].Row;
                if (selected.Count == 0 && !focusSet) { selected.Add(focusedObject); selectionLost = true; }
            }
            if (!MultiSelectEnabled && focusedObject != null && (selected.Count != 1 || !selected.Contains(focusedObject)))
            {
                selected.Clear();
                selected.Add(focusedObject);
                selectionLost = true;
            }
            if (selectionLost) RaiseSelectionChanged();

            RaiseCustomDrawGroupRows();
        }

        private void BuildGroups(List<GridColumn> cols)
        {
            Groups = new List<GroupRowInfo>();
            var groupIdx = GroupColumns.Select(g => cols.IndexOf(g)).Where(i => i >= 0).ToList();
            if (groupIdx.Count == 0)
            {
                foreach (DataRowInfo r in DataRows) r.Group = null;
                return;
            }
            var open = new GroupRowInfo[groupIdx.Count];
            foreach (DataRowInfo r in DataRows)
            {
                int level = 0;
                while (level < groupIdx.Count && open[level] != null && CompareValues(open[level].Key, r.SortKeys[groupIdx[level]]) == 0) level++;
                for (int l = level; l < groupIdx.Count; l++)
                {
                    int c = groupIdx[l];
                    GridColumn col = cols[c];
                    GroupRowInfo parent = l > 0 ? open[l - 1] : null;
                    string text = r.Texts[c];
                    string path = (parent != null ? parent.Path + "\u0001" : string.Empty) + col.GetHashCode() + "=" + Convert.ToString(r.SortKeys[c], CultureInfo.InvariantCulture);
                    bool expanded;
                    if (!expandedState.TryGetValue(path, out expanded)) expanded = DefaultGroupExpanded;
                    var g = new GroupRowInfo
                    {
                        Handle = -(Groups.Count + 1),
                        Level = l,
                        Column = col,
                        Key = r.SortKeys[c],
                        Text = col.Caption + ": " + text,
                        Path = path,
                        Expanded = expanded,
                        Parent = parent,
                        FirstRow = r,
                    };
                    Groups.Add(g);
                    open[l] = g;
                }
                for (int l = 0; l < groupIdx.Count; l++) open[l].RowCount++;
                r.Group = open[groupIdx.Count - 1];
            }
        }

        private void BuildDisplay()
        {
            var display = new List<ViewRow>(DataRows.Count + Groups.Count);
            GroupRowInfo last = null;
            foreach (DataRowInfo r in DataRows)
            {
                if (r.Group != null && !ReferenceEquals(r.Group, last))
                {
                    // Add the group rows that start at this data row, outermost first.
                    var chain = new List<GroupRowInfo>();
                    for (GroupRowInfo g = r.Group; g != null && ReferenceEquals(g.FirstRow, r); g = g.Parent) chain.Add(g);
                    chain.Reverse();
                    foreach (GroupRowInfo g in chain) if (AncestorsExpanded(g)) display.Add(new ViewRow { Group = g });
                    last = r.Group;
                }
                if (r.Group == null || (r.Group.Expanded && AncestorsExpanded(r.Group))) display.Add(new ViewRow { Data = r });
            }
            Display = display;
        }

        private static bool AncestorsExpanded(GroupRowInfo g)
        {
            for (GroupRowInfo p = g.Parent; p != null; p = p.Parent) if (!p.Expanded) return false;
            return true;
        }

        private void RaiseCustomDrawGroupRows()
        {
            foreach (GroupRowInfo g in Groups)
            {
                var info = new GridGroupRowInfo(g.Column, g.Text);
                try
                {
                    OnCustomDrawGroupRow(new RowObjectCustomDrawEventArgs(g.Handle, info));
                    if (info.GroupText != null) g.Text = info.GroupText;
                }
                catch (Exception ex) { Trace.WriteLine("CustomDrawGroupRow handler failed: " + ex); }
            }
        }

        internal virtual void OnCustomDrawGroupRow(RowObjectCustomDrawEventArgs e) { }

        private string GetDisplayText(GridColumn column, object value, int listIndex)
        {
            string text = FormatValue(column, value);
            CustomColumnDisplayTextEventHandler h = customColumnDisplayText;
            if (h != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, listIndex);
                try { h(this, e); text = e.DisplayText ?? string.Empty; }
                catch (Exception ex) { Trace.WriteLine("CustomColumnDisplayText handler failed: " + ex); }
            }
            return text;
        }

        private static string FormatValue(GridColumn column, object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            RepositoryItemImageComboBox combo = column.ColumnEdit as RepositoryItemImageComboBox;
            if (combo != null)
            {
                // The item's description; an item shown only by its image has no text.
                ImageComboBoxItem item = FindComboItem(combo, value);
                if (item != null && !string.IsNullOrEmpty(item.Description)) return item.Description;
                if (item != null && GetImage(combo.SmallImages, item.ImageIndex) != null) return string.Empty;
            }
            if (!string.IsNullOrEmpty(column.DisplayFormat.FormatString)) return column.DisplayFormat.Format(value);
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                return dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("d") : dt.ToString("g");
            }
            return Convert.ToString(value);
        }

        internal static ImageComboBoxItem FindComboItem(RepositoryItemImageComboBox combo, object value)
        {
            IEnumerable items = combo.Items;
            if (items == null) return null;
            try
            {
                foreach (object o in items)
                {
                    ImageComboBoxItem item = o as ImageComboBoxItem;
                    if (item != null && Equals(item.Value, value)) return item;
                }
            }
            catch (Exception) { }
            return null;
        }

        private object GetSortKey(GridColumn column, DataRowInfo r, int index)
        {
            if (column.SortMode == DevExpress.XtraGrid.ColumnSortMode.DisplayText) return r.Texts[index];
            string sortField = column.FieldNameSortGroup;
            if (!string.IsNullOrEmpty(sortField) && sortField != column.FieldName) return GetFieldValue(r.Row, sortField);
            return r.Values[index];
        }

        internal static int CompareValues(object a, object b)
        {
            if (a == null || a == DBNull.Value) return (b == null || b == DBNull.Value) ? 0 : -1;
            if (b == null || b == DBNull.Value) return 1;
            if (a.GetType() == b.GetType())
            {
                IComparable ca = a as IComparable;
                if (ca != null) { try { return ca.CompareTo(b); } catch (Exception) { } }
            }
            else if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            }
            if (Equals(a, b)) return 0;
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is double || o is float || o is decimal || o is uint || o is ulong || o is ushort || o is sbyte;
        }

        #endregion

        #region Filtering

        /// <summary>The text of the last ApplyFindFilter; rows whose searched cells do not contain it (ignoring case) are hidden.</summary>
        public string FindFilterText
        {
            get { return findFilterText; }
            set { ApplyFindFilter(value); }
        }

        public void ApplyFindFilter(string filter)
        {
            filter = filter ?? string.Empty;
            if (filter == findFilterText) return;
            findFilterText = filter;
            MarkDirty(false);
        }

        /// <summary>Field names searched by the find filter; empty or "*" means the visible columns.</summary>
        internal virtual string FindFilterColumnList { get { return null; } }

        private List<int> GetFindColumnIndexes(List<GridColumn> cols)
        {
            var result = new List<int>();
            string list = FindFilterColumnList;
            if (!string.IsNullOrWhiteSpace(list) && list.Trim() != "*")
            {
                foreach (string name in list.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string n = name.Trim();
                    for (int i = 0; i < cols.Count; i++)
                        if ((cols[i].FieldName == n || cols[i].Name == n) && !result.Contains(i)) result.Add(i);
                }
            }
            if (result.Count == 0)
                for (int i = 0; i < cols.Count; i++) if (IsColumnVisible(cols[i]) || GroupColumns.Contains(cols[i])) result.Add(i);
            return result;
        }

        private static bool MatchesFind(DataRowInfo r, List<int> cols, string find)
        {
            foreach (int c in cols)
            {
                string t = r.Texts[c];
                if (t != null && t.IndexOf(find, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
            }
            return false;
        }

        private bool PassesColumnFilters(DataRowInfo r, List<GridColumn> cols)
        {
            foreach (var f in columnFilters)
            {
                int c = cols.IndexOf(f.Key);
                if (c < 0 || string.IsNullOrEmpty(f.Value)) continue;
                string t = r.Texts[c] ?? string.Empty;
                if (t.IndexOf(f.Value, StringComparison.CurrentCultureIgnoreCase) < 0) return false;
            }
            return true;
        }

        /// <summary>Removes the column filters set with the filter editor (the find text stays).</summary>
        public void ClearColumnsFilter()
        {
            if (columnFilters.Count == 0) return;
            columnFilters.Clear();
            MarkDirty(false);
        }

        /// <summary>
        /// A small dialog that filters one column: rows whose text in that column does not contain
        /// the entered text are hidden. An empty text removes the column's filter.
        /// </summary>
        public void ShowFilterEditor(GridColumn defaultColumn)
        {
            // This dialog only hides rows whose display text in one chosen column does not contain
            // the entered text (ignoring case). DevExpress's ShowFilterEditor opens its Filter
            // Editor, where filter criteria over several columns and operators are built.
            EnsureView();
            using (var form = new Form())
            {
                form.Text = "Filter";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new Size(320, 100);
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 300 };
                foreach (GridColumn c in columns.ToList()) combo.Items.Add(c);
                GridColumn initial = defaultColumn ?? VisibleOrder.FirstOrDefault();
                if (initial != null) combo.SelectedItem = initial;
                var text = new TextBox { Location = new Point(10, 40), Width = 300 };
                string existing;
                if (initial != null && columnFilters.TryGetValue(initial, out existing)) text.Text = existing;
                combo.SelectedIndexChanged += (s, e) =>
                {
                    string v;
                    GridColumn c = combo.SelectedItem as GridColumn;
                    text.Text = c != null && columnFilters.TryGetValue(c, out v) ? v : string.Empty;
                };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 70) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 70) };
                form.Controls.AddRange(new Control[] { combo, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                IWin32Window owner = GridControl != null ? GridControl.FindForm() : null;
                if (form.ShowDialog(owner) != DialogResult.OK) return;
                GridColumn column = combo.SelectedItem as GridColumn;
                if (column == null) return;
                if (string.IsNullOrEmpty(text.Text)) columnFilters.Remove(column);
                else columnFilters[column] = text.Text;
                MarkDirty(false);
            }
        }

        #endregion

        #region Columns: visibility, sorting, grouping

        internal bool IsColumnVisible(GridColumn column) { return VisibleOrder.Contains(column); }

        internal int GetColumnVisibleIndex(GridColumn column) { return VisibleOrder.IndexOf(column); }

        internal void SetColumnVisible(GridColumn column, bool visible)
        {
            if (visible == VisibleOrder.Contains(column)) return;
            if (visible) VisibleOrder.Add(column); else VisibleOrder.Remove(column);
            MarkDirty(true);
        }

        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            int current = VisibleOrder.IndexOf(column);
            if (index < 0)
            {
                if (current < 0) return;
                VisibleOrder.RemoveAt(current);
            }
            else
            {
                if (current == index) return;
                if (current >= 0) VisibleOrder.RemoveAt(current);
                VisibleOrder.Insert(Math.Min(index, VisibleOrder.Count), column);
            }
            MarkDirty(true);
        }

        internal ColumnSortOrder GetColumnSortOrder(GridColumn column)
        {
            foreach (var s in SortColumns) if (ReferenceEquals(s.Key, column)) return s.Value;
            return ColumnSortOrder.None;
        }

        internal void SetColumnSortOrder(GridColumn column, ColumnSortOrder order)
        {
            int index = SortColumns.FindIndex(s => ReferenceEquals(s.Key, column));
            if (order == ColumnSortOrder.None)
            {
                if (index < 0) return;
                SortColumns.RemoveAt(index);
            }
            else if (index >= 0)
            {
                if (SortColumns[index].Value == order) return;
                SortColumns[index] = new KeyValuePair<GridColumn, ColumnSortOrder>(column, order);
            }
            else SortColumns.Add(new KeyValuePair<GridColumn, ColumnSortOrder>(column, order));
            MarkDirty(true);
        }

        /// <summary>Sorts by this column only (besides the grouped columns), as a header click does.</summary>
        internal void SortByColumnOnly(GridColumn column, ColumnSortOrder order)
        {
            BeginUpdate();
            try
            {
                foreach (var s in SortColumns.ToList())
                    if (!ReferenceEquals(s.Key, column) && !GroupColumns.Contains(s.Key)) SortColumns.Remove(s);
                SetColumnSortOrder(column, order);
                MarkDirty(true);
            }
            finally { EndUpdate(); }
        }

        internal int GetColumnGroupIndex(GridColumn column) { return GroupColumns.IndexOf(column); }

        internal void SetColumnGroupIndex(GridColumn column, int index)
        {
            int current = GroupColumns.IndexOf(column);
            if (index < 0)
            {
                if (current < 0) return;
                GroupColumns.RemoveAt(current);
            }
            else
            {
                if (current >= 0 && (current == index || (index >= GroupColumns.Count && current == GroupColumns.Count - 1))) return;
                if (current >= 0) GroupColumns.RemoveAt(current);
                InsertGroup(column, index);
            }
            groupingChanged = true;
            MarkDirty(true);
        }

        private void InsertGroup(GridColumn column, int index)
        {
            if (GroupColumns.Contains(column)) return;
            GroupColumns.Insert(Math.Min(Math.Max(index, 0), GroupColumns.Count), column);
            if (GetColumnSortOrder(column) == ColumnSortOrder.None)
                SortColumns.Add(new KeyValuePair<GridColumn, ColumnSortOrder>(column, ColumnSortOrder.Ascending));
            groupingChanged = true;
        }

        internal void ClearGroupingCore()
        {
            if (GroupColumns.Count == 0) return;
            GroupColumns.Clear();
            groupingChanged = true;
            MarkDirty(true);
        }

        internal void SetAllGroupsExpanded(bool expanded)
        {
            EnsureView();
            foreach (GroupRowInfo g in Groups) { g.Expanded = expanded; expandedState[g.Path] = expanded; }
            BuildDisplay();
            FillGrid();
        }

        internal void ToggleGroup(GroupRowInfo g, bool? expand = null)
        {
            bool value = expand ?? !g.Expanded;
            if (g.Expanded == value) return;
            g.Expanded = value;
            expandedState[g.Path] = value;
            focusedObject = null;
            focusedGroupPath = g.Path;
            BuildDisplay();
            FillGrid();
        }

        #endregion

        #region Row handles, focus and selection

        /// <summary>Number of data rows that pass the filters (group rows are not counted).</summary>
        public int RowCount { get { EnsureView(); return DataRows.Count; } }

        /// <summary>Number of data rows that pass the filters.</summary>
        public int DataRowCount { get { EnsureView(); return DataRows.Count; } }

        internal DataRowInfo GetDataRow(int handle)
        {
            EnsureView();
            return handle >= 0 && handle < DataRows.Count ? DataRows[handle] : null;
        }

        internal GroupRowInfo GetGroupRow(int handle)
        {
            EnsureView();
            int index = -handle - 1;
            return handle < 0 && handle != GridControl.InvalidRowHandle && index < Groups.Count ? Groups[index] : null;
        }

        /// <summary>The row object of a data row handle; null for group rows and invalid handles.</summary>
        public object GetRow(int rowHandle)
        {
            DataRowInfo r = GetDataRow(rowHandle);
            return r != null ? r.Row : null;
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        /// <summary>The text a data row shows in the column (CustomColumnDisplayText applied); empty for other handles.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            DataRowInfo r = GetDataRow(rowHandle);
            int idx = builtColumns.IndexOf(column);
            return r != null && idx >= 0 ? r.Texts[idx] : string.Empty;
        }

        internal int FindRowHandle(object value)
        {
            EnsureView();
            if (value == null) return GridControl.InvalidRowHandle;
            foreach (DataRowInfo r in DataRows) if (ReferenceEquals(r.Row, value)) return r.Handle;
            foreach (DataRowInfo r in DataRows) if (Equals(r.Row, value)) return r.Handle;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>Handle of the focused row (negative for a group row); GridControl.InvalidRowHandle when nothing is focused.</summary>
        public int FocusedRowHandle
        {
            get
            {
                EnsureView();
                if (focusedObject != null)
                {
                    foreach (DataRowInfo r in DataRows) if (ReferenceEquals(r.Row, focusedObject)) return r.Handle;
                }
                if (focusedGroupPath != null)
                {
                    foreach (GroupRowInfo g in Groups) if (g.Path == focusedGroupPath) return g.Handle;
                }
                return GridControl.InvalidRowHandle;
            }
            set
            {
                EnsureView();
                focusSet = true;
                DataRowInfo r = GetDataRow(value);
                GroupRowInfo g = r == null ? GetGroupRow(value) : null;
                bool displayChanged = false;
                if (r != null)
                {
                    focusedObject = r.Row;
                    focusedGroupPath = null;
                    if (ExpandParents(r.Group)) { BuildDisplay(); displayChanged = true; }
                    if (!MultiSelectEnabled && !(selected.Count == 1 && selected.Contains(r.Row)))
                    {
                        selected.Clear();
                        selected.Add(r.Row);
                        SelectionModified();
                    }
                }
                else if (g != null)
                {
                    focusedObject = null;
                    focusedGroupPath = g.Path;
                    if (ExpandParents(g.Parent)) { BuildDisplay(); displayChanged = true; }
                }
                else
                {
                    focusedObject = null;
                    focusedGroupPath = null;
                }
                if (displayChanged || Grid == null || Grid.Rows.Count != Display.Count) FillGrid();
                else SyncGridSelection();
            }
        }

        private bool ExpandParents(GroupRowInfo g)
        {
            bool changed = false;
            for (; g != null; g = g.Parent)
            {
                if (!g.Expanded) { g.Expanded = true; expandedState[g.Path] = true; changed = true; }
            }
            return changed;
        }

        /// <summary>
        /// In this stub, setting FocusedColumn only stores the column; the DataGridView's current
        /// cell is not moved. In DevExpress, setting it moves focus to that column's cell in the
        /// focused row. The stored value changes when the grid's current cell changes (see
        /// OnGridCurrentCellChanged).
        /// </summary>
        public GridColumn FocusedColumn { get; set; }

        /// <summary>Handles of the selected data rows, in view order.</summary>
        public int[] GetSelectedRows()
        {
            EnsureView();
            var result = new List<int>();
            foreach (DataRowInfo r in DataRows) if (selected.Contains(r.Row)) result.Add(r.Handle);
            return result.ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public void SelectRow(int rowHandle)
        {
            DataRowInfo r = GetDataRow(rowHandle);
            if (r == null || selected.Contains(r.Row)) return;
            if (!MultiSelectEnabled) selected.Clear();
            selected.Add(r.Row);
            SelectionModified();
        }

        public void ClearSelection()
        {
            EnsureView();
            if (selected.Count == 0) return;
            selected.Clear();
            SelectionModified();
        }

        /// <summary>Starts a batch of selection changes; SelectionChanged is raised once at EndSelection.</summary>
        public void BeginSelection() { selectionBatch++; }

        public void EndSelection()
        {
            if (selectionBatch > 0) selectionBatch--;
            if (selectionBatch == 0 && selectionChangedInBatch)
            {
                selectionChangedInBatch = false;
                SyncGridSelection();
                RaiseSelectionChanged();
            }
        }

        private void SelectionModified()
        {
            if (selectionBatch > 0) { selectionChangedInBatch = true; return; }
            SyncGridSelection();
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            if (selectionBatch > 0) { selectionChangedInBatch = true; return; }
            SelectionChangedEventHandler h = SelectionChanged;
            if (h != null) h(this, new SelectionChangedEventArgs());
        }

        #endregion

        #region Events

        private CustomColumnDisplayTextEventHandler customColumnDisplayText;

        /// <summary>Lets handlers set a cell's text. Adding or removing a handler rebuilds the rows.</summary>
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText
        {
            add { customColumnDisplayText += value; MarkDirty(false); }
            remove { customColumnDisplayText -= value; MarkDirty(false); }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        #endregion

        #region Filling and driving the DataGridView

        private void HookGrid()
        {
            GridDataGridView g = Grid;
            g.CellFormatting += OnGridCellFormatting;
            g.CellPainting += OnGridCellPainting;
            g.SelectionChanged += OnGridSelectionChanged;
            g.CurrentCellChanged += OnGridCurrentCellChanged;
            g.MouseDown += OnGridMouseDown;
            g.MouseUp += OnGridMouseUp;
            g.DoubleClick += OnGridDoubleClick;
            g.KeyPress += OnGridKeyPress;
            g.ColumnHeaderMouseClick += OnGridColumnHeaderMouseClick;
            g.ColumnWidthChanged += OnGridColumnWidthChanged;
            g.ColumnDisplayIndexChanged += OnGridColumnDisplayIndexChanged;
            g.RowHeightChanged += OnGridRowHeightChanged;
        }

        private void UnhookGrid()
        {
            GridDataGridView g = Grid;
            g.CellFormatting -= OnGridCellFormatting;
            g.CellPainting -= OnGridCellPainting;
            g.SelectionChanged -= OnGridSelectionChanged;
            g.CurrentCellChanged -= OnGridCurrentCellChanged;
            g.MouseDown -= OnGridMouseDown;
            g.MouseUp -= OnGridMouseUp;
            g.DoubleClick -= OnGridDoubleClick;
            g.KeyPress -= OnGridKeyPress;
            g.ColumnHeaderMouseClick -= OnGridColumnHeaderMouseClick;
            g.ColumnWidthChanged -= OnGridColumnWidthChanged;
            g.ColumnDisplayIndexChanged -= OnGridColumnDisplayIndexChanged;
            g.RowHeightChanged -= OnGridRowHeightChanged;
        }

        internal virtual void ApplyGridOptions(GridDataGridView g) { }

        internal virtual void UpdateGroupPanel() { }

        internal virtual int RowHeightValue { get { return -1; } }

        internal virtual bool RowAutoHeightValue { get { return false; } }

        private void SyncColumns()
        {
            GridDataGridView g = Grid;
            columnsDirty = false;
            g.Columns.Clear();
            var list = new List<DataGridViewColumn>();
            foreach (GridColumn col in VisibleOrder)
            {
                if (columns.IndexOf(col) < 0) continue;
                if (!ShowGroupedColumnsInGrid && GroupColumns.Contains(col)) continue;
                var dc = new DataGridViewTextBoxColumn();
                dc.Name = string.IsNullOrEmpty(col.Name) ? col.FieldName : col.Name;
                dc.HeaderText = col.Caption;
                dc.Tag = col;
                dc.ReadOnly = true;
                dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                dc.MinimumWidth = Math.Max(2, col.MinWidth);
                int width = col.Width;
                if (col.MaxWidth > 0) width = Math.Min(width, col.MaxWidth);
                width = Math.Max(width, dc.MinimumWidth);
                dc.Width = width;
                dc.FillWeight = Math.Max(1, width);
                if (col.OptionsColumn.FixedWidth) { dc.Resizable = DataGridViewTriState.False; dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; }
                AppearanceObject ap = col.AppearanceCell;
                if (ap != null && ap.TextOptions != null)
                {
                    switch (ap.TextOptions.HAlignment)
                    {
                        case HorzAlignment.Center: dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; break;
                        case HorzAlignment.Far: dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; break;
                        case HorzAlignment.Near: dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; break;
                    }
                }
                ColumnSortOrder order = GetColumnSortOrder(col);
                dc.HeaderCell.SortGlyphDirection = order == ColumnSortOrder.Ascending ? SortOrder.Ascending : order == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                list.Add(dc);
            }
            g.Columns.AddRange(list.ToArray());
        }

        /// <summary>Copies the rows, focus and selection into the DataGridView, keeping its scroll position.</summary>
        internal void FillGrid()
        {
            GridDataGridView g = Grid;
            if (g == null || building) return;
            Syncing = true;
            try
            {
                object topKey = TopKey();
                ApplyGridOptions(g);
                UpdateGroupPanel();
                if (columnsDirty) SyncColumns();
                g.Rows.Clear();
                int colCount = g.Columns.Count;
                if (colCount > 0 && Display.Count > 0)
                {
                    var rows = new DataGridViewRow[Display.Count];
                    int height = RowHeightValue;
                    for (int i = 0; i < Display.Count; i++)
                    {
                        ViewRow vr = Display[i];
                        var row = new DataGridViewRow();
                        row.CreateCells(g);
                        row.Tag = vr;
                        if (vr.Data != null)
                        {
                            for (int c = 0; c < colCount; c++)
                            {
                                int idx = builtColumns.IndexOf((GridColumn)g.Columns[c].Tag);
                                row.Cells[c].Value = idx >= 0 ? vr.Data.Texts[idx] : string.Empty;
                            }
                        }
                        if (height > 0) row.Height = Math.Max(height, 4);
                        rows[i] = row;
                    }
                    g.Rows.AddRange(rows);
                }
                SyncGridFocusAndSelection(topKey);
            }
            catch (Exception ex) { Trace.WriteLine("Grid fill failed: " + ex); }
            finally { Syncing = false; }
        }

        private object TopKey()
        {
            GridDataGridView g = Grid;
            if (g == null || g.Rows.Count == 0) return null;
            int top = g.TopRowDisplayIndex;
            if (top < 0 || top >= g.Rows.Count) return null;
            ViewRow vr = g.Rows[top].Tag as ViewRow;
            if (vr == null) return null;
            return vr.Data != null ? vr.Data.Row : (object)("\u0002" + vr.Group.Path);
        }

        private int DisplayIndexOfKey(object key)
        {
            if (key == null) return -1;
            string path = key as string;
            for (int i = 0; i < Display.Count; i++)
            {
                ViewRow vr = Display[i];
                if (vr.Data != null ? ReferenceEquals(vr.Data.Row, key) : (path != null && "\u0002" + vr.Group.Path == path)) return i;
            }
            return -1;
        }

        private int FocusedDisplayIndex()
        {
            if (focusedObject != null) return DisplayIndexOfKey(focusedObject);
            if (focusedGroupPath != null) return DisplayIndexOfKey("\u0002" + focusedGroupPath);
            return -1;
        }

        private void SyncGridFocusAndSelection(object topKey)
        {
            GridDataGridView g = Grid;
            if (g == null || g.Columns.Count == 0) return;
            int focus = FocusedDisplayIndex();
            int firstCol = FirstVisibleColumnIndex(g);
            if (focus >= 0 && firstCol >= 0)
            {
                try { g.CurrentCell = g.Rows[focus].Cells[firstCol]; } catch (Exception) { }
            }
            else
            {
                try { g.CurrentCell = null; } catch (Exception) { }
            }
            SyncGridSelectionCore();
            int top = DisplayIndexOfKey(topKey);
            SetFirstDisplayed(Math.Max(0, top));
        }

        private static int FirstVisibleColumnIndex(DataGridView g)
        {
            DataGridViewColumn c = g.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return c != null ? c.Index : -1;
        }

        private void SyncGridSelection()
        {
            if (Grid == null) return;
            bool old = Syncing;
            Syncing = true;
            try
            {
                int focus = FocusedDisplayIndex();
                int firstCol = FirstVisibleColumnIndex(Grid);
                if (focus >= 0 && firstCol >= 0 && (Grid.CurrentCell == null || Grid.CurrentCell.RowIndex != focus))
                {
                    try { Grid.CurrentCell = Grid.Rows[focus].Cells[firstCol]; } catch (Exception) { }
                }
                else if (focus < 0 && Grid.CurrentCell != null)
                {
                    try { Grid.CurrentCell = null; } catch (Exception) { }
                }
                SyncGridSelectionCore();
            }
            finally { Syncing = old; }
        }

        private void SyncGridSelectionCore()
        {
            GridDataGridView g = Grid;
            for (int i = 0; i < g.Rows.Count; i++)
            {
                ViewRow vr = g.Rows[i].Tag as ViewRow;
                bool sel = vr != null && vr.Data != null && selected.Contains(vr.Data.Row);
                if (g.Rows[i].Selected != sel) g.Rows[i].Selected = sel;
            }
        }

        internal void SetFirstDisplayed(int displayIndex)
        {
            GridDataGridView g = Grid;
            if (g == null || displayIndex < 0 || displayIndex >= g.Rows.Count) return;
            g.ScrollToRowIndex(displayIndex);
        }

        internal ViewRow ViewRowAt(int gridRowIndex)
        {
            if (Grid == null || gridRowIndex < 0 || gridRowIndex >= Grid.Rows.Count) return null;
            return Grid.Rows[gridRowIndex].Tag as ViewRow;
        }

        internal int DisplayIndexOfHandle(int handle)
        {
            EnsureView();
            for (int i = 0; i < Display.Count; i++)
            {
                ViewRow vr = Display[i];
                if (vr.Data != null ? vr.Data.Handle == handle : vr.Group.Handle == handle) return i;
            }
            return -1;
        }

        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            if (Syncing || Grid == null) return;
            var now = new HashSet<object>(RefComparer.Instance);
            foreach (DataGridViewRow row in Grid.SelectedRows)
            {
                ViewRow vr = row.Tag as ViewRow;
                if (vr != null && vr.Data != null) now.Add(vr.Data.Row);
            }
            if (now.SetEquals(selected)) return;
            selected = now;
            RaiseSelectionChanged();
        }

        private void OnGridCurrentCellChanged(object sender, EventArgs e)
        {
            if (Syncing || Grid == null || Grid.CurrentCell == null) return;
            ViewRow vr = ViewRowAt(Grid.CurrentCell.RowIndex);
            if (vr == null) return;
            focusSet = true;
            if (vr.Data != null) { focusedObject = vr.Data.Row; focusedGroupPath = null; }
            else { focusedObject = null; focusedGroupPath = vr.Group.Path; }
            FocusedColumn = Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn;
        }

        private void OnGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            ViewRow vr = ViewRowAt(e.RowIndex);
            if (dirty || vr == null || vr.Data == null || e.ColumnIndex < 0) return;
            GridColumn column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null) return;
            int idx = builtColumns.IndexOf(column);
            Font font = e.CellStyle.Font ?? Grid.Font;
            var appearance = new AppearanceObject();
            appearance.BackColor = e.CellStyle.BackColor;
            appearance.ForeColor = e.CellStyle.ForeColor;
            appearance.Font = font;
            try
            {
                OnRowCellStyle(vr.Data.Handle, column, idx >= 0 ? vr.Data.Values[idx] : null, appearance);
            }
            catch (Exception ex) { Trace.WriteLine("RowCellStyle handler failed: " + ex); return; }
            if (appearance.BackColor != e.CellStyle.BackColor && !appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.ForeColor != e.CellStyle.ForeColor && !appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.Font != null && !ReferenceEquals(appearance.Font, font)) e.CellStyle.Font = appearance.Font;
        }

        internal virtual void OnRowCellStyle(int rowHandle, GridColumn column, object value, AppearanceObject appearance) { }

        private void OnGridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            ViewRow vr = ViewRowAt(e.RowIndex);
            if (vr == null) return;
            try
            {
                if (vr.Group != null) PaintGroupCell(e, vr.Group);
                else PaintImageCell(e, vr.Data);
            }
            catch (Exception ex) { Trace.WriteLine("Grid paint failed: " + ex.Message); }
        }

        private void PaintGroupCell(DataGridViewCellPaintingEventArgs e, GroupRowInfo group)
        {
            GridDataGridView g = Grid;
            Graphics gr = e.Graphics;
            bool selectedRow = g.Rows[e.RowIndex].Selected || (g.CurrentCell != null && g.CurrentCell.RowIndex == e.RowIndex);
            Color back = selectedRow ? SystemColors.Highlight : SystemColors.Control;
            Color fore = selectedRow ? SystemColors.HighlightText : SystemColors.ControlText;
            using (var b = new SolidBrush(back)) gr.FillRectangle(b, e.CellBounds);
            using (var p = new Pen(SystemColors.ControlDark)) gr.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
            int rowLeft = (g.RowHeadersVisible ? g.RowHeadersWidth : 0) - g.HorizontalScrollingOffset;
            int x = rowLeft + 4 + group.Level * 16;
            var glyph = new Rectangle(x, e.CellBounds.Top + (e.CellBounds.Height - 9) / 2, 9, 9);
            GraphicsState state = gr.Save();
            gr.SetClip(e.CellBounds);
            using (var p = new Pen(fore))
            {
                gr.DrawRectangle(p, glyph);
                gr.DrawLine(p, glyph.Left + 2, glyph.Top + 4, glyph.Right - 2, glyph.Top + 4);
                if (!group.Expanded) gr.DrawLine(p, glyph.Left + 4, glyph.Top + 2, glyph.Left + 4, glyph.Bottom - 2);
            }
            using (var font = new Font(g.Font, FontStyle.Bold))
            {
                var textRect = new Rectangle(glyph.Right + 6, e.CellBounds.Top, 4000, e.CellBounds.Height);
                TextRenderer.DrawText(gr, group.Text ?? string.Empty, font, textRect, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            }
            gr.Restore(state);
            e.Handled = true;
        }

        private void PaintImageCell(DataGridViewCellPaintingEventArgs e, DataRowInfo data)
        {
            GridColumn column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            RepositoryItemImageComboBox combo = column != null ? column.ColumnEdit as RepositoryItemImageComboBox : null;
            if (combo == null) return;
            int idx = builtColumns.IndexOf(column);
            if (idx < 0) return;
            ImageComboBoxItem item = FindComboItem(combo, data.Values[idx]);
            Image image = item != null ? GetImage(combo.SmallImages, item.ImageIndex) : null;
            if (image == null) return;
            e.PaintBackground(e.CellBounds, true);
            int x = e.CellBounds.Left + (e.CellBounds.Width - image.Width) / 2;
            if (combo.GlyphAlignment == HorzAlignment.Near) x = e.CellBounds.Left + 2;
            else if (combo.GlyphAlignment == HorzAlignment.Far) x = e.CellBounds.Right - image.Width - 2;
            int y = e.CellBounds.Top + (e.CellBounds.Height - image.Height) / 2;
            e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
            if (!string.IsNullOrEmpty(item.Description))
            {
                var rect = new Rectangle(x + image.Width + 2, e.CellBounds.Top, Math.Max(0, e.CellBounds.Right - x - image.Width - 2), e.CellBounds.Height);
                TextRenderer.DrawText(e.Graphics, item.Description, e.CellStyle.Font, rect, e.State.HasFlag(DataGridViewElementStates.Selected) ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.Handled = true;
        }

        /// <summary>Gets image number index from an ImageList or from any object with an indexable Images list.</summary>
        private static Image GetImage(object images, int index)
        {
            if (images == null || index < 0) return null;
            try
            {
                ImageList il = images as ImageList;
                if (il != null) return index < il.Images.Count ? il.Images[index] : null;
                object list = images;
                PropertyDescriptor pd = TypeDescriptor.GetProperties(images).Find("Images", false);
                if (pd != null) list = pd.GetValue(images);
                IList ilist = list as IList;
                if (ilist != null) return index < ilist.Count ? ilist[index] as Image : null;
                ImageList.ImageCollection ic = list as ImageList.ImageCollection;
                if (ic != null) return index < ic.Count ? ic[index] : null;
            }
            catch (Exception) { }
            return null;
        }

        private Point lastMouseDown;

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            lastMouseDown = e.Location;
            DataGridView.HitTestInfo hit = Grid.HitTest(e.X, e.Y);
            ViewRow vr = hit.RowIndex >= 0 ? ViewRowAt(hit.RowIndex) : null;
            if (vr != null && vr.Group != null && e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                int rowLeft = (Grid.RowHeadersVisible ? Grid.RowHeadersWidth : 0) - Grid.HorizontalScrollingOffset;
                int glyphX = rowLeft + 4 + vr.Group.Level * 16;
                if (e.X >= glyphX - 3 && e.X <= glyphX + 13) ToggleGroup(vr.Group);
                return;
            }
            if (vr != null && vr.Data != null && e.Button == MouseButtons.Right && !selected.Contains(vr.Data.Row))
            {
                // A right click focuses and selects the row under the mouse before the menu shows.
                focusedObject = vr.Data.Row;
                focusedGroupPath = null;
                focusSet = true;
                selected.Clear();
                selected.Add(vr.Data.Row);
                SyncGridSelection();
                RaiseSelectionChanged();
            }
        }

        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            Point p = ToControlPoint(e.Location);
            RaiseMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            if (e.Button == MouseButtons.Right) OnContextMenuRequested(e.Location);
        }

        /// <summary>Right click on the rows; p is in DataGridView coordinates.</summary>
        internal virtual void OnContextMenuRequested(Point p) { }

        /// <summary>DataGridView coordinates to grid control coordinates (the group panel may sit above the rows).</summary>
        internal Point ToControlPoint(Point p) { return Grid == null ? p : new Point(p.X + Grid.Left, p.Y + Grid.Top); }

        internal Point ToGridPoint(Point p) { return Grid == null ? p : new Point(p.X - Grid.Left, p.Y - Grid.Top); }

        private void OnGridDoubleClick(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo hit = Grid.HitTest(lastMouseDown.X, lastMouseDown.Y);
            ViewRow vr = hit.RowIndex >= 0 ? ViewRowAt(hit.RowIndex) : null;
            if (vr != null && vr.Group != null) { ToggleGroup(vr.Group); return; }
            RaiseDoubleClick(e);
        }

        private void OnGridKeyPress(object sender, KeyPressEventArgs e) { RaiseKeyPress(e); }

        /// <summary>Enter raises KeyPress('\r') instead of moving down; Left/Right collapse or expand a focused group row.</summary>
        internal bool HandleGridKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                var e = new KeyPressEventArgs('\r');
                RaiseKeyPress(e);
                return true;
            }
            if ((keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Add || keyData == Keys.Subtract) && Grid != null && Grid.CurrentCell != null)
            {
                ViewRow vr = ViewRowAt(Grid.CurrentCell.RowIndex);
                if (vr != null && vr.Group != null)
                {
                    ToggleGroup(vr.Group, keyData == Keys.Right || keyData == Keys.Add);
                    return true;
                }
            }
            return false;
        }

        private void OnGridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0) return;
            GridColumn column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null) return;
            // Keyboard modifiers are ignored here: every left click on a header sorts by that
            // column alone and flips between ascending and descending. In DevExpress, a
            // Shift+click adds the column to the existing sort and a Ctrl+click removes its
            // sorting.
            ColumnSortOrder order = GetColumnSortOrder(column) == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            SortByColumnOnly(column, order);
        }

        private void OnGridColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (Syncing) return;
            if (Grid.LayingOut == 0 && e.Column.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
            {
                // A width given to a Fill column (a dragged border): it keeps it, the other Fill columns share what is left.
                var others = Grid.Columns.Cast<DataGridViewColumn>().Where(c => c != e.Column && c.Visible && c.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill).ToList();
                float share = Math.Max(1, Grid.FillSpace - e.Column.Width) / (float)others.Sum(c => c.Width);
                e.Column.FillWeight = e.Column.Width;
                foreach (DataGridViewColumn c in others) c.FillWeight = c.Width * share;
                Grid.PerformLayout();
            }
            foreach (DataGridViewColumn dc in Grid.Columns)
            {
                GridColumn col = dc.Tag as GridColumn;
                if (col != null) col.SetWidthFromGrid(dc.Width);
            }
        }

        private void OnGridColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (Syncing) return;
            var shown = Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Tag is GridColumn).OrderBy(c => c.DisplayIndex).Select(c => (GridColumn)c.Tag).ToList();
            if (shown.Count != Grid.Columns.Count) return;
            // Hidden grouped columns keep their place at the end of the visible order.
            var rest = VisibleOrder.Where(c => !shown.Contains(c)).ToList();
            VisibleOrder.Clear();
            VisibleOrder.AddRange(shown);
            VisibleOrder.AddRange(rest);
        }

        private void OnGridRowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            if (Syncing || RowAutoHeightValue) return;
            OnUserRowHeight(e.Row.Height);
        }

        internal virtual void OnUserRowHeight(int height) { }

        #endregion

        #region Layout file

        internal override void SaveLayoutCore(Stream stream)
        {
            EnsureView();
            var root = new XElement("GridLayout", new XAttribute("version", "1"));
            var view = new XElement("View");
            SaveViewSettings(view);
            root.Add(view);
            List<GridColumn> cols = columns.ToList();
            for (int i = 0; i < cols.Count; i++)
            {
                GridColumn c = cols[i];
                int sortIndex = SortColumns.FindIndex(s => ReferenceEquals(s.Key, c));
                root.Add(new XElement("Column",
                    new XAttribute("name", c.Name ?? string.Empty),
                    new XAttribute("field", c.FieldName ?? string.Empty),
                    new XAttribute("visibleIndex", VisibleOrder.IndexOf(c)),
                    new XAttribute("width", c.Width),
                    new XAttribute("groupIndex", GroupColumns.IndexOf(c)),
                    new XAttribute("sortIndex", sortIndex),
                    new XAttribute("sortOrder", sortIndex >= 0 ? SortColumns[sortIndex].Value.ToString() : "None")));
            }
            var settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings)) new XDocument(root).Save(w);
        }

        internal virtual void SaveViewSettings(XElement view) { }

        internal virtual void RestoreViewSettings(XElement view) { }

        internal override void RestoreLayoutCore(Stream stream)
        {
            XDocument doc;
            var settings = new XmlReaderSettings { CloseInput = false, DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (XmlReader r = XmlReader.Create(stream, settings)) doc = XDocument.Load(r);
            XElement root = doc.Root;
            // Only documents whose root is GridLayout, as SaveLayoutCore writes them, are read. A
            // layout file saved by the DevExpress grid itself has a different root element, so
            // this stub leaves the view unchanged for it.
            if (root == null || root.Name != "GridLayout") return;

            List<GridColumn> cols = columns.ToList();
            var entries = new List<Tuple<GridColumn, int, int, int, int, ColumnSortOrder>>();
            foreach (XElement e in root.Elements("Column"))
            {
                string name = (string)e.Attribute("name") ?? string.Empty;
                string field = (string)e.Attribute("field") ?? string.Empty;
                GridColumn c = cols.FirstOrDefault(x => name.Length > 0 && x.Name == name) ?? cols.FirstOrDefault(x => field.Length > 0 && x.FieldName == field);
                if (c == null) continue;
                ColumnSortOrder order;
                if (!Enum.TryParse((string)e.Attribute("sortOrder") ?? "None", out order)) order = ColumnSortOrder.None;
                entries.Add(Tuple.Create(c, ParseInt(e, "visibleIndex", -1), ParseInt(e, "width", c.Width), ParseInt(e, "groupIndex", -1), ParseInt(e, "sortIndex", -1), order));
            }

            BeginUpdate();
            try
            {
                XElement view = root.Element("View");
                if (view != null) RestoreViewSettings(view);
                if (entries.Count > 0)
                {
                    var listed = entries.Select(t => t.Item1).ToList();
                    var others = VisibleOrder.Where(c => !listed.Contains(c)).ToList();
                    VisibleOrder.Clear();
                    VisibleOrder.AddRange(entries.Where(t => t.Item2 >= 0).OrderBy(t => t.Item2).Select(t => t.Item1));
                    VisibleOrder.AddRange(others);
                    foreach (var t in entries) t.Item1.SetWidthFromGrid(t.Item3);
                    GroupColumns.RemoveAll(listed.Contains);
                    GroupColumns.AddRange(entries.Where(t => t.Item4 >= 0).OrderBy(t => t.Item4).Select(t => t.Item1));
                    SortColumns.RemoveAll(s => listed.Contains(s.Key));
                    SortColumns.AddRange(entries.Where(t => t.Item5 >= 0 && t.Item6 != ColumnSortOrder.None).OrderBy(t => t.Item5)
                        .Select(t => new KeyValuePair<GridColumn, ColumnSortOrder>(t.Item1, t.Item6)));
                    groupingChanged = true;
                }
                MarkDirty(true);
            }
            finally { EndUpdate(); }
        }

        private static int ParseInt(XElement e, string name, int fallback)
        {
            int v;
            string s = (string)e.Attribute(name);
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : fallback;
        }

        #endregion
    }
}
