using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
namespace DevExpress.Utils {
 public enum DefaultBoolean { True, False, Default }
 public enum HorzAlignment { Default, Near, Center, Far }
 public enum VertAlignment { Default, Top, Center, Bottom }
 public enum WordWrap { Default, Wrap, NoWrap }
 public enum Locations { Default, Left, Top, Right, Bottom }
 public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
 public enum FormatType { None, Numeric, DateTime, Custom }
 public class TextOptions { public HorzAlignment HAlignment { get; set; } public VertAlignment VAlignment { get; set; } public WordWrap WordWrap { get; set; } }
 public class AppearanceOptions { public bool UseTextOptions { get; set; } public bool UseFont { get; set; } public bool UseForeColor { get; set; } public bool UseBackColor { get; set; } public bool UseImage { get; set; } }
 public class AppearanceObject { public static Font DefaultFont { get; set; } public Font Font { get; set; } public Color ForeColor { get; set; } public Color BackColor { get; set; } public AppearanceOptions Options { get; } public TextOptions TextOptions { get; } }
 public class SerializableAppearanceObject : AppearanceObject { }
 public class KeyShortcut { public KeyShortcut(Keys key) {} }
 public class ToolTipItem { public string Text { get; set; } public Image Image { get; set; } }
 public class SuperToolTipSetupArgs { public ToolTipItem Title { get; } public ToolTipItem Contents { get; } public ToolTipItem Footer { get; } public DefaultBoolean AllowHtmlText { get; set; } }
 public class SuperToolTip : IDisposable { public void Setup(SuperToolTipSetupArgs info) {} public void Dispose() {} }
 public class ToolTipControlInfo { public ToolTipControlInfo(object obj, string text) {} public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType iconType) {} }
 public class ToolTipControllerShowEventArgs : EventArgs { public ToolTipIconType IconType { get; set; } public string Title { get; set; } public string ToolTip { get; set; } }
 public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
 public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs { public Point ControlMousePosition { get; } public ToolTipControlInfo Info { get; set; } public Control SelectedControl { get; } }
 public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);
 public class ToolTipController : Component { public ToolTipController() {} public ToolTipController(IContainer container) {} public static ToolTipController DefaultController { get; } public int AutoPopDelay { get; set; } public object ActiveObject { get; } public event ToolTipControllerBeforeShowEventHandler BeforeShow; public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo; }
 public class ImageCollectionStreamer { }
 public class ImageCollectionImages { public void SetKeyName(int index, string name) {} }
 public class ImageCollection : Component { public ImageCollection() {} public ImageCollection(IContainer container) {} public ImageCollectionStreamer ImageStream { get; set; } public ImageCollectionImages Images { get; } public void InsertImage(Image image, string name, Type resourceType, int index) {} }
}
namespace DevExpress.Utils.Menu {
 public class DXMenuItem { public DXMenuItem() {} public DXMenuItem(string caption, EventHandler click) {} public string Caption { get; set; } public bool Visible { get; set; } public bool Enabled { get; set; } public object Tag { get; set; } }
 public class DXSubMenuItem : DXMenuItem { public DXMenuItemCollection Items { get; } }
 public class DXPopupMenu : DXSubMenuItem { }
 public class DXMenuItemCollection : CollectionBase { public void Insert(int index, DXMenuItem item) {} public int Add(DXMenuItem item) => 0; }
}
namespace DevExpress.LookAndFeel {
 public class UserLookAndFeel { public static UserLookAndFeel Default { get; } public string SkinName { get; set; } public UserLookAndFeel ActiveLookAndFeel { get; } }
 public class LookAndFeelHelper { public static Color GetSystemColor(UserLookAndFeel lookAndFeel, Color color) => color; }
}
namespace DevExpress.Skins { public class SkinContainer { public string SkinName { get; } } public class SkinContainerCollection : CollectionBase {} public class SkinManager { public static SkinManager Default { get; } public SkinContainerCollection Skins { get; } } }
namespace DevExpress.UserSkins { public class BonusSkins { public static void Register() {} } }
namespace DevExpress.Data { public class SelectionChangedEventArgs : EventArgs {} public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e); public enum ColumnSortOrder { None, Ascending, Descending } }
namespace DevExpress.Data.Filtering { public abstract class CriteriaOperator { } public class BinaryOperator : CriteriaOperator { public BinaryOperator(string propertyName, object value) {} } }
