// Stand-in for the DevExpress ribbon (XtraBars.Ribbon) used by this program, on plain System.Windows.Forms.
// A RibbonControl is a control docked at the top holding a header ToolStrip (application button, quick-access
// toolbar, page-header items) and a TabControl with one tab per RibbonPage; each tab holds a ToolStrip with the
// links of the page's groups. MergeRibbon/UnMergeRibbon add/remove a child ribbon's pages (pages with the same
// Text get the child's groups appended), MergeStatusBar/UnMergeStatusBar do the same for status bar links.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic; using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraBars.Ribbon {
 [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
 public enum RibbonControlStyle { Default, Office2007, Office2010, MacOffice, Office2013 }

 /// <summary>A form whose Ribbon (docked on top) and StatusBar (docked at the bottom) it hosts. Ribbons and
 /// status bars of user controls inside the form are hidden (they are shown merged into the form's own ones).
 /// Pressing an item's ItemShortcut in the form clicks the item.</summary>
 public class RibbonForm : DevExpress.XtraEditors.XtraForm {
  RibbonControl ribbon; RibbonStatusBar statusBar;
  public RibbonControl Ribbon { get => ribbon; set { ribbon = value; if (value != null) { value.Dock = DockStyle.Top; if (value.Parent == null) Controls.Add(value); } HideNestedBars(); } }
  public RibbonStatusBar StatusBar { get => statusBar; set { statusBar = value; if (value != null) { value.Dock = DockStyle.Bottom; if (value.Parent == null) Controls.Add(value); } HideNestedBars(); } }
  internal void HideNestedBars() {
   if (ribbon == null && statusBar == null) return;
   foreach (var c in Descendants(this)) {
    if (c is RibbonControl r && r != ribbon && r.Visible) r.Visible = false;
    else if (c is RibbonStatusBar b && b != statusBar && b.Visible) b.Visible = false;
   }
  }
  static IEnumerable<Control> Descendants(Control c) { foreach (Control k in c.Controls) { yield return k; foreach (var d in Descendants(k)) yield return d; } }
  protected override void OnLoad(EventArgs e) { HideNestedBars(); base.OnLoad(e); }
  protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
   if (keyData != Keys.None && ((ribbon != null && ribbon.ProcessShortcut(keyData)) || (statusBar != null && statusBar.ProcessShortcut(keyData)))) return true;
   return base.ProcessCmdKey(ref msg, keyData);
  }
 }

 public class RibbonQuickAccessToolbar { internal RibbonQuickAccessToolbar(ILinkOwner owner) { ItemLinks = new BarItemLinkCollection(owner); } public BarItemLinkCollection ItemLinks { get; } }

 public class RibbonPageCollection : CollectionBase {
  readonly RibbonControl owner;
  internal RibbonPageCollection(RibbonControl owner) { this.owner = owner; }
  public void AddRange(RibbonPage[] pages) { if (pages == null) return; foreach (var p in pages) Add(p); }
  public void Add(RibbonPage page) { if (page == null || InnerList.Contains(page)) return; page.Ribbon = owner; InnerList.Add(page); owner?.LinksChanged(); }
  public RibbonPage this[int i] => (RibbonPage)InnerList[i];
  internal void Remove(RibbonPage page) { if (page == null || !InnerList.Contains(page)) return; InnerList.Remove(page); page.Ribbon = null; owner?.LinksChanged(); }
  protected override void OnClearComplete() { owner?.LinksChanged(); }
  internal IEnumerable<RibbonPage> Pages => InnerList.Cast<RibbonPage>();
 }
 public class RibbonPageGroupCollection : CollectionBase {
  readonly RibbonPage owner;
  internal RibbonPageGroupCollection(RibbonPage owner) { this.owner = owner; }
  public void AddRange(RibbonPageGroup[] groups) { if (groups == null) return; foreach (var g in groups) Add(g); }
  public void Add(RibbonPageGroup group) { if (group == null || InnerList.Contains(group)) return; group.Page = owner; InnerList.Add(group); owner?.Changed(); }
  public RibbonPageGroup this[int i] => (RibbonPageGroup)InnerList[i];
  protected override void OnClearComplete() { owner?.Changed(); }
  internal IEnumerable<RibbonPageGroup> Groups => InnerList.Cast<RibbonPageGroup>();
 }

 public class RibbonPage : Component {
  string text; bool visible = true;
  public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
  public RibbonPage(string text) : this() { this.text = text; }
  public RibbonPageGroupCollection Groups { get; }
  public string Name { get; set; }
  public string Text { get => text; set { text = value; Changed(); } }
  public bool Visible { get => visible; set { visible = value; Changed(); } }
  internal RibbonControl Ribbon { get; set; }
  internal void Changed() => Ribbon?.LinksChanged();
 }
 public class RibbonPageGroup : Component, ILinkOwner {
  string text; bool visible = true;
  public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(this); }
  public RibbonPageGroup(string text) : this() { this.text = text; }
  public BarItemLinkCollection ItemLinks { get; }
  public string Name { get; set; }
  public string Text { get => text; set { text = value; Page?.Changed(); } }
  /// <summary>
  /// ShowCaptionButton is stored only, so no caption button appears in the group, unlike
  /// DevExpress, where it shows a small button in the group's caption.
  /// </summary>
  public bool ShowCaptionButton { get; set; }
  public bool Visible { get => visible; set { visible = value; Page?.Changed(); } }
  internal RibbonPage Page { get; set; }
  void ILinkOwner.LinksChanged() => Page?.Changed();
 }

 public class RibbonControl : Control, ISupportInitialize, ILinkOwner {
  readonly ToolStrip header; readonly TabControl tabs; readonly ToolStripButton appButton;
  readonly List<ToolStripItem> headerViews = new List<ToolStripItem>();
  int initLock; bool dirty, rebuilding; RibbonPage lastSelected; RibbonControl merged, mergeOwner; object appDrop;
  public RibbonControl() {
   Items = new BarItems(); Categories = new BarManagerCategoryCollection(); Pages = new RibbonPageCollection(this);
   PageHeaderItemLinks = new BarItemLinkCollection(this); Toolbar = new RibbonQuickAccessToolbar(this);
   // The expand/collapse item is created hidden and never shown, so this ribbon cannot be
   // minimized, unlike DevExpress, where this item collapses the ribbon to its page headers.
   ExpandCollapseItem = new BarButtonItem { Visibility = BarItemVisibility.Never };
   tabs = new TabControl { Name = "ribbonPages", Dock = DockStyle.Fill };
   header = new ToolStrip { Name = "ribbonHeader", Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(16, 16) };
   appButton = new ToolStripButton("File") { Name = "ribbonApplicationButton", Visible = false, Font = new Font(SystemFonts.MenuFont, FontStyle.Bold), AutoToolTip = false };
   appButton.Click += (s, e) => ShowApplicationMenu();
   header.Items.Add(appButton);
   tabs.SelectedIndexChanged += (s, e) => { if (rebuilding) return; var p = SelectedPage; if (p != lastSelected) { lastSelected = p; SelectedPageChanged?.Invoke(this, EventArgs.Empty); } };
   Controls.Add(tabs); Controls.Add(header);
   Dock = DockStyle.Top;
   Rebuild();
  }
  protected override Size DefaultSize => new Size(600, 118);

  public object ApplicationButtonDropDownControl { get => appDrop; set { appDrop = value; appButton.Visible = value != null; } }
  /// <summary>
  /// ApplicationCaption is stored only and nothing shows it, while DevExpress shows it in the
  /// RibbonForm's title bar.
  /// </summary>
  public string ApplicationCaption { get; set; }
  public BarManagerCategoryCollection Categories { get; }
  public BarItem ExpandCollapseItem { get; set; }
  public BarItems Items { get; }
  public int MaxItemId { get; set; }
  public BarItemLinkCollection PageHeaderItemLinks { get; }
  public RibbonPageCollection Pages { get; }
  public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
  /// <summary>
  /// RibbonStyle is stored only and the look never changes, unlike DevExpress, where it selects the
  /// ribbon's paint style and layout.
  /// </summary>
  public RibbonControlStyle RibbonStyle { get; set; }
  public RibbonStatusBar StatusBar { get; set; }
  public RibbonQuickAccessToolbar Toolbar { get; }
  public event EventHandler SelectedPageChanged;

  /// <summary>The page of the selected tab (a merged child page with a tab of its own is returned as itself).</summary>
  public RibbonPage SelectedPage {
   get { return tabs.SelectedTab?.Tag as RibbonPage; }
   set {
    if (value == null) return;
    foreach (TabPage tp in tabs.TabPages) if (tp.Tag == value || (tp.Tag is RibbonPage mp && MergedInto(value) == mp)) { tabs.SelectedTab = tp; return; }
   }
  }
  /// <summary>The shown page that a merged child page was folded into (same Text), or null.</summary>
  RibbonPage MergedInto(RibbonPage childPage) {
   if (merged == null || !merged.Pages.Pages.Contains(childPage)) return null;
   return VisiblePages(Pages).FirstOrDefault(p => SameText(p, childPage));
  }
  static bool SameText(RibbonPage a, RibbonPage b) => string.Equals(a.Text ?? "", b.Text ?? "", StringComparison.Ordinal);
  static IEnumerable<RibbonPage> VisiblePages(RibbonPageCollection pages) => pages.Pages.Where(p => p.Visible);

  /// <summary>Shows the child ribbon's pages, quick-access and page-header links in this ribbon and hides the child.</summary>
  public void MergeRibbon(RibbonControl ribbon) {
   if (ribbon == null || ribbon == this) return;
   if (merged != null && merged != ribbon) UnMergeRibbon();
   merged = ribbon; ribbon.mergeOwner = this; ribbon.Visible = false;
   LinksChanged();
  }
  /// <summary>Removes the merged child's pages and items from this ribbon.</summary>
  public void UnMergeRibbon() {
   if (merged == null) return;
   var child = merged; merged = null; child.mergeOwner = null;
   child.Visible = !(child.FindForm() is RibbonForm rf && rf.Ribbon != null && rf.Ribbon != child);
   LinksChanged();
  }
  /// <summary>The ribbon merged into this one, if any.</summary>
  internal RibbonControl MergedRibbon => merged;

  void ISupportInitialize.BeginInit() { initLock++; }
  void ISupportInitialize.EndInit() { if (initLock > 0) initLock--; if (initLock == 0 && dirty) Rebuild(); }
  internal void LinksChanged() { if (mergeOwner != null) mergeOwner.LinksChanged(); if (initLock > 0) { dirty = true; return; } Rebuild(); }
  void ILinkOwner.LinksChanged() => LinksChanged();

  protected override void OnParentChanged(EventArgs e) {
   base.OnParentChanged(e);
   if (FindForm() is RibbonForm rf && rf.Ribbon != null && rf.Ribbon != this) Visible = false;
  }

  /// <summary>Rebuilds the header strip and the page tabs from the model (own pages, then merged ones).</summary>
  void Rebuild() {
   dirty = false; rebuilding = true;
   try {
    var selected = SelectedPage;
    // header: app button, quick access toolbar, page header links (right)
    foreach (var v in headerViews) { if (v.Tag is BarItemLink l) l.Item.ForgetView(v, l); header.Items.Remove(v); if (v is ToolStripDropDownItem dd && !(dd.DropDown is SharedDropDown)) BarViews.Clear(dd.DropDownItems); }
    headerViews.Clear();
    int start = header.Items.Count;
    BarViews.Add(header.Items, Toolbar.ItemLinks, ViewKind.Strip);
    if (merged != null) BarViews.Add(header.Items, merged.Toolbar.ItemLinks, ViewKind.Strip);
    int qat = header.Items.Count;
    BarViews.Add(header.Items, PageHeaderItemLinks, ViewKind.HeaderRight);
    if (merged != null) BarViews.Add(header.Items, merged.PageHeaderItemLinks, ViewKind.HeaderRight);
    for (int i = start; i < header.Items.Count; i++) { if (i >= qat) header.Items[i].Alignment = ToolStripItemAlignment.Right; headerViews.Add(header.Items[i]); }
    // pages
    foreach (TabPage tp in tabs.TabPages) foreach (Control c in tp.Controls) if (c is ToolStrip ts) BarViews.Clear(ts.Items);
    var pages = new List<KeyValuePair<RibbonPage, List<RibbonPageGroup>>>();
    foreach (var p in VisiblePages(Pages)) pages.Add(new KeyValuePair<RibbonPage, List<RibbonPageGroup>>(p, p.Groups.Groups.ToList()));
    if (merged != null)
     foreach (var cp in VisiblePages(merged.Pages)) {
      var host = pages.FirstOrDefault(kv => SameText(kv.Key, cp));
      if (host.Key != null) host.Value.AddRange(cp.Groups.Groups); else pages.Add(new KeyValuePair<RibbonPage, List<RibbonPageGroup>>(cp, cp.Groups.Groups.ToList()));
     }
    while (tabs.TabPages.Count > pages.Count) { var tp = tabs.TabPages[tabs.TabPages.Count - 1]; tabs.TabPages.Remove(tp); tp.Dispose(); }
    for (int i = 0; i < pages.Count; i++) {
     TabPage tp;
     if (i < tabs.TabPages.Count) tp = tabs.TabPages[i];
     else { tp = new TabPage(); var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32), Name = "ribbonPageStrip", LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow }; tp.Controls.Add(strip); tabs.TabPages.Add(tp);
      // Mono lays the overflow out with its old items while the strip takes some back, which left those at their overflow places; the overflow now waits for the strip
      strip.Layout += (s, e) => strip.OverflowButton.DropDown.SuspendLayout(); strip.LayoutCompleted += (s, e) => strip.OverflowButton.DropDown.ResumeLayout(); }
     var page = pages[i].Key; tp.Tag = page; tp.Text = string.IsNullOrEmpty(page.Text) ? (page.Name ?? "") : page.Text; tp.Name = page.Name ?? "";
     var ts2 = (ToolStrip)tp.Controls[0];
     ts2.SuspendLayout();
     bool first = true;
     foreach (var g in pages[i].Value) {
      if (!g.Visible) continue;
      if (!first) ts2.Items.Add(new ToolStripSeparator());
      first = false;
      if (!string.IsNullOrEmpty(g.Text)) ts2.Items.Add(new ToolStripLabel(g.Text) { ForeColor = SystemColors.GrayText, Tag = g, Name = g.Name ?? "" });
      BarViews.Add(ts2.Items, g.ItemLinks, ViewKind.Large);
     }
     ts2.ResumeLayout();
    }
    RibbonPage target = selected != null && pages.Any(kv => kv.Key == selected) ? selected : MergedInto(selected);
    if (target != null) foreach (TabPage tp in tabs.TabPages) if (tp.Tag == target) tabs.SelectedTab = tp;
   } finally { rebuilding = false; }
   var now = SelectedPage; if (now != lastSelected) { lastSelected = now; SelectedPageChanged?.Invoke(this, EventArgs.Empty); }
  }

  void ShowApplicationMenu() {
   var p = PointToScreen(new Point(appButton.Bounds.Left, header.Bottom));
   if (appDrop is PopupMenuBase pm) pm.ShowPopup(p);
   else if (appDrop is PopupControlContainer pc) pc.ShowPopup(p);
  }
  /// <summary>Every link this ribbon shows (own and merged), for shortcuts.</summary>
  internal IEnumerable<BarItemLink> AllLinks() {
   foreach (var p in Pages.Pages) foreach (var g in p.Groups.Groups) foreach (var l in BarViews.Walk(g.ItemLinks)) yield return l;
   foreach (var l in BarViews.Walk(Toolbar.ItemLinks)) yield return l;
   foreach (var l in BarViews.Walk(PageHeaderItemLinks)) yield return l;
   if (appDrop is PopupMenuBase pm) foreach (var l in BarViews.Walk(pm.ItemLinks)) yield return l;
   if (merged != null) foreach (var l in merged.AllLinks()) yield return l;
  }
  internal bool ProcessShortcut(Keys keys) => BarViews.ProcessShortcut(AllLinks(), keys);
 }

 /// <summary>A bar docked at the bottom showing ItemLinks (then the links of a merged status bar) in a ToolStrip.</summary>
 public class RibbonStatusBar : Control, ILinkOwner {
  readonly ToolStrip strip; RibbonStatusBar merged, mergeOwner;
  public RibbonStatusBar() {
   ItemLinks = new BarItemLinkCollection(this);
   strip = new ToolStrip { Name = "statusBarStrip", Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(16, 16), LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow };
   Controls.Add(strip); Dock = DockStyle.Bottom;
  }
  protected override Size DefaultSize => new Size(600, 27);
  public BarItemLinkCollection ItemLinks { get; }
  public RibbonControl Ribbon { get; set; }
  public void MergeStatusBar(RibbonStatusBar bar) {
   if (bar == null || bar == this) return;
   if (merged != null && merged != bar) UnMergeStatusBar();
   merged = bar; bar.mergeOwner = this; bar.Visible = false; LinksChanged();
  }
  public void UnMergeStatusBar() {
   if (merged == null) return;
   var child = merged; merged = null; child.mergeOwner = null;
   child.Visible = !(child.FindForm() is RibbonForm rf && rf.StatusBar != null && rf.StatusBar != child);
   LinksChanged();
  }
  internal void LinksChanged() {
   if (mergeOwner != null) { mergeOwner.LinksChanged(); }
   strip.SuspendLayout();
   BarViews.Fill(strip.Items, ItemLinks, ViewKind.Strip);
   if (merged != null) { if (strip.Items.Count > 0 && merged.ItemLinks.Count > 0) strip.Items.Add(new ToolStripSeparator()); BarViews.Add(strip.Items, merged.ItemLinks, ViewKind.Strip); }
   strip.ResumeLayout();
  }
  void ILinkOwner.LinksChanged() => LinksChanged();
  protected override void OnParentChanged(EventArgs e) {
   base.OnParentChanged(e);
   if (FindForm() is RibbonForm rf && rf.StatusBar != null && rf.StatusBar != this) Visible = false;
  }
  internal IEnumerable<BarItemLink> AllLinks() { foreach (var l in BarViews.Walk(ItemLinks)) yield return l; if (merged != null) foreach (var l in merged.AllLinks()) yield return l; }
  internal bool ProcessShortcut(Keys keys) => BarViews.ProcessShortcut(AllLinks(), keys);
 }

 /// <summary>
 /// This ApplicationMenu is only a PopupMenu: there are no right or bottom pane controls, unlike
 /// the DevExpress ApplicationMenu, which can host controls in those panes.
 /// </summary>
 public class ApplicationMenu : DevExpress.XtraBars.PopupMenu { public ApplicationMenu() {} public ApplicationMenu(IContainer container) : base(container) {} }
}
