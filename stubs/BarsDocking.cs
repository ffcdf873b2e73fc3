// Stand-in for the DevExpress docking (XtraBars.Docking) used by this program, on plain System.Windows.Forms.
// A DockPanel is a captioned panel docked to an edge of its parent; it can float in its own FloatForm
// (double-click the caption when Options.FloatOnDblClick), be hidden, or auto-hide (collapsed to its caption
// until clicked). DockManager saves and restores the panels' state as a small XML file of its own and
// ignores (quietly) a layout it cannot read.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic; using System.Linq;
using System.IO; using System.Xml; using System.Xml.Linq; using System.Globalization;
namespace DevExpress.XtraBars.Docking {
 public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
 public enum DockVisibility { Visible, Hidden, AutoHide }
 /// <summary>
 /// ShowCloseButton is stored but nothing here reads it, so no close button is drawn on the
 /// caption, unlike DevExpress, where a panel shows a close button while this option is true.
 /// </summary>
 public class DockPanelOptions { public bool FloatOnDblClick { get; set; } = true; public bool ShowCloseButton { get; set; } = true; }

 public class DockPanel : Control {
  const int CaptionHeight = 20;
  DockingStyle dock = DockingStyle.Left; DockVisibility visibility = DockVisibility.Visible; bool expanded;
  Control dockParent; int dockIndex = -1; Rectangle floatBounds; Size dockedSize;
  public DockPanel() {
   SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
   base.Dock = DockStyle.Left;
  }
  protected override Size DefaultSize => new Size(200, 200);
  int Cap => FloatForm != null ? 0 : CaptionHeight;
  /// <summary>The area below the caption, where the ControlContainer goes.</summary>
  public override Rectangle DisplayRectangle { get { var r = ClientRectangle; int c = Cap; return new Rectangle(r.X + 1, r.Y + c, Math.Max(0, r.Width - 2), Math.Max(0, r.Height - c - 1)); } }
  public Form FloatForm { get; private set; }
  public bool FloatVertical { get; set; }
  public Guid ID { get; set; }
  public DockPanelOptions Options { get; } = new DockPanelOptions();
  public Size OriginalSize { get; set; }
  internal DockManager Manager { get; set; }
  /// <summary>The first ControlContainer inside the panel.</summary>
  public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();

  /// <summary>Edge the panel is docked to, or Float (shown in FloatForm).</summary>
  public new DockingStyle Dock {
   get => dock;
   set {
    if (value == DockingStyle.Float) { MakeFloat(); return; }
    if (FloatForm != null) Redock();
    dock = value; ApplyDock();
   }
  }
  /// <summary>Visible, Hidden (not shown) or AutoHide (collapsed to the caption until clicked).</summary>
  public DockVisibility Visibility {
   get => visibility;
   set {
    visibility = value; expanded = false;
    if (FloatForm != null) { if (value == DockVisibility.Hidden) FloatForm.Hide(); else if (!FloatForm.Visible) FloatForm.Show(OwnerForm()); return; }
    Visible = value != DockVisibility.Hidden; ApplyDock();
   }
  }
  void ApplyDock() {
   if (FloatForm != null) return;
   base.Dock = dock == DockingStyle.Top ? DockStyle.Top : dock == DockingStyle.Bottom ? DockStyle.Bottom : dock == DockingStyle.Right ? DockStyle.Right : dock == DockingStyle.Fill ? DockStyle.Fill : DockStyle.Left;
   bool collapsed = visibility == DockVisibility.AutoHide && !expanded;
   foreach (Control c in Controls) c.Visible = !collapsed;
   if (collapsed) { if (dockedSize.IsEmpty) dockedSize = Size; if (dock == DockingStyle.Top || dock == DockingStyle.Bottom) Height = CaptionHeight + 2; else Width = CaptionHeight + 2; }
   else if (!dockedSize.IsEmpty) { Size = dockedSize; dockedSize = Size.Empty; }
   Invalidate();
  }
  Form OwnerForm() => (dockParent ?? Parent)?.FindForm() ?? Manager?.Form?.FindForm();

