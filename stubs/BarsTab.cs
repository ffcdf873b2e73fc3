// Stand-in for the DevExpress tab control (XtraTab) used by this program: a System.Windows.Forms.TabControl
// whose pages are XtraTabPages. SelectedTabPage may be set before the page is added (inside BeginInit/EndInit).
using System; using System.ComponentModel; using System.Windows.Forms; using System.Collections; using System.Linq;
namespace DevExpress.XtraTab {
 public class XtraTabPage : TabPage { public XtraTabPage() { UseVisualStyleBackColor = true; } }
 public class XtraTabPageCollection : CollectionBase {
  readonly XtraTabControl owner;
  internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
  public void AddRange(XtraTabPage[] pages) { if (pages == null) return; foreach (var p in pages) Add(p); }
  public void Add(XtraTabPage page) { if (page != null) owner.BaseTabPages.Add(page); }
  internal void Remove(XtraTabPage page) { if (page != null) owner.BaseTabPages.Remove(page); }
  public XtraTabPage this[int i] => (XtraTabPage)owner.BaseTabPages[i];
  public new int Count => owner.BaseTabPages.Count;
  internal int IndexOf(XtraTabPage page) => owner.BaseTabPages.IndexOf(page);
  public new IEnumerator GetEnumerator() => owner.BaseTabPages.GetEnumerator();
 }
 /// <summary>
 /// This XtraTabControl derives from the WinForms TabControl and draws native tabs, unlike XtraTab,
 /// where the control derives directly from Control and paints its tabs with the library's own
 /// skins.
 /// </summary>
 public class XtraTabControl : TabControl, ISupportInitialize {
  int initLock; XtraTabPage pending, previous;
  public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
  internal TabPageCollection BaseTabPages => base.TabPages;
  public new XtraTabPageCollection TabPages { get; }
  public XtraTabPage SelectedTabPage {
   get => pending ?? SelectedTab as XtraTabPage;
   set { if (value == null) return; if (initLock > 0 || !base.TabPages.Contains(value)) { pending = value; return; } pending = null; SelectedTab = value; }
  }
  public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
  public event TabPageChangedEventHandler SelectedPageChanged;
  protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (initLock == 0 && pending != null && e.Control == pending) { var p = pending; pending = null; SelectedTab = p; } }
  protected override void OnSelectedIndexChanged(EventArgs e) {
   base.OnSelectedIndexChanged(e);
   var now = SelectedTab as XtraTabPage;
   if (initLock > 0 || now == previous) return;
   var prev = previous; previous = now;
   SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, now));
  }
  void ISupportInitialize.BeginInit() { initLock++; }
  void ISupportInitialize.EndInit() {
   if (initLock > 0) initLock--;
   if (initLock == 0) { if (pending != null && base.TabPages.Contains(pending)) { var p = pending; pending = null; SelectedTab = p; } previous = SelectedTab as XtraTabPage; }
  }
 }
 public class TabPageChangedEventArgs : EventArgs { public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; } public XtraTabPage Page { get; } public XtraTabPage PrevPage { get; } }
 public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}
