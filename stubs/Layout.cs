// Stand-in for the DevExpress WinForms layout control (DevExpress.XtraLayout and DevExpress.XtraLayout.Utils),
// written for this program on plain System.Windows.Forms. The LayoutControl is a Panel that places the control of
// each LayoutControlItem at the item's designer Location/Size (relative to its groups), draws item captions,
// group frames and the tab headers of tabbed groups, hides the controls of items with Visibility = Never or
// ContentVisible = false, and stretches the items that touch the right/bottom edge when it is resized.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraLayout.Utils; using Padding = DevExpress.XtraLayout.Utils.Padding;
namespace DevExpress.XtraLayout.Utils {
 /// <summary>Inner spacing of a layout item (note the constructor order: left, right, top, bottom).</summary>
 public struct Padding {
  public Padding(int all) : this(all, all, all, all) { }
  public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
  public int Left { get; private set; } public int Right { get; private set; } public int Top { get; private set; } public int Bottom { get; private set; }
  internal Rectangle Deflate(Rectangle r) { return new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Left - Right), Math.Max(0, r.Height - Top - Bottom)); }
 }
 public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
}
namespace DevExpress.XtraLayout {
 public enum SizeConstraintsType { Default, Custom, SupportHorzAlignment }
 public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
 public class BaseLayoutItemOptionsToolTip { public string IconToolTip { get; set; } public string IconToolTipTitle { get; set; } public ToolTipIconType IconToolTipIconType { get; set; } public string ToolTip { get; set; } }