  void MakeFloat() {
   if (FloatForm != null) { dock = DockingStyle.Float; return; }
   expanded = true; ApplyDock();
   dockParent = Parent; dockIndex = dockParent != null ? dockParent.Controls.GetChildIndex(this) : -1;
   var size = Size.IsEmpty || Width < 50 ? (OriginalSize.IsEmpty ? DefaultSize : OriginalSize) : Size;
   var owner = OwnerForm();
   var f = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Text = Text, MinimizeBox = false, MaximizeBox = false };
   if (floatBounds.Width > 0 && floatBounds.Height > 0) f.Bounds = floatBounds;
   else { var at = owner != null ? owner.Location + new Size(40, 40) : new Point(100, 100); f.Bounds = new Rectangle(at, size + new Size(16, 39)); }
   dockParent?.Controls.Remove(this);
   base.Dock = DockStyle.Fill; Visible = true;
   f.Controls.Add(this);
   f.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing && FloatForm == f) { e.Cancel = true; Dock = dock == DockingStyle.Float ? DockingStyle.Right : dock; } };
   f.Move += (s, e) => { if (f.WindowState == FormWindowState.Normal) floatBounds = f.Bounds; };
   f.Resize += (s, e) => { if (f.WindowState == FormWindowState.Normal) floatBounds = f.Bounds; };
   FloatForm = f; floatBounds = f.Bounds; dock = DockingStyle.Float; PerformLayout();
   if (visibility != DockVisibility.Hidden) { if (owner != null && owner.Visible) f.Show(owner); else if (owner == null) f.Show(); else owner.Shown += ShowFloatWhenOwnerShown; }
  }
  void ShowFloatWhenOwnerShown(object s, EventArgs e) { ((Form)s).Shown -= ShowFloatWhenOwnerShown; if (FloatForm != null && visibility != DockVisibility.Hidden) FloatForm.Show((Form)s); }
  void Redock() {
   var f = FloatForm; FloatForm = null; if (f == null) return;
   floatBounds = f.Bounds;
   f.Controls.Remove(this);
   var p = dockParent ?? Manager?.Form;
   if (p != null) { p.Controls.Add(this); if (dockIndex >= 0 && dockIndex < p.Controls.Count) p.Controls.SetChildIndex(this, dockIndex); }
   f.Dispose();
   Visible = visibility != DockVisibility.Hidden; PerformLayout();
  }
  internal Rectangle FloatBounds { get => FloatForm != null ? FloatForm.Bounds : floatBounds; set => floatBounds = value; }
  internal Size DockedSize => !dockedSize.IsEmpty ? dockedSize : Size;

  protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); if (FloatForm != null) FloatForm.Text = Text; Invalidate(); }
  protected override void OnPaint(PaintEventArgs e) {
   base.OnPaint(e);
   if (Cap == 0) return;
   var cap = new Rectangle(0, 0, Width, CaptionHeight);
   using (var b = new SolidBrush(SystemColors.ActiveCaption)) e.Graphics.FillRectangle(b, cap);
   TextRenderer.DrawText(e.Graphics, Text ?? "", Font, new Rectangle(4, 0, Width - 8, CaptionHeight), SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
   ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
  }
  protected override void OnMouseClick(MouseEventArgs e) {
   base.OnMouseClick(e);
   if (e.Y < Cap && visibility == DockVisibility.AutoHide && FloatForm == null) { expanded = !expanded; ApplyDock(); }
  }
  /// <summary>
  /// Here a panel is floated or redocked only by double-clicking its caption, while in DevExpress
  /// the user can also drag the caption to float the panel or dock it to another edge.
  /// </summary>
  protected override void OnMouseDoubleClick(MouseEventArgs e) {
   base.OnMouseDoubleClick(e);
   if ((FloatForm == null && e.Y >= CaptionHeight) || !Options.FloatOnDblClick || visibility == DockVisibility.AutoHide) return;
   if (FloatForm != null) { Redock(); dock = lastDock; ApplyDock(); } else { lastDock = dock; MakeFloat(); }
  }
  DockingStyle lastDock = DockingStyle.Right;
  internal DockingStyle LastDock { get => lastDock; set => lastDock = value; }
  protected override void Dispose(bool disposing) { if (disposing && FloatForm != null) { var f = FloatForm; FloatForm = null; f.Controls.Remove(this); f.Dispose(); } base.Dispose(disposing); }
 }

 /// <summary>The content area of a DockPanel (fills it).</summary>
 public class ControlContainer : Control {
  public ControlContainer() { base.Dock = DockStyle.Fill; }
 }
 public class DockPanelCollection : CollectionBase {
  readonly DockManager owner;
  internal DockPanelCollection(DockManager owner) { this.owner = owner; }
  public void AddRange(DockPanel[] panels) { if (panels == null) return; foreach (var p in panels) if (p != null && !InnerList.Contains(p)) { p.Manager = owner; InnerList.Add(p); } }
  public DockPanel this[int i] => (DockPanel)InnerList[i];
  internal IEnumerable<DockPanel> Panels => InnerList.Cast<DockPanel>();
 }

 public class DockManager : Component, ISupportInitialize {
  public DockManager() { RootPanels = new DockPanelCollection(this); }
  public DockManager(IContainer container) : this() { container?.Add(this); }
  public ContainerControl Form { get; set; }
  public DockPanelCollection RootPanels { get; }
  /// <summary>
  /// Nothing in this stub reads this collection, while DevExpress uses the listed control class
  /// names to keep those controls above the docked panels in z-order.
  /// </summary>
  public System.Collections.Specialized.StringCollection TopZIndexControls { get; } = new System.Collections.Specialized.StringCollection();
  /// <summary>
  /// This stub does nothing here, unlike DevExpress, where this call makes the manager finish its
  /// initialization and create its panels at once.
  /// </summary>
  public void ForceInitialize() { }
  /// <summary>
  /// These calls do nothing in this stub, unlike DevExpress, where they hold back layout updates
  /// until EndInit.
  /// </summary>
  public void BeginInit() {} public void EndInit() {}

  /// <summary>Writes each root panel's dock style, visibility, size and floating bounds as XML.</summary>
  public void SaveLayoutToXml(string xmlFile) { using (var fs = File.Create(xmlFile)) SaveLayoutToStream(fs); }
  /// <summary>
  /// The layout is written in this stub's own small XML format rather than the DevExpress layout
  /// format, so a file the library saved has no DockLayout root and is skipped without error on
  /// restore.
  /// </summary>
  public void SaveLayoutToStream(Stream stream) {
   var root = new XElement("DockLayout", new XAttribute("Version", "1"));
   foreach (var p in RootPanels.Panels) {
    var fb = p.FloatBounds; var sz = p.DockedSize;
    root.Add(new XElement("Panel", new XAttribute("ID", p.ID.ToString()), new XAttribute("Name", p.Name ?? ""), new XAttribute("Dock", p.Dock.ToString()),
     new XAttribute("LastDock", p.LastDock.ToString()), new XAttribute("Visibility", p.Visibility.ToString()),
     new XAttribute("Width", I(sz.Width)), new XAttribute("Height", I(sz.Height)),
     new XAttribute("FloatX", I(fb.X)), new XAttribute("FloatY", I(fb.Y)), new XAttribute("FloatWidth", I(fb.Width)), new XAttribute("FloatHeight", I(fb.Height))));
   }
   using (var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false })) new XDocument(root).Save(w);
  }
  static string I(int v) => v.ToString(CultureInfo.InvariantCulture);

  /// <summary>Applies a layout written by SaveLayoutToXml; a file that cannot be read is ignored.</summary>
  public void RestoreLayoutFromXml(string xmlFile) { try { using (var fs = File.OpenRead(xmlFile)) RestoreLayoutFromStream(fs); } catch (Exception) { } }
  public void RestoreLayoutFromStream(Stream stream) {
   XDocument doc;
   try { using (var r = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false })) doc = XDocument.Load(r); } catch (Exception) { return; }
   if (doc.Root == null || doc.Root.Name != "DockLayout") return;
   foreach (var e in doc.Root.Elements("Panel")) {
    try {
     var id = (string)e.Attribute("ID"); var name = (string)e.Attribute("Name");
     var p = RootPanels.Panels.FirstOrDefault(x => x.ID.ToString() == id && x.ID != Guid.Empty) ?? RootPanels.Panels.FirstOrDefault(x => !string.IsNullOrEmpty(name) && x.Name == name);
     if (p == null) continue;
     if (!Enum.TryParse((string)e.Attribute("Dock"), out DockingStyle dock)) continue;
     Enum.TryParse((string)e.Attribute("Visibility"), out DockVisibility vis);
     if (Enum.TryParse((string)e.Attribute("LastDock"), out DockingStyle last)) p.LastDock = last;
     int w = N(e, "Width"), h = N(e, "Height");
     var fb = new Rectangle(N(e, "FloatX"), N(e, "FloatY"), N(e, "FloatWidth"), N(e, "FloatHeight"));
     if (fb.Width > 0 && fb.Height > 0) p.FloatBounds = fb;
     p.Visibility = DockVisibility.Visible;
     p.Dock = dock;
     if (dock != DockingStyle.Float && w > 0 && h > 0) p.Size = new Size(w, h);
     p.Visibility = vis;
    } catch (Exception) { }
   }
  }
  static int N(XElement e, string name) => int.TryParse((string)e.Attribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
 }
}
