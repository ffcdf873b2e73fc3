// Stand-in for the DevExpress bars (XtraBars: bar items, links, popup menus, bar manager) used by this
// program, written on plain System.Windows.Forms. Items show as ToolStrip/menu items; each link of an item
// gets its own ToolStripItem whose Tag is the BarItemLink. The ribbon lives in BarsRibbon.cs, docking in
// BarsDocking.cs and the tab control in BarsTab.cs.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraBars {
 /// <summary>
 /// Each BarItem property setter calls Refresh, which rewrites every live strip item of every link
 /// and drops any that are disposed; a BeginUpdate count above zero holds Refresh back until the
 /// matching EndUpdate. Adding or removing links tells the owning ILinkOwner, and owners rebuild
 /// their drop-downs through BarViews.Fill. Fill forgets the old strip items and disposes them at
 /// the next Application.Idle, putting back any whose drop-down is still open. Drop-downs made by
 /// popups are disposed only at application exit. ItemShortcut only labels views: a key clicks an
 /// item only when BarViews.ProcessShortcut is called with that key and the links to search.
 /// </summary>
 public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
 public enum BarItemLinkAlignment { Default, Left, Right }
 public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

 public class BarShortcut {
  public BarShortcut(Keys key) { Key = key; }
  internal Keys Key { get; }
  public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
 }
 public class BarManagerCategory { public BarManagerCategory() {} public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; } internal string Name { get; set; } internal Guid Guid { get; set; } }
 public class BarManagerCategoryCollection : CollectionBase { public void AddRange(BarManagerCategory[] items) { if (items == null) return; foreach (var c in items) if (c != null) List.Add(c); } }

 /// <summary>A list of strings (the type of BarListItem.Strings).</summary>
 public class Strings : System.Collections.Specialized.StringCollection { }

 public class LinkPersistInfo { public LinkPersistInfo(BarItem item) : this(item, false) {} public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; } internal BarItem Item { get; } internal bool BeginGroup { get; } }
 /// <summary>Designer list of links; adding entries links the items into the owner's ItemLinks at once.</summary>
 public class LinksInfo : CollectionBase {
  readonly BarItemLinkCollection target;
  internal LinksInfo(BarItemLinkCollection target) { this.target = target; }
  public LinksInfo() {}
  public void AddRange(LinkPersistInfo[] items) { if (items == null) return; foreach (var i in items) { if (i == null || i.Item == null) continue; List.Add(i); target?.Add(i.Item, i.BeginGroup); } }
 }
 public class StateAppearances { public AppearanceObject Normal { get; } = new AppearanceObject(); public AppearanceObject Hovered { get; } = new AppearanceObject(); public AppearanceObject Pressed { get; } = new AppearanceObject(); public AppearanceObject Disabled { get; } = new AppearanceObject(); }

 internal interface ILinkOwner { void LinksChanged(); }

 /// <summary>One place where an item is shown. Every shown link has its own ToolStripItem(s) (Tag = this link).</summary>
 public class BarItemLink {
  bool beginGroup, visible = true;
  internal BarItemLink(BarItem item) { Item = item; }
  public BarItem Item { get; }
  internal BarItemLinkCollection Owner { get; set; }
  public bool BeginGroup { get => beginGroup; set { if (beginGroup == value) return; beginGroup = value; Owner?.Changed(); } }
  public bool Visible { get => visible; set { if (visible == value) return; visible = value; foreach (var v in Views) Item.ApplyVisible(v, this); } }
  internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
  internal void PerformClick() => Item.OnLinkClicked(this);
 }

 public class BarEditItemLink : BarItemLink {
  internal BarEditItemLink(BarEditItem item) : base(item) {}
  internal DevExpress.XtraEditors.BaseEdit activeEditor;
  public DevExpress.XtraEditors.BaseEdit ActiveEditor => activeEditor;
  public RepositoryItem Edit => ((BarEditItem)Item).Edit;
  public object EditValue { get => ((BarEditItem)Item).EditValue; set => ((BarEditItem)Item).EditValue = value; }
 }

 public class BarItemLinkCollection : CollectionBase {
  internal ILinkOwner Owner;
  internal BarItemLinkCollection(ILinkOwner owner) { Owner = owner; }
  public BarItemLinkCollection() {}
  internal void Changed() => Owner?.LinksChanged();
  public BarItemLink Add(BarItem item) => Add(item, false);
  public BarItemLink Add(BarItem item, bool beginGroup) => Insert(Count, item, beginGroup);
  public BarItemLink Insert(int index, BarItem item) => Insert(index, item, false);
  BarItemLink Insert(int index, BarItem item, bool beginGroup) {
   if (item == null) return null;
   var link = item.CreateLink(); link.Owner = this;
   link.BeginGroup = beginGroup;
   if (index < 0) index = 0; if (index > Count) index = Count;
   InnerList.Insert(index, link); Changed(); return link;
  }
  public BarItemLink this[int index] => (BarItemLink)InnerList[index];
  internal void Remove(BarItemLink link) { if (link == null || !InnerList.Contains(link)) return; InnerList.Remove(link); link.Owner = null; Changed(); }
  protected override void OnClearComplete() { Changed(); }
  protected override void OnRemoveComplete(int index, object value) { Changed(); }
  internal IEnumerable<BarItemLink> Links { get { foreach (BarItemLink l in InnerList) yield return l; } }
 }
 public class BarItems : CollectionBase {
  public void AddRange(BarItem[] items) { if (items == null) return; foreach (var i in items) Add(i); }
  public int Add(BarItem item) { if (item == null) return -1; int i = InnerList.IndexOf(item); return i >= 0 ? i : InnerList.Add(item); }
 }
 public class ItemClickEventArgs : EventArgs { public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; } public BarItem Item { get; } public BarItemLink Link { get; } }
 public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
 public class ListItemClickEventArgs : EventArgs { public ListItemClickEventArgs(int index) { Index = index; } public int Index { get; } }
 public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);

 /// <summary>Where a view of a link is placed: a ribbon/status/tool strip, or a drop-down menu.</summary>
 internal enum ViewKind { Strip, Large, Menu, HeaderRight }

 public class BarItem : Component {
  string caption, hint; bool enabled = true; BarItemVisibility visibility = BarItemVisibility.Always; Image glyph, largeGlyph; BarShortcut shortcut; SuperToolTip superTip; int updateLock;
  internal readonly List<BarItemLink> links = new List<BarItemLink>();
  public string Caption { get => caption; set { caption = value; Refresh(); } }
  public int Id { get; set; } public string Name { get; set; }
  public bool Enabled { get => enabled; set { enabled = value; Refresh(); } }
  public BarItemVisibility Visibility { get => visibility; set { visibility = value; Refresh(); } }
  public Image Glyph { get => glyph; set { glyph = value; Refresh(); } }
  public Image LargeGlyph { get => largeGlyph; set { largeGlyph = value; Refresh(); } }
  public string Hint { get => hint; set { hint = value; Refresh(); } }
  public SuperToolTip SuperTip { get => superTip; set { superTip = value; Refresh(); } }
  public BarShortcut ItemShortcut { get => shortcut; set { shortcut = value; Refresh(); } }
  public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
  public Guid CategoryGuid { get; set; } public object Tag { get; set; }
  BarItemLinkAlignment alignment; public BarItemLinkAlignment Alignment { get => alignment; set { alignment = value; Refresh(); } }
  public StateAppearances ItemAppearance { get; } = new StateAppearances();
  public event ItemClickEventHandler ItemClick;
  /// <summary>Raises ItemClick (as a click on the item itself, Link = null) when the item is enabled.</summary>
  public void PerformClick() { if (Enabled) OnLinkClicked(null); }
  public void BeginUpdate() { updateLock++; }
  public void EndUpdate() { if (updateLock > 0 && --updateLock == 0) Refresh(); }

  internal virtual BarItemLink CreateLink() { var l = new BarItemLink(this); links.Add(l); return l; }
  internal virtual void OnLinkClicked(BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); }
  internal bool IsShown => visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;

  /// <summary>Updates every live strip item of every link.</summary>
  internal void Refresh() {
   if (updateLock > 0) return;
   foreach (var l in links) foreach (var v in l.Views.ToArray()) { if (v.IsDisposed) { l.Views.Remove(v); continue; } UpdateView(v, l); }
  }
  internal IEnumerable<ToolStripItem> AllViews { get { foreach (var l in links) foreach (var v in l.Views) if (!v.IsDisposed) yield return v; } }

  /// <summary>Creates the strip item of a link (registered in link.Views).</summary>
  internal virtual ToolStripItem CreateView(BarItemLink link, ViewKind kind) {
   ToolStripItem ti;
   if (kind == ViewKind.Menu) ti = new ToolStripMenuItem(); else ti = new ToolStripButton();
   ti.Click += (s, e) => { if (ti.Enabled) link.PerformClick(); };
   return Register(ti, link, kind);
  }
  internal ToolStripItem Register(ToolStripItem ti, BarItemLink link, ViewKind kind) {
   ti.Tag = link; ti.Name = Name ?? ""; viewKinds[ti] = kind; link.Views.Add(ti); UpdateView(ti, link); return ti;
  }
  readonly Dictionary<ToolStripItem, ViewKind> viewKinds = new Dictionary<ToolStripItem, ViewKind>();
  internal ViewKind KindOf(ToolStripItem ti) => viewKinds.TryGetValue(ti, out var k) ? k : ViewKind.Strip;
  internal void ForgetView(ToolStripItem ti, BarItemLink link) { link.Views.Remove(ti); viewKinds.Remove(ti); }

  internal virtual void UpdateView(ToolStripItem ti, BarItemLink link) {
   var kind = KindOf(ti);
   ti.Text = caption ?? "";
   ti.Enabled = enabled;
   ApplyVisible(ti, link);
   ti.ToolTipText = hint ?? "";
   ti.AutoToolTip = false;
   ti.Alignment = alignment == BarItemLinkAlignment.Right || kind == ViewKind.HeaderRight ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
   var font = ItemAppearance.Normal.Font; if (font != null) ti.Font = font;
   bool large = kind == ViewKind.Large && largeGlyph != null && (RibbonStyle == 0 || (RibbonStyle & DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large) != 0);
   var img = large ? largeGlyph : (glyph ?? (kind == ViewKind.Menu ? null : largeGlyph));
   ti.Image = img; ti.ImageScaling = ToolStripItemImageScaling.None;
   if (kind == ViewKind.Menu) { ti.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; }
   else if (large) { ti.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; ti.TextImageRelation = TextImageRelation.ImageAboveText; }
   else {
    bool textless = img != null && RibbonStyle == DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText && kind != ViewKind.Menu;
    ti.DisplayStyle = img == null ? ToolStripItemDisplayStyle.Text : textless ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
    ti.TextImageRelation = TextImageRelation.ImageBeforeText;
    if (textless && string.IsNullOrEmpty(ti.ToolTipText)) ti.ToolTipText = caption ?? "";
   }
   if (ti is ToolStripMenuItem mi) mi.ShortcutKeyDisplayString = shortcut != null ? shortcut.ToString() : null;
   else if (shortcut != null && !string.IsNullOrEmpty(caption)) ti.ToolTipText = (string.IsNullOrEmpty(hint) ? caption : hint) + " (" + shortcut + ")";
  }
  internal void ApplyVisible(ToolStripItem ti, BarItemLink link) { ti.Visible = IsShown && (link == null || link.Visible); }
  /// <summary>Re-creates the strip items of every link (when the kind of strip item changes).</summary>
  internal void Recreate() { foreach (var l in links.ToArray()) l.Owner?.Changed(); }
  /// <summary>Disposing an item removes its links.</summary>
  protected override void Dispose(bool disposing) {
   if (disposing) foreach (var l in links.ToArray()) { l.Owner?.Remove(l); l.Views.Clear(); }
   if (disposing) links.Clear();
   base.Dispose(disposing);
  }
 }

 public class BarButtonItem : BarItem {
  bool down; BarButtonStyle style; IComponent dropDown;
  public BarButtonItem() {}
  public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
  bool actAsDropDown; public bool ActAsDropDown { get => actAsDropDown; set { if (actAsDropDown == value) return; actAsDropDown = value; Recreate(); } }
  public BarButtonStyle ButtonStyle { get => style; set { if (style == value) return; style = value; Recreate(); Refresh(); } }
  /// <summary>Checked state of a Check-style button; shown as the strip item's Checked.</summary>
  public bool Down { get => down; set { if (down == value) return; down = value; Refresh(); } }
  /// <summary>A PopupMenu or a PopupControlContainer shown as the button's drop-down.</summary>
  public IComponent DropDownControl { get => dropDown; set { if (dropDown == value) return; dropDown = value; Recreate(); } }
  bool IsCheck => style == BarButtonStyle.Check || style == BarButtonStyle.CheckDropDown;
  internal override void OnLinkClicked(BarItemLink link) { if (IsCheck) Down = !Down; base.OnLinkClicked(link); }

  internal override ToolStripItem CreateView(BarItemLink link, ViewKind kind) {
   var popup = dropDown as PopupMenuBase; var container = dropDown as PopupControlContainer;
   bool hasDrop = (popup != null || container != null) && (style == BarButtonStyle.DropDown || style == BarButtonStyle.CheckDropDown || ActAsDropDown);
   if (!hasDrop) return base.CreateView(link, kind);
   if (kind == ViewKind.Menu) {
    var mi = new ToolStripMenuItem();
    if (popup != null) { popup.AttachTo(mi); }
    else { mi.Click += (s, e) => { if (mi.Enabled) link.PerformClick(); }; }
    if (popup != null && !ActAsDropDown) mi.Click += (s, e) => { if (mi.Enabled && !mi.HasDropDownItems) link.PerformClick(); };
    return Register(mi, link, kind);
   }
   ToolStripDropDownItem di;
   if (ActAsDropDown) di = new ToolStripDropDownButton();
   else {
    var sb = new ToolStripSplitButton(); di = sb;
    sb.ButtonClick += (s, e) => { if (sb.Enabled) link.PerformClick(); };
   }
   if (popup != null) popup.AttachTo(di); else container.AttachTo(di);
   return Register(di, link, kind);
  }
  internal override void UpdateView(ToolStripItem ti, BarItemLink link) {
   base.UpdateView(ti, link);
   if (ti is ToolStripButton b) b.Checked = IsCheck && down;
   else if (ti is ToolStripMenuItem m) m.Checked = IsCheck && down;
  }
 }

 /// <summary>Shows its links inline, one strip item each.</summary>
 public class BarButtonGroup : BarItem, ILinkOwner {
  public BarButtonGroup() { ItemLinks = new BarItemLinkCollection(this); }
  public BarItemLinkCollection ItemLinks { get; }
  void ILinkOwner.LinksChanged() { foreach (var l in links) l.Owner?.Changed(); }
 }

 public class BarLinkContainerItem : BarItem, ILinkOwner {
  public BarLinkContainerItem() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
  public BarItemLinkCollection ItemLinks { get; }
  public LinksInfo LinksPersistInfo { get; }
  public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
  public void ClearLinks() { ItemLinks.Clear(); }
  void ILinkOwner.LinksChanged() { foreach (var v in AllViews) if (v is ToolStripDropDownItem d) Fill(d); }
  void Fill(ToolStripDropDownItem d) { if (d.DropDown.Visible) return; BarViews.Fill(d.DropDownItems, ItemLinks, ViewKind.Menu); }
  internal override ToolStripItem CreateView(BarItemLink link, ViewKind kind) {
   ToolStripDropDownItem d = kind == ViewKind.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
   BarViews.Fill(d.DropDownItems, ItemLinks, ViewKind.Menu);
   d.DropDownOpening += (s, e) => BarViews.Fill(d.DropDownItems, ItemLinks, ViewKind.Menu);
   return Register(d, link, kind);
  }
 }
 public class BarSubItem : BarLinkContainerItem { }

 /// <summary>An editor (made from Edit, e.g. a TextEdit for a RepositoryItemTextEdit) hosted in the strip.</summary>
 public class BarEditItem : BarItem {
  object editValue; bool syncing;
  public RepositoryItem Edit { get; set; }
  public object EditValue { get => editValue; set { if (Equals(editValue, value)) return; editValue = value; PushValue(); EditValueChanged?.Invoke(this, EventArgs.Empty); } }
  public event EventHandler EditValueChanged; public event ItemClickEventHandler ShownEditor; public event ItemClickEventHandler HiddenEditor;
  public int Width { get; set; }
  internal override BarItemLink CreateLink() { var l = new BarEditItemLink(this); links.Add(l); return l; }
  void PushValue() { if (syncing) return; syncing = true; try { foreach (var v in AllViews) if (v is ToolStripControlHost h && h.Control is DevExpress.XtraEditors.BaseEdit be && !Equals(be.EditValue, editValue)) be.EditValue = editValue; } finally { syncing = false; } }
  internal DevExpress.XtraEditors.BaseEdit CreateEditor() {
   DevExpress.XtraEditors.BaseEdit ed = null;
   if (Edit != null) {
    var n = Edit.GetType(); while (n != null && !n.Name.StartsWith("RepositoryItem")) n = n.BaseType;
    var t = n == null ? null : typeof(DevExpress.XtraEditors.BaseEdit).Assembly.GetType("DevExpress.XtraEditors." + n.Name.Substring("RepositoryItem".Length));
    try { if (t != null && typeof(DevExpress.XtraEditors.BaseEdit).IsAssignableFrom(t) && !t.IsAbstract) ed = (DevExpress.XtraEditors.BaseEdit)Activator.CreateInstance(t); } catch { ed = null; }
   }
   return ed ?? new DevExpress.XtraEditors.TextEdit();
  }
  internal override ToolStripItem CreateView(BarItemLink link, ViewKind kind) {
   var ed = CreateEditor(); Edit?.Forward(ed); var el = (BarEditItemLink)link; var c = (Control)ed;
   c.Width = Width > 0 ? Width : 150; c.Height = 21; c.MinimumSize = new Size(c.Width, 0); // Mono's strip sizes the host from the control's preferred size
   try { ed.EditValue = editValue; } catch { }
   ed.EditValueChanged += (s, e) => { if (syncing) return; syncing = true; try { if (!Equals(editValue, ed.EditValue)) { editValue = ed.EditValue; EditValueChanged?.Invoke(this, EventArgs.Empty); } } finally { syncing = false; } };
   c.Enter += (s, e) => { el.activeEditor = ed; ShownEditor?.Invoke(this, new ItemClickEventArgs(this, link)); };
   c.Leave += (s, e) => { HiddenEditor?.Invoke(this, new ItemClickEventArgs(this, link)); el.activeEditor = null; };
   // Mono fills the host's own Size with the editor's colour at the top of the place it lays the editor in; with no height it fills nothing
   var host = new ToolStripControlHost(c) { AutoSize = false, Width = c.Width, Height = 0 };
   return Register(host, link, kind);
  }
  internal override void UpdateView(ToolStripItem ti, BarItemLink link) {
   ti.Enabled = Enabled; ApplyVisible(ti, link); ti.ToolTipText = Hint ?? Caption ?? "";
   ti.Alignment = Alignment == BarItemLinkAlignment.Right || KindOf(ti) == ViewKind.HeaderRight ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
  }
  /// <summary>Moves the focus into the first shown editor (the item's shortcut does this).</summary>
  internal bool FocusEditor() { foreach (var v in AllViews) if (v is ToolStripControlHost h && h.Control.CanFocus) { h.Control.Focus(); return true; } return false; }
 }

 /// <summary>Shows Strings as items: inline in menus, as a drop-down in strips. Clicking raises ListItemClick with the index.</summary>
 public class BarListItem : BarItem {
  public Strings Strings { get; } = new Strings();
  public event ListItemClickEventHandler ListItemClick;
  internal void RaiseListItemClick(int index) { ListItemClick?.Invoke(this, new ListItemClickEventArgs(index)); }
  internal IEnumerable<ToolStripItem> CreateEntries(BarItemLink link) {
   for (int i = 0; i < Strings.Count; i++) {
    int index = i; var mi = new ToolStripMenuItem(Strings[i]) { Tag = link, Enabled = Enabled, Font = ItemAppearance.Normal.Font ?? SystemFonts.MenuFont };
    mi.Click += (s, e) => RaiseListItemClick(index);
    yield return mi;
   }
  }
  internal override ToolStripItem CreateView(BarItemLink link, ViewKind kind) {
   ToolStripDropDownItem d = kind == ViewKind.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
   void fill() { d.DropDownItems.Clear(); foreach (var e in CreateEntries(link)) d.DropDownItems.Add(e); }
   fill(); d.DropDownOpening += (s, e) => fill();
   return Register(d, link, kind);
  }
 }

 /// <summary>Builds strip/menu items from links.</summary>
 internal static class BarViews {
  /// <summary>Forgets (and drops) the views in a collection, recursively.</summary>
  internal static void Clear(ToolStripItemCollection items) {
   foreach (ToolStripItem ti in items) Forget(ti);
   var arr = new ToolStripItem[items.Count]; items.CopyTo(arr, 0); items.Clear();
   DisposeLater(arr);
  }
  static readonly List<ToolStripItem> pending = new List<ToolStripItem>(); static bool hooked;
  /// <summary>Dropped strip items are disposed when the application is next idle (not inside their own click).</summary>
  static void DisposeLater(IEnumerable<ToolStripItem> items) {
   lock (pending) pending.AddRange(items);
   Hook();
  }
  static void Hook() { if (!hooked) { hooked = true; Application.Idle += (s, e) => DisposePending(); Application.ApplicationExit += (s, e) => { DisposePending(); DisposeOwned(); }; } }
  static readonly List<WeakReference> owned = new List<WeakReference>();
  /// <summary>Drop-downs made by popups are disposed when the application exits (Mono's finalizers of
  /// undisposed, painted controls fail once the display is closed).</summary>
  internal static void DisposeOnExit(Control c) { lock (owned) { owned.RemoveAll(w => !w.IsAlive); owned.Add(new WeakReference(c)); } Hook(); }
  static void DisposeOwned() {
   WeakReference[] arr; lock (owned) { arr = owned.ToArray(); owned.Clear(); }
   foreach (var w in arr) try { if (w.Target is Control c && !c.IsDisposed) c.Dispose(); } catch (Exception) { }
  }
  internal static void DisposePending() {
   ToolStripItem[] arr; lock (pending) { arr = pending.ToArray(); pending.Clear(); }
   foreach (var ti in arr) {
    try {
     if (ti.IsDisposed) continue;
     if (ti is ToolStripDropDownItem d) { if (d.DropDown is SharedDropDown) d.DropDown = null; else if (d.DropDown.Visible) { lock (pending) pending.Add(ti); continue; } }
     ti.Dispose();
    } catch (Exception) { }
   }
  }
  static void Forget(ToolStripItem ti) {
   if (ti.Tag is BarItemLink l) l.Item.ForgetView(ti, l);
   if (ti is ToolStripDropDownItem d && !(d.DropDown is SharedDropDown)) foreach (ToolStripItem c in d.DropDownItems) Forget(c);
  }
  internal static void Fill(ToolStripItemCollection target, BarItemLinkCollection links, ViewKind kind, bool clear = true) {
   if (clear) Clear(target);
   Add(target, links, kind);
  }
  internal static void Add(ToolStripItemCollection target, BarItemLinkCollection links, ViewKind kind) {
   if (links == null) return;
   foreach (var link in links.Links) AddLink(target, link, kind);
  }
  internal static void AddLink(ToolStripItemCollection target, BarItemLink link, ViewKind kind) {
   var item = link.Item;
   if (link.BeginGroup && target.Count > 0) target.Add(kind == ViewKind.Menu ? (ToolStripItem)new ToolStripSeparator() : new ToolStripSeparator());
   if (item is BarButtonGroup g) { foreach (var l in g.ItemLinks.Links) AddLink(target, l, kind == ViewKind.Large ? ViewKind.Strip : kind); return; }
   if (item is BarListItem li && kind == ViewKind.Menu) { foreach (var e in li.CreateEntries(link)) { e.Visible = li.IsShown && link.Visible; target.Add(e); } return; }
   target.Add(item.CreateView(link, kind));
  }
  /// <summary>All links reachable from a collection (through groups, sub-items and drop-down menus).</summary>
  internal static IEnumerable<BarItemLink> Walk(BarItemLinkCollection links) {
   if (links == null) yield break;
   foreach (var l in links.Links) {
    yield return l;
    IEnumerable<BarItemLink> sub = l.Item is BarButtonGroup g ? Walk(g.ItemLinks) : l.Item is BarLinkContainerItem c ? Walk(c.ItemLinks) : l.Item is BarButtonItem b && b.DropDownControl is PopupMenuBase pm ? Walk(pm.ItemLinks) : null;
    if (sub != null) foreach (var s in sub) yield return s;
   }
  }
  /// <summary>Clicks the first shown, enabled item among links whose ItemShortcut is keys.</summary>
  internal static bool ProcessShortcut(IEnumerable<BarItemLink> links, Keys keys) {
   foreach (var l in links) {
    var it = l.Item; if (it.ItemShortcut == null || it.ItemShortcut.Key != keys || !it.Enabled || !it.IsShown || !l.Visible) continue;
    if (it is BarEditItem be) { if (be.FocusEditor()) return true; continue; }
    l.PerformClick(); return true;
   }
   return false;
  }
 }

 /// <summary>A drop-down that belongs to a popup (not to one strip item), so rebuilding strips leaves it alone.</summary>
 internal class SharedDropDown : ToolStripDropDown { }

 public class PopupControl : Component { }

 /// <summary>A menu of links shown as a ContextMenuStrip by ShowPopup, or as the drop-down of a button / menu item.</summary>
 public class PopupMenuBase : PopupControl, ISupportInitialize, ILinkOwner {
  ContextMenuStrip strip;
  public PopupMenuBase() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
  public BarItemLinkCollection ItemLinks { get; }
  public LinksInfo LinksPersistInfo { get; }
  public BarManager Manager { get; set; }
  public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
  public string Name { get; set; }
  public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
  public event CancelEventHandler BeforePopup; public event EventHandler CloseUp;
  void ILinkOwner.LinksChanged() { }
  void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
  /// <summary>Raises BeforePopup; false when cancelled.</summary>
  internal bool RaiseBeforePopup() { var e = new CancelEventArgs(); BeforePopup?.Invoke(this, e); return !e.Cancel; }
  internal void RaiseCloseUp() => CloseUp?.Invoke(this, EventArgs.Empty);
  /// <summary>The ContextMenuStrip used by ShowPopup (items rebuilt on each show).</summary>
  internal ContextMenuStrip Strip {
   get {
    if (strip == null) { strip = new ContextMenuStrip(); strip.Closed += (s, e) => RaiseCloseUp(); BarViews.DisposeOnExit(strip); }
    return strip;
   }
  }
  /// <summary>Shows the menu at a screen point after BeforePopup (which may cancel it).</summary>
  public void ShowPopup(Point point) {
   if (!RaiseBeforePopup()) return;
   BarViews.Fill(Strip.Items, ItemLinks, ViewKind.Menu);
   if (Strip.Items.Count == 0) return;
   Strip.Show(point);
  }
  public void HidePopup() { if (strip != null && strip.Visible) strip.Close(); }
  protected override void Dispose(bool disposing) { if (disposing && strip != null) { BarViews.Clear(strip.Items); strip.Dispose(); strip = null; } base.Dispose(disposing); }
  internal bool IsOpen => strip != null && strip.Visible;
  /// <summary>Makes the menu's links the drop-down items of a button or menu item, refreshed at each opening.</summary>
  internal void AttachTo(ToolStripDropDownItem d) {
   BarViews.Fill(d.DropDownItems, ItemLinks, ViewKind.Menu);
   d.DropDownOpening += (s, e) => { RaiseBeforePopup(); BarViews.Fill(d.DropDownItems, ItemLinks, ViewKind.Menu); };
   d.DropDownClosed += (s, e) => RaiseCloseUp();
  }
 }
 public class PopupMenu : PopupMenuBase { public PopupMenu() {} public PopupMenu(IContainer container) { container?.Add(this); } }

 /// <summary>A control shown as a drop-down (of a BarButtonItem, via DropDownControl).</summary>
 public class PopupControlContainer : Control {
  SharedDropDown dropDown; ToolStripControlHost host;
  public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; } public BarManager Manager { get; set; }
  public event EventHandler Popup; public event EventHandler CloseUp;
  internal ToolStripDropDown DropDown {
   get {
    if (dropDown == null) {
     dropDown = new SharedDropDown(); BarViews.DisposeOnExit(dropDown); host = new ToolStripControlHost(this) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
     dropDown.Padding = Padding.Empty; dropDown.Items.Add(host);
     dropDown.Opening += (s, e) => { host.Size = Size; Visible = true; };
     dropDown.Opened += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
     dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
    }
    return dropDown;
   }
  }
  internal void AttachTo(ToolStripDropDownItem d) { d.DropDown = DropDown; }
  /// <summary>Shows the container as a drop-down at a screen point.</summary>
  internal void ShowPopup(Point screen) { DropDown.Show(screen); }
  public void HidePopup() { if (dropDown != null && dropDown.Visible) dropDown.Close(); }
  protected override void Dispose(bool disposing) { if (disposing && dropDown != null) { var d = dropDown; dropDown = null; if (host != null) { d.Items.Remove(host); } d.Dispose(); } base.Dispose(disposing); }
 }

 /// <summary>
 /// Bar has no members in this stub. The DevExpress Bar carries its own item links and dock
 /// settings.
 /// </summary>
 public class Bar { }
 public class BarDockControl : Control { public BarManager Manager { get; set; } protected override Size DefaultSize => Size.Empty; }
 /// <summary>
 /// StandaloneBarDockControl has an empty body in this stub. In DevExpress this control hosts bars
 /// docked to it.
 /// </summary>
 public class StandaloneBarDockControl : Control { }
 public class BarDockControls : CollectionBase { public int Add(BarDockControl c) => c == null ? -1 : InnerList.Add(c); }

 /// <summary>Holds the items of a form without a ribbon; its popup menus are shown on demand.</summary>
 public class BarManager : Component, ISupportInitialize {
  public BarManager() {} public BarManager(IContainer container) { container?.Add(this); }
  public BarDockControls DockControls { get; } = new BarDockControls();
  public Control Form { get; set; }
  public BarItems Items { get; } = new BarItems();
  public int MaxItemId { get; set; }
  /// <summary>Shows the menu where the control is right-clicked.</summary>
  public void SetPopupContextMenu(Control control, PopupMenuBase menu) {
   if (control == null) return;
   if (menus.TryGetValue(control, out var old)) { menus[control] = menu; return; }
   menus[control] = menu;
   control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && menus.TryGetValue(control, out var m) && m != null) m.ShowPopup(control.PointToScreen(e.Location)); };
  }
  readonly Dictionary<Control, PopupMenuBase> menus = new Dictionary<Control, PopupMenuBase>();
  public void BeginInit() {} public void EndInit() {}
 }
}
