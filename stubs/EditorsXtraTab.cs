// Stand-in for the DevExpress WinForms tab control (DevExpress.XtraTab), written for this program on plain
// System.Windows.Forms: XtraTabControl is a TabControl, XtraTabPage a TabPage.
//
// NOT COMPILED YET: the compile-only skeleton of DevExpress.XtraTab still sits in stubs/Bars.cs, which this
// branch must not edit. Whoever merges removes the `namespace DevExpress.XtraTab { ... }` block from Bars.cs and
// deletes the #if/#endif lines below (or defines DX_XTRATAB_FROM_EDITORS in Stubs.csproj).
#if DX_XTRATAB_FROM_EDITORS
using System; using System.ComponentModel; using System.Windows.Forms; using System.Collections;
namespace DevExpress.XtraTab {
 public class XtraTabPage : TabPage { }
 /// <summary>The pages of an XtraTabControl (AddRange adds them to the TabControl).</summary>
 public class XtraTabPageCollection : IEnumerable {
  readonly XtraTabControl owner;
  internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
  TabControl.TabPageCollection Native { get { return ((TabControl)owner).TabPages; } }
  public void AddRange(XtraTabPage[] pages) { if (pages == null) return; foreach (var p in pages) if (p != null) Native.Add(p); owner.ApplyPendingSelection(); }
  public XtraTabPage this[int i] { get { return (XtraTabPage)Native[i]; } }
  internal int Count { get { return Native.Count; } }
  internal int IndexOf(XtraTabPage page) { return Native.IndexOf(page); }
  public IEnumerator GetEnumerator() { return Native.GetEnumerator(); }
 }
 /// <summary>A TabControl raising SelectedPageChanged (with the previous page) when another page is selected.</summary>
 public class XtraTabControl : TabControl, ISupportInitialize {
  readonly XtraTabPageCollection pages; XtraTabPage pending, current;
  public XtraTabControl() { pages = new XtraTabPageCollection(this); }
  public XtraTabPage SelectedTabPage {
   get { return base.SelectedTab as XtraTabPage; }
   set { if (value != null && pages.IndexOf(value) < 0) { pending = value; return; } if (base.SelectedTab != value) base.SelectedTab = value; }
  }
  public int SelectedTabPageIndex { get { return base.SelectedIndex; } set { if (value >= 0 && value < pages.Count) base.SelectedIndex = value; } }
  public new XtraTabPageCollection TabPages { get { return pages; } }
  public event TabPageChangedEventHandler SelectedPageChanged;
  public void BeginInit() { } public void EndInit() { ApplyPendingSelection(); }
  internal void ApplyPendingSelection() { if (pending != null && pages.IndexOf(pending) >= 0) { var p = pending; pending = null; SelectedTabPage = p; } if (current == null) current = SelectedTabPage; }
  protected override void OnSelectedIndexChanged(EventArgs e) {
   base.OnSelectedIndexChanged(e);
   var prev = current; current = SelectedTabPage;
   if (prev != current) { var h = SelectedPageChanged; if (h != null) h(this, new TabPageChangedEventArgs(prev, current)); }
  }
 }
 public class TabPageChangedEventArgs : EventArgs {
  public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
  public XtraTabPage Page { get; private set; } public XtraTabPage PrevPage { get; private set; }
 }
 public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}
#endif
