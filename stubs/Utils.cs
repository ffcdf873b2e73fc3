// Stand-in for the DevExpress WinForms utility namespaces (DevExpress.Utils, Utils.Drawing, Utils.Menu,
// LookAndFeel, Skins, UserSkins, Data, Data.Filtering), written for this program on plain System.Windows.Forms.
// It holds only what the program's code uses: appearance/tool-tip/image holders, menu items and a skin-name registry.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
namespace DevExpress.Utils {
 public enum DefaultBoolean { True, False, Default }
 public enum HorzAlignment { Default, Near, Center, Far }
 public enum VertAlignment { Default, Top, Center, Bottom }
 public enum WordWrap { Default, Wrap, NoWrap }
 public enum Locations { Default, Left, Top, Right, Bottom }
 public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
 public enum FormatType { None, Numeric, DateTime, Custom }

 public class TextOptions {
  public HorzAlignment HAlignment { get; set; } public VertAlignment VAlignment { get; set; } public WordWrap WordWrap { get; set; }
  /// <summary>TextFormatFlags matching these options (used when the stand-ins draw captions).</summary>
  internal TextFormatFlags ToFlags() {
   TextFormatFlags f = TextFormatFlags.NoPrefix;
   f |= HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
   f |= VAlignment == VertAlignment.Top ? TextFormatFlags.Top : VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
   f |= WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
   return f;
  }
 }
 public class AppearanceOptions { public bool UseTextOptions { get; set; } public bool UseFont { get; set; } public bool UseForeColor { get; set; } public bool UseBackColor { get; set; } public bool UseImage { get; set; } }

