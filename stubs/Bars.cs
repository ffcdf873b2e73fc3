using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraBars {
 public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
 public enum BarItemLinkAlignment { Default, Left, Right }
 public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
 public class BarShortcut { public BarShortcut(Keys key) {} }
 public class BarManagerCategory { public BarManagerCategory() {} public BarManagerCategory(string name, Guid guid) {} }
 public class BarManagerCategoryCollection : CollectionBase { public void AddRange(BarManagerCategory[] items) {} }
 public class LinkPersistInfo { public LinkPersistInfo(BarItem item) {} public LinkPersistInfo(BarItem item, bool beginGroup) {} }
 public class LinksInfo : CollectionBase { public void AddRange(LinkPersistInfo[] items) {} }
 public class StateAppearances { public AppearanceObject Normal { get; } public AppearanceObject Hovered { get; } public AppearanceObject Pressed { get; } public AppearanceObject Disabled { get; } }
 public class BarItemLink { public BarItem Item { get; } public bool BeginGroup { get; set; } public bool Visible { get; set; } }
 public class BarEditItemLink : BarItemLink { public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; } public RepositoryItem Edit { get; } public object EditValue { get; set; } }
 public class BarItemLinkCollection : CollectionBase { public BarItemLink Add(BarItem item) => null; public BarItemLink Add(BarItem item, bool beginGroup) => null; public BarItemLink Insert(int index, BarItem item) => null; public BarItemLink this[int index] => null; }
 public class BarItems : CollectionBase { public void AddRange(BarItem[] items) {} public int Add(BarItem item) => 0; }
 public class ItemClickEventArgs : EventArgs { public BarItem Item { get; } public BarItemLink Link { get; } }
 public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
 public class ListItemClickEventArgs : EventArgs { public int Index { get; } }
 public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
 public class BarItem : Component {
  public string Caption { get; set; } public int Id { get; set; } public string Name { get; set; } public bool Enabled { get; set; } public BarItemVisibility Visibility { get; set; }
  public Image Glyph { get; set; } public Image LargeGlyph { get; set; } public string Hint { get; set; } public SuperToolTip SuperTip { get; set; } public BarShortcut ItemShortcut { get; set; }
  public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; } public Guid CategoryGuid { get; set; } public object Tag { get; set; } public BarItemLinkAlignment Alignment { get; set; } public StateAppearances ItemAppearance { get; }
  public event ItemClickEventHandler ItemClick; public void PerformClick() {} public void BeginUpdate() {} public void EndUpdate() {}
 }
 public class BarButtonItem : BarItem { public bool ActAsDropDown { get; set; } public BarButtonItem() {} public BarButtonItem(BarManager manager, string caption) {} public BarButtonStyle ButtonStyle { get; set; } public bool Down { get; set; } public IComponent DropDownControl { get; set; } }
 public class BarButtonGroup : BarItem { public BarItemLinkCollection ItemLinks { get; } }
 public class BarLinkContainerItem : BarItem { public BarItemLinkCollection ItemLinks { get; } public LinksInfo LinksPersistInfo { get; } public BarItemLink AddItem(BarItem item) => null; public void ClearLinks() {} }
 public class BarSubItem : BarLinkContainerItem { }
 public class BarEditItem : BarItem { public RepositoryItem Edit { get; set; } public object EditValue { get; set; } public event EventHandler EditValueChanged; public event ItemClickEventHandler ShownEditor; public event ItemClickEventHandler HiddenEditor; public int Width { get; set; } }
 public class BarListItem : BarItem { public System.Collections.Specialized.StringCollection Strings { get; } public event ListItemClickEventHandler ListItemClick; }
 public class PopupControl : Component { }
 public class PopupMenuBase : PopupControl { public BarItemLinkCollection ItemLinks { get; } public LinksInfo LinksPersistInfo { get; } public BarManager Manager { get; set; } public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; } public string Name { get; set; } public BarItemLink AddItem(BarItem item) => null; public void ShowPopup(Point point) {} public void HidePopup() {} public event CancelEventHandler BeforePopup; public event EventHandler CloseUp; }
 public class PopupMenu : PopupMenuBase { public PopupMenu() {} public PopupMenu(IContainer container) {} }
 public class PopupControlContainer : Control { public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; } public BarManager Manager { get; set; } public void HidePopup() {} public event EventHandler Popup; public event EventHandler CloseUp; }
 public class Bar { }
 public class BarDockControl : Control { public BarManager Manager { get; set; } }
 public class StandaloneBarDockControl : Control { }
 public class BarDockControls : CollectionBase { public int Add(BarDockControl c) => 0; }
 public class BarManager : Component { public BarManager() {} public BarManager(IContainer container) {} public BarDockControls DockControls { get; } public Control Form { get; set; } public BarItems Items { get; } public int MaxItemId { get; set; } public void SetPopupContextMenu(Control control, PopupMenuBase menu) {} public void BeginInit() {} public void EndInit() {} }
}
namespace DevExpress.XtraBars.Ribbon {
 [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
 public enum RibbonControlStyle { Default, Office2007, Office2010, MacOffice, Office2013 }
 public class RibbonForm : DevExpress.XtraEditors.XtraForm { public RibbonControl Ribbon { get; set; } public RibbonStatusBar StatusBar { get; set; } }
 public class RibbonQuickAccessToolbar { public DevExpress.XtraBars.BarItemLinkCollection ItemLinks { get; } }
 public class RibbonPageCollection : CollectionBase { public void AddRange(RibbonPage[] pages) {} public void Add(RibbonPage page) {} public RibbonPage this[int i] => null; }
 public class RibbonPageGroupCollection : CollectionBase { public void AddRange(RibbonPageGroup[] groups) {} public void Add(RibbonPageGroup group) {} }
 public class RibbonControl : Control {
  public object ApplicationButtonDropDownControl { get; set; } public string ApplicationCaption { get; set; } public DevExpress.XtraBars.BarManagerCategoryCollection Categories { get; } public DevExpress.XtraBars.BarItem ExpandCollapseItem { get; }
  public DevExpress.XtraBars.BarItems Items { get; } public int MaxItemId { get; set; } public void MergeRibbon(RibbonControl ribbon) {} public void UnMergeRibbon() {} public DevExpress.XtraBars.BarItemLinkCollection PageHeaderItemLinks { get; }
  public RibbonPageCollection Pages { get; } public RepositoryItemCollection RepositoryItems { get; } public RibbonControlStyle RibbonStyle { get; set; } public RibbonPage SelectedPage { get; set; } public event EventHandler SelectedPageChanged; public RibbonStatusBar StatusBar { get; set; } public RibbonQuickAccessToolbar Toolbar { get; }
 }
 public class RibbonStatusBar : Control { public DevExpress.XtraBars.BarItemLinkCollection ItemLinks { get; } public RibbonControl Ribbon { get; set; } public void MergeStatusBar(RibbonStatusBar bar) {} public void UnMergeStatusBar() {} }
 public class RibbonPage : Component { public RibbonPage() {} public RibbonPage(string text) {} public RibbonPageGroupCollection Groups { get; } public string Name { get; set; } public string Text { get; set; } public bool Visible { get; set; } }
 public class RibbonPageGroup : Component { public RibbonPageGroup() {} public RibbonPageGroup(string text) {} public DevExpress.XtraBars.BarItemLinkCollection ItemLinks { get; } public string Name { get; set; } public string Text { get; set; } public bool ShowCaptionButton { get; set; } public bool Visible { get; set; } }
 public class ApplicationMenu : DevExpress.XtraBars.PopupMenu { public ApplicationMenu() {} public ApplicationMenu(IContainer container) {} }
}
namespace DevExpress.XtraBars.Docking {
 public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
 public class DockPanelOptions { public bool FloatOnDblClick { get; set; } public bool ShowCloseButton { get; set; } }
 public class DockPanel : Control { public DockPanel() {} public Form FloatForm { get; } public bool FloatVertical { get; set; } public Guid ID { get; set; } public DockPanelOptions Options { get; } public Size OriginalSize { get; set; } public DockingStyle Dock { get; set; } public ControlContainer ControlContainer { get; } }
 public class ControlContainer : Control { }
 public class DockPanelCollection : CollectionBase { public void AddRange(DockPanel[] panels) {} }
 public class DockManager : Component { public DockManager() {} public DockManager(IContainer container) {} public ContainerControl Form { get; set; } public DockPanelCollection RootPanels { get; } public System.Collections.Specialized.StringCollection TopZIndexControls { get; } public void ForceInitialize() {} public void SaveLayoutToXml(string xmlFile) {} public void RestoreLayoutFromXml(string xmlFile) {} public void SaveLayoutToStream(System.IO.Stream stream) {} public void RestoreLayoutFromStream(System.IO.Stream stream) {} public void BeginInit() {} public void EndInit() {} }
}
namespace DevExpress.XtraTab {
 public class XtraTabPage : Control { }
 public class XtraTabPageCollection : CollectionBase { public void AddRange(XtraTabPage[] pages) {} public XtraTabPage this[int i] => null; }
 public class XtraTabControl : Control { public XtraTabPage SelectedTabPage { get; set; } public int SelectedTabPageIndex { get; set; } public XtraTabPageCollection TabPages { get; } public event TabPageChangedEventHandler SelectedPageChanged; }
 public class TabPageChangedEventArgs : EventArgs { public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) {} public XtraTabPage Page { get; } public XtraTabPage PrevPage { get; } }
 public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}