 /// <summary>Common part of layout items and groups: designer geometry, caption and visibility.</summary>
 public class BaseLayoutItem : Component, ISupportInitialize {
  string text; Point location; Size size; Padding? padding; Padding spacing; bool textVisible = true; Size textSize; LayoutVisibility visibility;
  Locations textLocation; int textToControlDistance = 5; Image image;
  readonly AppearanceObject appearanceItemCaption = new AppearanceObject(); readonly BaseLayoutItemOptionsToolTip optionsToolTip = new BaseLayoutItemOptionsToolTip();
  public BaseLayoutItem() { appearanceItemCaption.Changed += (s, e) => Changed(); }
  public string Name { get; set; }
  public string Text { get { return text; } set { text = value; Changed(); } }
  public string CustomizationFormText { get; set; }
  public Point Location { get { return location; } set { location = value; Changed(); } }
  public Size Size { get { return size; } set { size = value; Changed(); } }
  public Padding Padding { get { return padding ?? DefaultPadding; } set { padding = value; Changed(); } }
  public Padding Spacing { get { return spacing; } set { spacing = value; Changed(); } }
  public bool TextVisible { get { return textVisible; } set { textVisible = value; Changed(); } }
  public Size TextSize { get { return textSize; } set { textSize = value; Changed(); } }
  public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; Changed(); } }
  public AppearanceObject AppearanceItemCaption { get { return appearanceItemCaption; } }
  /// <summary>
  /// AllowHotTrack is only stored in this stub, so items are never highlighted, whereas the
  /// library's layout control hot-tracks the item under the mouse pointer when it is set.
  /// </summary>
  public bool AllowHotTrack { get; set; }
  public Locations TextLocation { get { return textLocation; } set { textLocation = value; Changed(); } }
  public int TextToControlDistance { get { return textToControlDistance; } set { textToControlDistance = value; Changed(); } }
  public Image Image { get { return image; } set { image = value; Changed(); } }
  /// <summary>
  /// These tooltip options are only stored in this stub and no tooltip is ever shown, whereas the
  /// library shows the item's ToolTip when the mouse pointer hovers over the item.
  /// </summary>
  public BaseLayoutItemOptionsToolTip OptionsToolTip { get { return optionsToolTip; } }
  public void BeginInit() { } public void EndInit() { Changed(); }

  internal virtual Padding DefaultPadding { get { return new Padding(2); } }
  /// <summary>The group (or tabbed group) holding this item.</summary>
  internal BaseLayoutItem Parent { get; set; }
  /// <summary>The LayoutControl whose Root this item's top group is.</summary>
  internal virtual LayoutControl Owner { get { return Parent != null ? Parent.Owner : null; } }
  internal bool IsHidden { get { return visibility == LayoutVisibility.Never || visibility == LayoutVisibility.OnlyInCustomization; } }
  /// <summary>Where the LayoutControl placed the item last time (empty when not shown).</summary>
  internal Rectangle Bounds { get; set; }
  internal void Changed() { var o = Owner; if (o != null) o.RequestLayout(); }
 }

 /// <summary>An item holding one control, with an optional caption left of (or above) it.</summary>
 public class LayoutControlItem : BaseLayoutItem {
  Control control; bool contentVisible = true, fill = true; ContentAlignment alignment = ContentAlignment.MiddleCenter; Size maxSize, minSize; SizeConstraintsType constraints; TextAlignModeItem textAlignMode;
  public Control Control { get { return control; } set { control = value; Changed(); } }
  public ContentAlignment ControlAlignment { get { return alignment; } set { alignment = value; Changed(); } }
  public bool FillControlToClientArea { get { return fill; } set { fill = value; Changed(); } }
  public bool TrimClientAreaToControl { get; set; }
  public bool ContentVisible { get { return contentVisible; } set { contentVisible = value; Changed(); } }
  public Size MaxSize { get { return maxSize; } set { maxSize = value; Changed(); } }
  /// <summary>
  /// MinSize is never read by this stub's layout, so an item can be sized below it, whereas the
  /// library keeps an item with custom size constraints at least this large.
  /// </summary>
  public Size MinSize { get { return minSize; } set { minSize = value; Changed(); } }
  public SizeConstraintsType SizeConstraintsType { get { return constraints; } set { constraints = value; Changed(); } }
  public TextAlignModeItem TextAlignMode { get { return textAlignMode; } set { textAlignMode = value; Changed(); } }
  /// <summary>Caption rectangle drawn by the LayoutControl (empty when there is no caption).</summary>
  internal Rectangle TextBounds { get; set; }
 }
 /// <summary>An item that only shows its Text.</summary>
 public class SimpleLabelItem : LayoutControlItem { }
 /// <summary>Empty space between items.</summary>
 public class EmptySpaceItem : LayoutControlItem { public EmptySpaceItem() { TextVisible = false; } }
 /// <summary>A splitter between items (drawn as a thin line; not draggable in this stand-in).</summary>
 public class SplitterItem : EmptySpaceItem { }

 public class LayoutGroupItemCollection : CollectionBase {
  readonly BaseLayoutItem owner;
  internal LayoutGroupItemCollection(BaseLayoutItem owner) { this.owner = owner; }
  public void AddRange(BaseLayoutItem[] items) { if (items == null) return; foreach (var i in items) if (i != null) List.Add(i); }
  internal BaseLayoutItem this[int index] { get { return (BaseLayoutItem)List[index]; } }
  protected override void OnInsertComplete(int index, object value) { ((BaseLayoutItem)value).Parent = owner; owner.Changed(); }
  protected override void OnRemoveComplete(int index, object value) { var i = (BaseLayoutItem)value; if (i.Parent == owner) i.Parent = null; owner.Changed(); }
  protected override void OnClearComplete() { owner.Changed(); }
 }
 /// <summary>A group of items; with GroupBordersVisible its frame and caption are drawn.</summary>
 public class LayoutGroup : BaseLayoutItem {
  readonly LayoutGroupItemCollection items; bool bordersVisible = true;
  public LayoutGroup() { items = new LayoutGroupItemCollection(this); }
  public LayoutGroupItemCollection Items { get { return items; } }
  public bool GroupBordersVisible { get { return bordersVisible; } set { bordersVisible = value; Changed(); } }
  public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
  internal override Padding DefaultPadding { get { return new Padding(0); } }
  internal LayoutControl RootOf { get; set; }
  internal override LayoutControl Owner { get { return RootOf ?? base.Owner; } }
 }
 public class LayoutControlGroup : LayoutGroup { }

 public class TabbedGroupsCollection : CollectionBase {
  readonly TabbedGroup owner;
  internal TabbedGroupsCollection(TabbedGroup owner) { this.owner = owner; }
  public void AddRange(BaseLayoutItem[] items) { if (items == null) return; foreach (var i in items) if (i is LayoutGroup) List.Add(i); }
  internal LayoutGroup this[int index] { get { return (LayoutGroup)List[index]; } }
  internal int IndexOf(LayoutGroup page) { return List.IndexOf(page); }
  protected override void OnInsertComplete(int index, object value) { ((BaseLayoutItem)value).Parent = owner; owner.Changed(); }
  protected override void OnRemoveComplete(int index, object value) { owner.Changed(); }
 }
 public class LayoutTabPageChangedEventArgs : EventArgs {
  public LayoutTabPageChangedEventArgs() { }
  public LayoutTabPageChangedEventArgs(LayoutGroup prevPage, LayoutGroup page) { PrevPage = prevPage; Page = page; }
  public LayoutGroup Page { get; private set; } public LayoutGroup PrevPage { get; private set; }
 }
 public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
 /// <summary>Groups shown as tab pages; only the selected page's items are shown. Clicking a tab header selects it.</summary>
 public class TabbedGroup : BaseLayoutItem {
  readonly TabbedGroupsCollection pages; LayoutGroup selected;
  public TabbedGroup() { pages = new TabbedGroupsCollection(this); }
  public LayoutGroup SelectedTabPage {
   get { return selected ?? (pages.Count > 0 ? pages[0] : null); }
   set {
    var prev = SelectedTabPage; selected = value;
    if (prev != value) { Changed(); var h = SelectedPageChanged; if (h != null) h(this, new LayoutTabPageChangedEventArgs(prev, value)); }
   }
  }
  public int SelectedTabPageIndex { get { var p = SelectedTabPage; return p == null ? -1 : pages.IndexOf(p); } set { if (value >= 0 && value < pages.Count) SelectedTabPage = pages[value]; } }
  public TabbedGroupsCollection TabPages { get { return pages; } }
  public event LayoutTabPageChangedEventHandler SelectedPageChanged;
  internal override Padding DefaultPadding { get { return new Padding(0); } }
  /// <summary>Header rectangles of the visible pages, set by the LayoutControl.</summary>
  internal readonly List<KeyValuePair<Rectangle, LayoutGroup>> Headers = new List<KeyValuePair<Rectangle, LayoutGroup>>();
 }
 public class TabbedControlGroup : TabbedGroup { }
 public class OptionsCustomizationForm { public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; } }

 /// <summary>A panel that lays out its controls as described by the item tree under Root.</summary>
 public class LayoutControl : Panel, DevExpress.XtraEditors.IStyleController, ISupportInitialize {
  const int TabHeaderHeight = 22, GroupCaptionHeight = 20;
  LayoutControlGroup root; int initCount; bool layoutPending, inLayout;
  readonly OptionsCustomizationForm optionsCustomizationForm = new OptionsCustomizationForm();
  readonly HashSet<Control> hiddenByLayout = new HashSet<Control>();
  readonly List<BaseLayoutItem> painted = new List<BaseLayoutItem>();
  public LayoutControl() { SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true); }
  public LayoutControlGroup Root {
   get { return root; }
   set { if (root != null && root.RootOf == this) root.RootOf = null; root = value; if (root != null) root.RootOf = this; RequestLayout(); }
  }
  /// <summary>
  /// AllowCustomizationMenu is only stored in this stub and no right-click customization menu is
  /// offered, whereas the library shows that menu when the property is true.
  /// </summary>
  public bool AllowCustomizationMenu { get; set; }
  public OptionsCustomizationForm OptionsCustomizationForm { get { return optionsCustomizationForm; } }
  public Control GetControlByName(string name) { return Find(Controls, name); }
  static Control Find(Control.ControlCollection cs, string name) { foreach (Control c in cs) { if (c.Name == name) return c; var f = Find(c.Controls, name); if (f != null) return f; } return null; }
  public LayoutControlItem GetItemByControl(Control control) { return control == null || root == null ? null : FindItem(root, control); }
  static LayoutControlItem FindItem(BaseLayoutItem item, Control control) {
   var ci = item as LayoutControlItem; if (ci != null && ci.Control == control) return ci;
   foreach (var child in Children(item)) { var f = FindItem(child, control); if (f != null) return f; }
   return null;
  }
  static IEnumerable<BaseLayoutItem> Children(BaseLayoutItem item) {
   var g = item as LayoutGroup; if (g != null) foreach (BaseLayoutItem c in g.Items) yield return c;
   var t = item as TabbedGroup; if (t != null) foreach (LayoutGroup p in t.TabPages) yield return p;
  }
  public void BeginInit() { initCount++; }
  public void EndInit() { if (initCount > 0) initCount--; if (initCount == 0) { if (Width == 0 && Height == 0 && root != null) Size = root.Size; RequestLayout(); } }

  internal void RequestLayout() {
   if (initCount > 0 || inLayout) { layoutPending = true; return; }
   DoLayout();
  }
  protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); if (initCount == 0 && !inLayout) DoLayout(); }
  protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); if (Width == 0 && Height == 0 && root != null && initCount == 0) Size = root.Size; }

  void DoLayout() {
   if (root == null) return;
   inLayout = true; layoutPending = false;
   try {
    painted.Clear();
    if (AutoScroll && AutoScrollMinSize != root.Size) AutoScrollMinSize = root.Size;
    var area = new Rectangle(AutoScrollPosition.X, AutoScrollPosition.Y, Math.Max(ClientSize.Width, AutoScroll ? root.Size.Width : 0), Math.Max(ClientSize.Height, AutoScroll ? root.Size.Height : 0));
    PlaceItem(root, area, true);
   } finally { inLayout = false; }
   Invalidate();
   if (layoutPending) { layoutPending = false; DoLayout(); }
  }

  /// <summary>Places an item (and everything under it) at <paramref name="r"/>; <paramref name="shown"/> is false under hidden items and unselected tab pages.</summary>
  void PlaceItem(BaseLayoutItem item, Rectangle r, bool shown) {
   shown = shown && !item.IsHidden;
   item.Bounds = shown ? r : Rectangle.Empty;
   if (shown && item != root) painted.Add(item);
   var group = item as LayoutGroup;
   if (group != null) { PlaceGroup(group, r, shown); return; }
   var tabbed = item as TabbedGroup;
   if (tabbed != null) { PlaceTabbed(tabbed, r, shown); return; }
   var ci = item as LayoutControlItem;
   if (ci != null) PlaceControlItem(ci, r, shown);
  }

  /// <summary>Designer extent of the items of a container (their right-most and bottom-most edges).</summary>
  static Size Extent(IEnumerable<BaseLayoutItem> items) {
   int w = 0, h = 0;
   foreach (var i in items) { w = Math.Max(w, i.Location.X + i.Size.Width); h = Math.Max(h, i.Location.Y + i.Size.Height); }
   return new Size(w, h);
  }
  /// <summary>Content rectangle of a container: the margin between its designer size and its items' extent is kept.</summary>
  static Rectangle Content(Rectangle r, Size designed, Size extent, int minTop) {
   int side = Math.Max(0, (designed.Width - extent.Width) / 2);
   int top = Math.Max(minTop, designed.Height - extent.Height - side);
   if (designed.Width == 0 && designed.Height == 0) { side = 0; top = minTop; }
   return new Rectangle(r.X + side, r.Y + top, Math.Max(0, r.Width - 2 * side), Math.Max(0, r.Height - top - side));
  }
  enum Stretch { Fixed, Empty, Control }
  /// <summary>How an item takes extra room along one axis: not at all, as empty space, or as a resizable control.</summary>
  static Stretch StretchOf(BaseLayoutItem item, bool horizontal) {
   int size = horizontal ? item.Size.Width : item.Size.Height;
   var ci = item as LayoutControlItem;
   if (ci != null && ci.SizeConstraintsType == SizeConstraintsType.Custom) { int max = horizontal ? ci.MaxSize.Width : ci.MaxSize.Height; if (max > 0 && max <= size) return Stretch.Fixed; }
   if (item is SplitterItem) return (horizontal ? item.Size.Width < item.Size.Height : item.Size.Height < item.Size.Width) ? Stretch.Fixed : Stretch.Empty;
   if (item is EmptySpaceItem) return Stretch.Empty;
   if (item is SimpleLabelItem) return horizontal ? Stretch.Empty : Stretch.Fixed;
   if (ci != null) {
    var c = ci.Control; if (c == null) return Stretch.Empty;
    if (horizontal) return c.MaximumSize.Width > 0 || c is ButtonBase ? Stretch.Fixed : Stretch.Control;
    if (c.MaximumSize.Height > 0) return Stretch.Fixed;
    var tb = c as TextBoxBase; if (tb != null) return tb.Multiline ? Stretch.Control : Stretch.Fixed;
    return c is ComboBox || c is DateTimePicker || c is UpDownBase || c is ButtonBase || c is Label ? Stretch.Fixed : Stretch.Control;
   }
   var result = Stretch.Fixed;
   foreach (var child in Children(item)) { if (child.IsHidden) continue; var st = StretchOf(child, horizontal); if (st > result) result = st; }
   return result;
  }
  /// <summary>
  /// New positions of the designer edges along one axis when the container is <paramref name="delta"/> larger:
  /// stretches spans covered by resizable items and no fixed item (controls first, then empty space), and
  /// collapses spans covered only by hidden items.
  /// </summary>
  static Func<int, int> MapAxis(List<BaseLayoutItem> items, bool horizontal, int extent, int delta) {
   var edges = new SortedSet<int> { 0, extent };
   foreach (var i in items) { int a = horizontal ? i.Location.X : i.Location.Y, b = a + (horizontal ? i.Size.Width : i.Size.Height); edges.Add(a); edges.Add(b); }
   var e = new List<int>(edges); int n = e.Count - 1; if (n <= 0) return x => x;
   var len = new double[n]; var tier = new int[n];
   for (int k = 0; k < n; k++) {
    len[k] = e[k + 1] - e[k];
    bool any = false, allHidden = true, fixedItem = false, control = false, empty = false;
    foreach (var i in items) {
     int a = horizontal ? i.Location.X : i.Location.Y, b = a + (horizontal ? i.Size.Width : i.Size.Height);
     if (a > e[k] || b < e[k + 1]) continue;
     any = true; if (i.IsHidden) continue; allHidden = false;
     var st = StretchOf(i, horizontal); if (st == Stretch.Fixed) fixedItem = true; else if (st == Stretch.Control) control = true; else empty = true;
    }
    if (any && allHidden) { delta += (int)len[k]; len[k] = 0; tier[k] = 0; continue; }
    tier[k] = !fixedItem && control ? 1 : !fixedItem && empty ? 2 : control || empty ? 3 : 4;
   }
   int best = 5; for (int k = 0; k < n; k++) if (tier[k] > 0 && tier[k] < best && len[k] > 0) best = tier[k];
   var chosen = new List<int>(); double total = 0;
   for (int k = 0; k < n; k++) if (tier[k] == best && len[k] > 0) { chosen.Add(k); total += len[k]; }
   if (chosen.Count == 0) { for (int k = n - 1; k >= 0; k--) if (len[k] > 0 || k == 0) { chosen.Add(k); total = Math.Max(1, len[k]); break; } }
   double rest = delta;
   foreach (var k in chosen) { double add = total > 0 ? delta * (Math.Max(1, len[k]) / Math.Max(total, chosen.Count)) : delta / (double)chosen.Count; if (k == chosen[chosen.Count - 1]) add = rest; add = Math.Max(-len[k], add); len[k] += add; rest -= add; }
   var pos = new Dictionary<int, int>(); double p = 0;
   for (int k = 0; k < n; k++) { pos[e[k]] = (int)Math.Round(p); p += len[k]; }
   pos[e[n]] = (int)Math.Round(p);
   return x => { int v; return pos.TryGetValue(x, out v) ? v : x; };
  }
  void PlaceChildren(List<BaseLayoutItem> items, Rectangle content, Size extent, bool shown) {
   var mapX = MapAxis(items, true, extent.Width, content.Width - extent.Width);
   var mapY = MapAxis(items, false, extent.Height, content.Height - extent.Height);
   foreach (var i in items) {
    var loc = i.Location; var size = i.Size;
    int x = mapX(loc.X), y = mapY(loc.Y);
    int w = Math.Max(0, mapX(loc.X + size.Width) - x), h = Math.Max(0, mapY(loc.Y + size.Height) - y);
    var ci = i as LayoutControlItem;
    if (ci != null && ci.SizeConstraintsType == SizeConstraintsType.Custom) {
     if (ci.MaxSize.Width > 0) w = Math.Min(w, Math.Max(ci.MaxSize.Width, size.Width));
     if (ci.MaxSize.Height > 0) h = Math.Min(h, Math.Max(ci.MaxSize.Height, size.Height));
    }
    PlaceItem(i, new Rectangle(content.X + x, content.Y + y, w, h), shown);
   }
  }
  void PlaceGroup(LayoutGroup g, Rectangle r, bool shown) {
   var items = new List<BaseLayoutItem>(); foreach (BaseLayoutItem i in g.Items) items.Add(i);
   var extent = Extent(items);
   bool caption = g != root && g.GroupBordersVisible && g.TextVisible && !(g.Parent is TabbedGroup);
   var content = Content(r, g.Size, extent, caption ? GroupCaptionHeight : 0);
   PlaceChildren(items, content, extent, shown);
  }
  void PlaceTabbed(TabbedGroup t, Rectangle r, bool shown) {
   t.Headers.Clear();
   var pages = new List<BaseLayoutItem>(); foreach (LayoutGroup p in t.TabPages) pages.Add(p);
   var extent = Extent(pages);
   var content = Content(r, t.Size, extent, TabHeaderHeight);
   var selected = t.SelectedTabPage;
   if (selected != null && selected.IsHidden) { foreach (LayoutGroup p in t.TabPages) if (!p.IsHidden) { selected = p; break; } }
   int x = r.X + 2;
   foreach (LayoutGroup p in t.TabPages) {
    if (p.IsHidden) continue;
    int w = TextRenderer.MeasureText(p.Text ?? "", CaptionFont(p)).Width + 16;
    t.Headers.Add(new KeyValuePair<Rectangle, LayoutGroup>(new Rectangle(x, content.Y - TabHeaderHeight + 1, w, TabHeaderHeight - 1), p));
    x += w;
   }
   var mapX = MapAxis(pages, true, extent.Width, content.Width - extent.Width);
   var mapY = MapAxis(pages, false, extent.Height, content.Height - extent.Height);
   foreach (LayoutGroup p in t.TabPages) {
    int px = mapX(p.Location.X), py = mapY(p.Location.Y);
    var pr = new Rectangle(content.X + px, content.Y + py, Math.Max(0, mapX(p.Location.X + p.Size.Width) - px), Math.Max(0, mapY(p.Location.Y + p.Size.Height) - py));
    PlaceItem(p, pr, shown && p == selected);
   }
  }
  void PlaceControlItem(LayoutControlItem ci, Rectangle r, bool shown) {
   ci.TextBounds = Rectangle.Empty;
   var client = ci.Padding.Deflate(ci.Spacing.Deflate(r));
   var c = ci.Control;
   bool contentShown = shown && ci.ContentVisible;
   if (ci is SimpleLabelItem) { if (contentShown) ci.TextBounds = client; }
   else if (c != null && !(ci is EmptySpaceItem)) {
    if (ci.TextVisible && !string.IsNullOrEmpty(ci.Text)) {
     Size measured = TextRenderer.MeasureText(ci.Text, CaptionFont(ci));
     if (ci.TextLocation == Locations.Top || ci.TextLocation == Locations.Bottom) {
      int th = ci.TextSize.Height > 0 && ci.TextAlignMode != TextAlignModeItem.AutoSize ? ci.TextSize.Height : measured.Height;
      var tb = ci.TextLocation == Locations.Top ? new Rectangle(client.X, client.Y, client.Width, th) : new Rectangle(client.X, client.Bottom - th, client.Width, th);
      if (contentShown) ci.TextBounds = tb;
      int used = th + ci.TextToControlDistance;
      client = ci.TextLocation == Locations.Top ? new Rectangle(client.X, client.Y + used, client.Width, Math.Max(0, client.Height - used)) : new Rectangle(client.X, client.Y, client.Width, Math.Max(0, client.Height - used));
     } else {
      int tw = ci.TextSize.Width > 0 && ci.TextAlignMode != TextAlignModeItem.AutoSize ? ci.TextSize.Width : measured.Width;
      var tb = ci.TextLocation == Locations.Right ? new Rectangle(client.Right - tw, client.Y, tw, client.Height) : new Rectangle(client.X, client.Y, tw, client.Height);
      if (contentShown) ci.TextBounds = tb;
      int used = tw + ci.TextToControlDistance;
      client = ci.TextLocation == Locations.Right ? new Rectangle(client.X, client.Y, Math.Max(0, client.Width - used), client.Height) : new Rectangle(client.X + used, client.Y, Math.Max(0, client.Width - used), client.Height);
     }
    }
   }
   if (c == null) return;
   if (c.Parent != this) Controls.Add(c);
   if (!contentShown) { if (c.Visible) { c.Visible = false; hiddenByLayout.Add(c); } return; }
   if (hiddenByLayout.Remove(c)) c.Visible = true;
   var host = c as DevExpress.XtraEditors.IEditorButtonsHost;
   int buttons = host != null ? host.EditorButtonsWidth : 0;
   var bounds = client;
   if (!ci.FillControlToClientArea) bounds = Align(new Size(Math.Min(c.Width, client.Width), Math.Min(c.Height, client.Height)), client, ci.ControlAlignment);
   bounds.Width = Math.Max(0, bounds.Width - buttons);
   if (c.MaximumSize.Width > 0 && bounds.Width > c.MaximumSize.Width) bounds.Width = c.MaximumSize.Width;
   if (c.MaximumSize.Height > 0 && bounds.Height > c.MaximumSize.Height) bounds.Height = c.MaximumSize.Height;
   // Mono draws a button's text only where a whole line fits inside its borders (4 pixels each side)
   if (c is Button) { int missing = TextRenderer.MeasureText(c.Text, c.Font).Height + 8 - bounds.Height; if (missing > 0) bounds.Inflate(0, (missing + 1) / 2); }
   c.Bounds = bounds;
  }
  static Rectangle Align(Size s, Rectangle r, ContentAlignment a) {
   int x = r.X, y = r.Y;
   if (a == ContentAlignment.TopCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.BottomCenter) x = r.X + (r.Width - s.Width) / 2;
   else if (a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight) x = r.Right - s.Width;
   if (a == ContentAlignment.MiddleLeft || a == ContentAlignment.MiddleCenter || a == ContentAlignment.MiddleRight) y = r.Y + (r.Height - s.Height) / 2;
   else if (a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomRight) y = r.Bottom - s.Height;
   return new Rectangle(new Point(x, y), s);
  }
  Font CaptionFont(BaseLayoutItem i) { return i.AppearanceItemCaption.HasFont ? i.AppearanceItemCaption.Font : Font; }
  Color CaptionColor(BaseLayoutItem i) { return i.AppearanceItemCaption.ForeColor.IsEmpty ? ForeColor : i.AppearanceItemCaption.ForeColor; }

  protected override void OnPaint(PaintEventArgs e) {
   base.OnPaint(e);
   var g = e.Graphics;
   foreach (var item in painted) {
    var tg = item as TabbedGroup;
    if (tg != null) { PaintTabs(g, tg); continue; }
    var grp = item as LayoutGroup;
    if (grp != null) {
     if (grp.GroupBordersVisible && !(grp.Parent is TabbedGroup)) {
      var r = grp.Bounds; if (r.Width <= 2 || r.Height <= 2) continue;
      bool caption = grp.TextVisible && !string.IsNullOrEmpty(grp.Text);
      var frame = new Rectangle(r.X, r.Y + (caption ? GroupCaptionHeight / 2 : 0), r.Width - 1, r.Height - 1 - (caption ? GroupCaptionHeight / 2 : 0));
      ControlPaint.DrawBorder(g, frame, SystemColors.ControlDark, ButtonBorderStyle.Solid);
      if (caption) {
       var sz = TextRenderer.MeasureText(g, grp.Text, CaptionFont(grp));
       var tr = new Rectangle(r.X + 8, r.Y, Math.Min(sz.Width + 4, r.Width - 16), GroupCaptionHeight);
       using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, tr);
       TextRenderer.DrawText(g, grp.Text, CaptionFont(grp), tr, CaptionColor(grp), TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
      }
     }
     continue;
    }
    var split = item as SplitterItem;
    if (split != null) {
     var r = split.Bounds;
     if (r.Width >= r.Height) g.DrawLine(SystemPens.ControlDark, r.X, r.Y + r.Height / 2, r.Right, r.Y + r.Height / 2);
     else g.DrawLine(SystemPens.ControlDark, r.X + r.Width / 2, r.Y, r.X + r.Width / 2, r.Bottom);
     continue;
    }
    var ci = item as LayoutControlItem;
    if (ci != null && !ci.TextBounds.IsEmpty && !string.IsNullOrEmpty(ci.Text)) {
     var tb = ci.TextBounds; int x = tb.X;
     // This stub draws Image only for label items, whereas the library also shows an item's Image
     // in the caption area of other layout items.
     if (ci.Image != null && ci is SimpleLabelItem) { g.DrawImage(ci.Image, x, tb.Y + (tb.Height - ci.Image.Height) / 2, ci.Image.Width, ci.Image.Height); tb = new Rectangle(x + ci.Image.Width + 4, tb.Y, Math.Max(0, tb.Width - ci.Image.Width - 4), tb.Height); }
     var flags = ci.AppearanceItemCaption.Options.UseTextOptions || ci is SimpleLabelItem ? ci.AppearanceItemCaption.TextOptions.ToFlags() : TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
     if (ci is SimpleLabelItem && ci.AppearanceItemCaption.TextOptions.WordWrap == WordWrap.Default) flags = (flags & ~(TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis)) | TextFormatFlags.WordBreak;
     TextRenderer.DrawText(g, ci.Text, CaptionFont(ci), tb, CaptionColor(ci), flags);
    }
   }
  }
  void PaintTabs(Graphics g, TabbedGroup t) {
   var r = t.Bounds; if (r.IsEmpty) return;
   var sel = t.SelectedTabPage;
   int top = t.Headers.Count > 0 ? t.Headers[0].Key.Bottom : r.Y + TabHeaderHeight;
   ControlPaint.DrawBorder(g, new Rectangle(r.X, top, r.Width - 1, Math.Max(0, r.Bottom - top - 1)), SystemColors.ControlDark, ButtonBorderStyle.Solid);
   foreach (var h in t.Headers) {
    var hr = h.Key; bool isSel = h.Value == sel;
    if (isSel) hr = new Rectangle(hr.X, hr.Y - 2, hr.Width, hr.Height + 3);
    using (var b = new SolidBrush(isSel ? SystemColors.Window : SystemColors.Control)) g.FillRectangle(b, hr);
    g.DrawRectangle(SystemPens.ControlDark, hr.X, hr.Y, hr.Width - 1, hr.Height - 1);
    if (isSel) g.DrawLine(SystemPens.Window, hr.X + 1, hr.Bottom - 1, hr.Right - 2, hr.Bottom - 1);
    TextRenderer.DrawText(g, h.Value.Text ?? "", CaptionFont(h.Value), hr, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix);
   }
  }
  protected override void OnMouseDown(MouseEventArgs e) {
   base.OnMouseDown(e);
   foreach (var item in painted.ToArray()) {
    var t = item as TabbedGroup; if (t == null) continue;
    foreach (var h in t.Headers) if (h.Key.Contains(e.Location)) { t.SelectedTabPage = h.Value; return; }
   }
  }
  protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); RequestLayout(); }
 }
}