 /// <summary>Colours, font and text options of a visual element. Unset values fall back to the defaults.</summary>
 public class AppearanceObject {
  static Font defaultFont;
  /// <summary>Default font of every stand-in control (XtraForm/XtraUserControl take it when created).</summary>
  public static Font DefaultFont { get { return defaultFont ?? (defaultFont = Control.DefaultFont); } set { defaultFont = value ?? Control.DefaultFont; } }
  Font font; Color foreColor = Color.Empty, backColor = Color.Empty;
  readonly AppearanceOptions options = new AppearanceOptions(); readonly TextOptions textOptions = new TextOptions();
  public Font Font { get { return font ?? DefaultFont; } set { font = value; options.UseFont = value != null; OnChanged(); } }
  public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = !value.IsEmpty; OnChanged(); } }
  public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = !value.IsEmpty; OnChanged(); } }
  public AppearanceOptions Options { get { return options; } }
  public TextOptions TextOptions { get { return textOptions; } }
  internal bool HasFont { get { return font != null; } }
  internal event EventHandler Changed;
  void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
  /// <summary>Copies the values that were set onto a WinForms control.</summary>
  internal void ApplyTo(Control c) {
   if (c == null) return;
   if (font != null) c.Font = font;
   if (!foreColor.IsEmpty) c.ForeColor = foreColor;
   if (!backColor.IsEmpty) c.BackColor = backColor;
  }
 }
 public class SerializableAppearanceObject : AppearanceObject { }

 public class KeyShortcut { public KeyShortcut(Keys key) { Key = key; } internal Keys Key { get; private set; } }

 public class ToolTipItem { public string Text { get; set; } public Image Image { get; set; } }
 public class SuperToolTipSetupArgs {
  readonly ToolTipItem title = new ToolTipItem(), contents = new ToolTipItem(), footer = new ToolTipItem();
  public ToolTipItem Title { get { return title; } } public ToolTipItem Contents { get { return contents; } } public ToolTipItem Footer { get { return footer; } }
  public DefaultBoolean AllowHtmlText { get; set; }
 }
 /// <summary>A tool tip with title, contents and footer, shown through a WinForms ToolTip on the controls it is set on.</summary>
 public class SuperToolTip : IDisposable {
  string title, contents, footer;
  readonly List<Control> owners = new List<Control>();
  public void Setup(SuperToolTipSetupArgs info) {
   if (info == null) return;
   title = StripHtml(info.Title.Text); contents = StripHtml(info.Contents.Text); footer = StripHtml(info.Footer.Text);
   foreach (var c in owners.ToArray()) ToolTipController.Shared.SetToolTip(c, Text);
  }
  public void Dispose() { foreach (var c in owners.ToArray()) Detach(c); }
  internal string Title { get { return title; } }
  /// <summary>Plain text of the whole tip (title, contents, footer on separate lines).</summary>
  internal string Text { get { var parts = new List<string>(); foreach (var s in new[] { title, contents, footer }) if (!string.IsNullOrEmpty(s)) parts.Add(s); return string.Join(Environment.NewLine, parts); } }
  internal void Attach(Control c) { if (c == null || owners.Contains(c)) return; owners.Add(c); ToolTipController.Shared.SetToolTip(c, Text); }
  internal void Detach(Control c) { if (c == null) return; owners.Remove(c); ToolTipController.Shared.SetToolTip(c, null); }
  /// <summary>Moves a control's tip from <paramref name="old"/> to <paramref name="value"/>; used by the controls' SuperTip setters.</summary>
  internal static void Assign(Control c, SuperToolTip old, SuperToolTip value) { if (old == value) return; if (old != null) old.Detach(c); if (value != null) value.Attach(c); }
  static string StripHtml(string s) { return s == null ? null : System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", ""); }
 }
 public class ToolTipControlInfo {
  public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
  public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType iconType) : this(obj, text) { Title = title; IconType = iconType; }
  internal object Object { get; private set; } internal string Text { get; private set; } internal string Title { get; private set; } internal ToolTipIconType IconType { get; private set; }
 }
 public class ToolTipControllerShowEventArgs : EventArgs { public ToolTipIconType IconType { get; set; } public string Title { get; set; } public string ToolTip { get; set; } }
 public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
 public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs {
  public ToolTipControllerGetActiveObjectInfoEventArgs() { }
  internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position) { SelectedControl = control; ControlMousePosition = position; }
  public Point ControlMousePosition { get; internal set; } public ToolTipControlInfo Info { get; set; } public Control SelectedControl { get; internal set; }
 }
 public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

 /// <summary>
 /// Tool-tip controller on top of a WinForms ToolTip. Controls that use it (grid, scheduler) call
 /// <see cref="ShowHint(Control, Point, object, string, string)"/> or <see cref="ShowFor(Control, Point)"/>;
 /// the controller raises GetActiveObjectInfo / BeforeShow as the program expects and shows the text.
 /// </summary>
 public class ToolTipController : Component {
  static ToolTipController defaultController;
  internal static ToolTip Shared { get { return DefaultController.toolTip; } }
  readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
  public ToolTipController() { }
  public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }
  public static ToolTipController DefaultController { get { return defaultController ?? (defaultController = new ToolTipController()); } }
  public int AutoPopDelay { get { return toolTip.AutoPopDelay; } set { toolTip.AutoPopDelay = value; } }
  /// <summary>The object the tip being shown belongs to (set while BeforeShow runs and while the tip is visible).</summary>
  public object ActiveObject { get; private set; }
  public event ToolTipControllerBeforeShowEventHandler BeforeShow;
  public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
  /// <summary>Asks the GetActiveObjectInfo handlers what is under <paramref name="position"/> and shows it.</summary>
  internal void ShowFor(Control control, Point position) {
   var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
   var h = GetActiveObjectInfo; if (h != null) h(this, e);
   if (e.Info == null) { HideHint(control); return; }
   ShowHint(control, position, e.Info.Object, e.Info.Text, e.Info.Title, e.Info.IconType);
  }
  /// <summary>Raises BeforeShow for <paramref name="activeObject"/> and shows the (possibly changed) text at the position.</summary>
  internal void ShowHint(Control control, Point position, object activeObject, string text, string title, ToolTipIconType iconType = ToolTipIconType.None) {
   ActiveObject = activeObject;
   var args = new ToolTipControllerShowEventArgs { ToolTip = text, Title = title, IconType = iconType };
   var h = BeforeShow; if (h != null) h(this, args);
   if (control == null || string.IsNullOrEmpty(args.ToolTip)) { HideHint(control); return; }
   toolTip.ToolTipTitle = args.Title ?? "";
   toolTip.ToolTipIcon = args.IconType == ToolTipIconType.Error || args.IconType == ToolTipIconType.Hand ? ToolTipIcon.Error
    : args.IconType == ToolTipIconType.Warning || args.IconType == ToolTipIconType.Exclamation ? ToolTipIcon.Warning
    : args.IconType == ToolTipIconType.None ? ToolTipIcon.None : ToolTipIcon.Info;
   toolTip.Show(args.ToolTip, control, position.X + 12, position.Y + 18, AutoPopDelay > 0 ? AutoPopDelay : 5000);
  }
  internal void HideHint(Control control) { ActiveObject = null; if (control != null) toolTip.Hide(control); }
  internal void SetToolTip(Control c, string text) { toolTip.SetToolTip(c, string.IsNullOrEmpty(text) ? null : text); }
  protected override void Dispose(bool disposing) { if (disposing) toolTip.Dispose(); base.Dispose(disposing); }
 }

 /// <summary>Image stream of a designer ImageCollection (the program's resources may give null).</summary>
 public class ImageCollectionStreamer { }
 /// <summary>The images of an <see cref="ImageCollection"/>, indexable as images.</summary>
 public class ImageCollectionImages : IEnumerable<Image> {
  readonly List<Image> images = new List<Image>(); readonly List<string> keys = new List<string>();
  public void SetKeyName(int index, string name) { while (keys.Count <= index) keys.Add(null); keys[index] = name; }
  internal Image this[int index] { get { return index >= 0 && index < images.Count ? images[index] : null; } }
  internal Image this[string key] { get { int i = keys.IndexOf(key); return this[i]; } }
  internal int Count { get { return images.Count; } }
  internal void Insert(int index, Image image, string name) {
   if (index < 0 || index > images.Count) index = images.Count;
   images.Insert(index, image);
   while (keys.Count < index) keys.Add(null);
   keys.Insert(index, name);
  }
  internal int Add(Image image) { Insert(images.Count, image, null); return images.Count - 1; }
  public IEnumerator<Image> GetEnumerator() { return images.GetEnumerator(); }
  IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
 }
 /// <summary>A list of images (≈ ImageList without its size/colour-depth conversion).</summary>
 public class ImageCollection : Component, ISupportInitialize {
  readonly ImageCollectionImages images = new ImageCollectionImages();
  public ImageCollection() { }
  public ImageCollection(IContainer container) : this() { if (container != null) container.Add(this); }
  public ImageCollectionStreamer ImageStream { get; set; }
  public ImageCollectionImages Images { get { return images; } }
  public void InsertImage(Image image, string name, Type resourceType, int index) { images.Insert(index, image, name); }
  public void BeginInit() { } public void EndInit() { }
  /// <summary>Image <paramref name="index"/> of an ImageCollection, ImageList or image array; null when there is none.</summary>
  internal static Image GetImage(object source, int index) {
   if (index < 0 || source == null) return null;
   var ic = source as ImageCollection; if (ic != null) return ic.Images[index];
   var il = source as ImageList; if (il != null) return index < il.Images.Count ? il.Images[index] : null;
   var list = source as IList; if (list != null) return index < list.Count ? list[index] as Image : null;
   return null;
  }
 }
}
namespace DevExpress.Utils.Drawing {
 /// <summary>Drawing helper handed to custom-draw handlers: the Graphics and a font cache.</summary>
 public class GraphicsCache {
  readonly Dictionary<KeyValuePair<Font, FontStyle>, Font> fonts = new Dictionary<KeyValuePair<Font, FontStyle>, Font>();
  public GraphicsCache() { }
  public GraphicsCache(Graphics graphics) { Graphics = graphics; }
  public Graphics Graphics { get; internal set; }
  public Font GetFont(Font font, FontStyle style) {
   if (font == null || font.Style == style) return font;
   var key = new KeyValuePair<Font, FontStyle>(font, style);
   Font f; if (!fonts.TryGetValue(key, out f)) { f = new Font(font, style); fonts[key] = f; }
   return f;
  }
 }
}
namespace DevExpress.Utils.Menu {
 /// <summary>A menu item; menus built from these (grid column menu, scheduler menus) turn them into ToolStrip items.</summary>
 public class DXMenuItem {
  public DXMenuItem() { Visible = true; Enabled = true; }
  public DXMenuItem(string caption, EventHandler click) : this() { Caption = caption; if (click != null) Click += click; }
  public string Caption { get; set; } public bool Visible { get; set; } public bool Enabled { get; set; } public object Tag { get; set; }
  internal event EventHandler Click;
  internal void PerformClick() { var h = Click; if (h != null) h(this, EventArgs.Empty); }
  /// <summary>A ToolStrip item showing this item (sub-menus become drop-down items).</summary>
  internal virtual ToolStripItem CreateToolStripItem() {
   var t = new ToolStripMenuItem(Caption) { Enabled = Enabled, Visible = Visible, Tag = this };
   t.Click += (s, e) => PerformClick();
   return t;
  }
 }
 public class DXSubMenuItem : DXMenuItem {
  readonly DXMenuItemCollection items = new DXMenuItemCollection();
  public DXMenuItemCollection Items { get { return items; } }
  internal override ToolStripItem CreateToolStripItem() {
   var t = (ToolStripMenuItem)base.CreateToolStripItem();
   foreach (DXMenuItem i in items) if (i.Visible) t.DropDownItems.Add(i.CreateToolStripItem());
   return t;
  }
 }
 public class DXPopupMenu : DXSubMenuItem {
  /// <summary>A ContextMenuStrip with the visible items.</summary>
  internal ContextMenuStrip CreateContextMenu() {
   var m = new ContextMenuStrip();
   foreach (DXMenuItem i in Items) if (i.Visible) m.Items.Add(i.CreateToolStripItem());
   return m;
  }
 }
 public class DXMenuItemCollection : CollectionBase {
  public void Insert(int index, DXMenuItem item) { List.Insert(Math.Max(0, Math.Min(index, Count)), item); }
  public int Add(DXMenuItem item) { return List.Add(item); }
  internal DXMenuItem this[int index] { get { return (DXMenuItem)List[index]; } }
 }
}
namespace DevExpress.LookAndFeel {
 /// <summary>The application's look and feel: only the chosen skin name is kept.</summary>
 public class UserLookAndFeel {
  static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
  string skinName = DevExpress.Skins.SkinManager.DefaultSkinName;
  public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }
  public string SkinName { get { return skinName; } set { if (skinName == value) return; skinName = value ?? ""; var h = StyleChanged; if (h != null) h(this, EventArgs.Empty); } }
  public UserLookAndFeel ActiveLookAndFeel { get { return this; } }
  internal event EventHandler StyleChanged;
 }
 public class LookAndFeelHelper { public static Color GetSystemColor(UserLookAndFeel lookAndFeel, Color color) { return color; } }
}
namespace DevExpress.Skins {
 public class SkinContainer { internal SkinContainer(string name) { SkinName = name; } public string SkinName { get; private set; } }
 public class SkinContainerCollection : CollectionBase {
  internal SkinContainer this[int index] { get { return (SkinContainer)List[index]; } }
  internal void Add(string name) { foreach (SkinContainer s in List) if (s.SkinName == name) return; List.Add(new SkinContainer(name)); }
 }
 /// <summary>Registry of skin names. Skins have no visual effect in this stand-in; only the names exist.</summary>
 public class SkinManager {
  internal const string DefaultSkinName = "DevExpress Style";
  static readonly SkinManager defaultManager = new SkinManager();
  readonly SkinContainerCollection skins = new SkinContainerCollection();
  SkinManager() { foreach (var n in new[] { DefaultSkinName, "DevExpress Dark Style", "Default", "High Contrast", "DevExpress Dark Skin", "DXDev DevInForce", "Lime Trial", "LondonTextDarkSideSkin", "Money Twins" }) skins.Add(n); }
  public static SkinManager Default { get { return defaultManager; } }
  public SkinContainerCollection Skins { get { return skins; } }
 }
}
namespace DevExpress.UserSkins {
 /// <summary>Adds the names of the bonus skins to <see cref="DevExpress.Skins.SkinManager"/>; registering twice is harmless.</summary>
 public class BonusSkins {
  public static void Register() { foreach (var n in new[] { "Caramel", "Money Twins", "Pumpkin", "DarkSide", "Darkroom", "Sharp Plus", "Blueprint" }) DevExpress.Skins.SkinManager.Default.Skins.Add(n); }
 }
}
namespace DevExpress.Data { public class SelectionChangedEventArgs : EventArgs {} public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e); public enum ColumnSortOrder { None, Ascending, Descending } }
namespace DevExpress.Data.Filtering {
 public abstract class CriteriaOperator { }
 /// <summary>Equality of a property with a value.</summary>
 public class BinaryOperator : CriteriaOperator {
  public BinaryOperator(string propertyName, object value) { PropertyName = propertyName; Value = value; }
  public string PropertyName { get; private set; } public object Value { get; private set; }
 }
}
