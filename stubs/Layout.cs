using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraLayout.Utils; using Padding = DevExpress.XtraLayout.Utils.Padding;
namespace DevExpress.XtraLayout.Utils { public struct Padding { public Padding(int all) {} public Padding(int left, int right, int top, int bottom) {} } public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime } }
namespace DevExpress.XtraLayout {
 public enum SizeConstraintsType { Default, Custom, SupportHorzAlignment }
 public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
 public class BaseLayoutItemOptionsToolTip { public string IconToolTip { get; set; } public string IconToolTipTitle { get; set; } public ToolTipIconType IconToolTipIconType { get; set; } public string ToolTip { get; set; } }
 public class BaseLayoutItem : Component {
  public string Name { get; set; } public string Text { get; set; } public string CustomizationFormText { get; set; } public Point Location { get; set; } public Size Size { get; set; } public Padding Padding { get; set; } public Padding Spacing { get; set; }
  public bool TextVisible { get; set; } public Size TextSize { get; set; } public LayoutVisibility Visibility { get; set; } public AppearanceObject AppearanceItemCaption { get; } public bool AllowHotTrack { get; set; }
  public Locations TextLocation { get; set; } public int TextToControlDistance { get; set; } public Image Image { get; set; } public BaseLayoutItemOptionsToolTip OptionsToolTip { get; }
 }
 public class LayoutControlItem : BaseLayoutItem { public Control Control { get; set; } public ContentAlignment ControlAlignment { get; set; } public bool FillControlToClientArea { get; set; } public bool TrimClientAreaToControl { get; set; } public bool ContentVisible { get; set; } public Size MaxSize { get; set; } public Size MinSize { get; set; } public SizeConstraintsType SizeConstraintsType { get; set; } public TextAlignModeItem TextAlignMode { get; set; } }
 public class SimpleLabelItem : LayoutControlItem { }
 public class EmptySpaceItem : LayoutControlItem { }
 public class SplitterItem : EmptySpaceItem { }
 public class LayoutGroupItemCollection : CollectionBase { public void AddRange(BaseLayoutItem[] items) {} }
 public class LayoutGroup : BaseLayoutItem { public LayoutGroupItemCollection Items { get; } public bool GroupBordersVisible { get; set; } public DefaultBoolean EnableIndentsWithoutBorders { get; set; } }
 public class LayoutControlGroup : LayoutGroup { }
 public class TabbedGroupsCollection : CollectionBase { public void AddRange(BaseLayoutItem[] items) {} }
 public class LayoutTabPageChangedEventArgs : EventArgs { public LayoutGroup Page { get; } public LayoutGroup PrevPage { get; } }
 public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
 public class TabbedGroup : BaseLayoutItem { public LayoutGroup SelectedTabPage { get; set; } public int SelectedTabPageIndex { get; set; } public TabbedGroupsCollection TabPages { get; } public event LayoutTabPageChangedEventHandler SelectedPageChanged; }
 public class TabbedControlGroup : TabbedGroup { }
 public class OptionsCustomizationForm { public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; } }
 public class LayoutControl : Control, DevExpress.XtraEditors.IStyleController, ISupportInitialize { public LayoutControlGroup Root { get; set; } public bool AllowCustomizationMenu { get; set; } public OptionsCustomizationForm OptionsCustomizationForm { get; } public Control GetControlByName(string name) => null; public LayoutControlItem GetItemByControl(Control control) => null; public void BeginInit() {} public void EndInit() {} }
}
