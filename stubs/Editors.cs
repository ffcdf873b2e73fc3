using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraEditors.Controls; using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
 public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
 public interface IStyleController { }
 public class XtraForm : Form { }
 public class XtraUserControl : UserControl { }
 public class XtraMessageBoxArgs { public DialogResult[] Buttons { get; set; } public Icon Icon { get; set; } public int DefaultButtonIndex { get; set; } public string Caption { get; set; } public string Text { get; set; } }
 public class XtraMessageBoxForm : XtraForm { public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs message) => 0; }
 public class XtraMessageBox { public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => 0; public static DialogResult Show(string text) => 0; public static DialogResult Show(string text, string caption) => 0; public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => 0; public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => 0; public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => 0; public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => 0; public static DialogResult Show(IWin32Window owner, string text) => 0; public static DialogResult Show(IWin32Window owner, string text, string caption) => 0; public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => 0; }
 public class BaseStyleControl : Control { public SuperToolTip SuperTip { get; set; } public IStyleController StyleController { get; set; } public AppearanceObject Appearance { get; } }
 public class BaseButton : BaseStyleControl, IButtonControl { public void NotifyDefault(bool value) {} public DialogResult DialogResult { get; set; } public void PerformClick() {} }
 public class SimpleButton : BaseButton { public Image Image { get; set; } public ImageLocation ImageLocation { get; set; } }
 public class DropDownButton : SimpleButton { public IComponent DropDownControl { get; set; } }
 public class BaseControl : Control { public IStyleController StyleController { get; set; } public SuperToolTip SuperTip { get; set; } }
 public class BaseEdit : BaseControl { public void BeginUpdate() {} public void EndUpdate() {} public object EditValue { get; set; } public event EventHandler EditValueChanged; public event ChangingEventHandler EditValueChanging; public RepositoryItem Properties { get; } public object MenuManager { get; set; } protected virtual void OnEditValueChanged() {} protected virtual void OnLoaded() {} }
 public class TextEdit : BaseEdit { public new RepositoryItemTextEdit Properties { get; } public int SelectionStart { get; set; } public int SelectionLength { get; set; } public string SelectedText { get; set; } }
 public class ButtonEdit : TextEdit { public new RepositoryItemButtonEdit Properties { get; } public event ButtonPressedEventHandler ButtonClick; protected virtual void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) {} }
 public class PopupBaseEdit : ButtonEdit { protected virtual DevExpress.XtraEditors.Popup.PopupBaseForm CreatePopupForm() => null; }
 public class ComboBoxEdit : PopupBaseEdit { public new RepositoryItemComboBox Properties { get; } public int SelectedIndex { get; set; } public object SelectedItem { get; set; } public event EventHandler SelectedIndexChanged; }
 public class ImageComboBoxEdit : ComboBoxEdit { public new RepositoryItemImageComboBox Properties { get; } }
 public class DateEdit : PopupBaseEdit { public new RepositoryItemDateEdit Properties { get; } public DateTime DateTime { get; set; } public event EventHandler DateTimeChanged; }
 public class TimeEdit : ButtonEdit { public new RepositoryItemTimeEdit Properties { get; } public DateTime Time { get; set; } }
 public class SpinEdit : ButtonEdit { public new RepositoryItemSpinEdit Properties { get; } public decimal Value { get; set; } public event EventHandler ValueChanged; }
 public class MemoEdit : TextEdit { public new RepositoryItemMemoEdit Properties { get; } public string[] Lines { get; set; } public void ScrollToCaret() {} public bool UseOptimizedRendering { get; set; } }
 public class HyperLinkEdit : ButtonEdit { public new RepositoryItemHyperLinkEdit Properties { get; } }
 public class CheckEdit : BaseEdit { public new RepositoryItemCheckEdit Properties { get; } public bool Checked { get; set; } public event EventHandler CheckedChanged; }
 public class RadioGroup : BaseEdit { public new RepositoryItemRadioGroup Properties { get; } }
 public class SearchLookUpEdit : PopupBaseEdit { public new RepositoryItemSearchLookUpEdit Properties { get; } }
 public class BaseListBoxControl : BaseStyleControl { public object DataSource { get; set; } public object SelectedItem { get; set; } public int SelectedIndex { get; set; } public event EventHandler SelectedValueChanged; public event EventHandler SelectedIndexChanged; public bool MultiColumn { get; set; } public void BeginUpdate() {} public void EndUpdate() {} }
 public class ListBoxControl : BaseListBoxControl { public ListBoxItemCollection Items { get; } }
 public class ImageListBoxControl : BaseListBoxControl { public object ImageList { get; set; } public ImageListBoxItemCollection Items { get; } }
 public class CheckedListBoxControl : BaseListBoxControl { public bool CheckOnClick { get; set; } public event ItemCheckingEventHandler ItemChecking; public CheckedListBoxItemCollection Items { get; } }
}
namespace DevExpress.XtraEditors.Controls {
 public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear, DropDown }
 public enum EditValueChangedFiringMode { Default, Buffered }
 public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
 public class EditorButton { public EditorButton() {} public EditorButton(ButtonPredefines kind) {} public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, DevExpress.XtraEditors.ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency) {} public bool Enabled { get; set; } public object Tag { get; set; } public ButtonPredefines Kind { get; set; } public bool Visible { get; set; } }
 public class EditorButtonCollection : CollectionBase { public EditorButton this[int index] => null; public void AddRange(EditorButton[] buttons) {} }
 public class ButtonPressedEventArgs : EventArgs { public EditorButton Button { get; } }
 public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
 public class ChangingEventArgs : CancelEventArgs { public object NewValue { get; set; } public object OldValue { get; } }
 public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
 public class ComboBoxItemCollection : CollectionBase { public int Add(object item) => 0; public void AddRange(object[] items) {} public object this[int i] { get => null; set {} } public void BeginUpdate() {} public void EndUpdate() {} }
 public class ImageComboBoxItem { public ImageComboBoxItem() {} public ImageComboBoxItem(object value) {} public ImageComboBoxItem(string description, object value) {} public ImageComboBoxItem(object value, int imageIndex) {} public ImageComboBoxItem(string description, object value, int imageIndex) {} public object Value { get; set; } public string Description { get; set; } public int ImageIndex { get; set; } }
 public class ImageComboBoxItemCollection : ComboBoxItemCollection { public new ImageComboBoxItem this[int i] => null; public void AddRange(ImageComboBoxItem[] items) {} public void Remove(object item) {} }
 public class ListBoxItem { public ListBoxItem() {} public ListBoxItem(object value) {} public object Value { get; set; } }
 public class ListBoxItemCollection : CollectionBase { public object this[int i] => null; public int Add(object item) => 0; }
 public class ImageListBoxItem : ListBoxItem { public ImageListBoxItem() {} public ImageListBoxItem(object value, int imageIndex) {} public int ImageIndex { get; set; } }
 public class ImageListBoxItemCollection : CollectionBase { public ImageListBoxItem this[int i] => null; public void AddRange(ImageListBoxItem[] items) {} public int Add(object item) => 0; public int Add(object value, int imageIndex) => 0; public void Remove(object item) {} }
 public class CheckedListBoxItem : ListBoxItem { public CheckedListBoxItem() {} public CheckedListBoxItem(object value) {} public CheckedListBoxItem(object value, string description) {} public CheckState CheckState { get; set; } public string Description { get; set; } }
 public class CheckedListBoxItemCollection : CollectionBase { public CheckedListBoxItem this[int i] => null; public int Add(object item) => 0; public void AddRange(CheckedListBoxItem[] items) {} }
 public class ItemCheckingEventArgs : CancelEventArgs { public int Index { get; } public CheckState NewValue { get; set; } public CheckState OldValue { get; } }
 public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);
 public class RadioGroupItem { public RadioGroupItem() {} public RadioGroupItem(object value, string description) {} public object Value { get; set; } public string Description { get; set; } }
 public class RadioGroupItemCollection : CollectionBase { public RadioGroupItem this[int i] => null; public void AddRange(RadioGroupItem[] items) {} }
}
namespace DevExpress.XtraEditors.Repository {
 public class RepositoryItem : Component { public string AccessibleDescription { get; set; } public string AccessibleName { get; set; } public bool AutoHeight { get; set; } public bool ReadOnly { get; set; } public string Name { get; set; } public AppearanceObject Appearance { get; } public event ChangingEventHandler EditValueChanging; public event EventHandler EditValueChanged; public void BeginUpdate() {} public void EndUpdate() {} public void BeginInit() {} public void EndInit() {} }
 public class RepositoryItemTextEdit : RepositoryItem { public string NullValuePrompt { get; set; } public bool NullValuePromptShowForEmptyValue { get; set; } public bool HideSelection { get; set; } public int MaxLength { get; set; } public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } }
 public class RepositoryItemButtonEdit : RepositoryItemTextEdit { public EditorButtonCollection Buttons { get; } public TextEditStyles TextEditStyle { get; set; } }
 public class RepositoryItemPopupBase : RepositoryItemButtonEdit { }
 public class RepositoryItemComboBox : RepositoryItemPopupBase { public ComboBoxItemCollection Items { get; } public int DropDownRows { get; set; } }
 public class RepositoryItemImageComboBox : RepositoryItemComboBox { public new ImageComboBoxItemCollection Items { get; } public HorzAlignment GlyphAlignment { get; set; } public object SmallImages { get; set; } }
 public class RepositoryItemDateEdit : RepositoryItemPopupBase { public bool ShowWeekNumbers { get; set; } public RepositoryItemTimeEdit VistaTimeProperties { get; } }
 public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { public int EditValueChangedDelay { get; set; } }
 public class RepositoryItemSpinEdit : RepositoryItemButtonEdit { public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; } public decimal Increment { get; set; } public decimal MaxValue { get; set; } public decimal MinValue { get; set; } }
 public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }
 public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit { }
 public class RepositoryItemCheckEdit : RepositoryItem { public string Caption { get; set; } public object DisplayValueChecked { get; set; } public object DisplayValueGrayed { get; set; } public object DisplayValueUnchecked { get; set; } }
 public class RepositoryItemRadioGroup : RepositoryItem { public RadioGroupItemCollection Items { get; } }
 public class RepositoryItemSearchLookUpEdit : RepositoryItemPopupBase { public int ActionButtonIndex { get; set; } public object DataSource { get; set; } public string DisplayMember { get; set; } public string ValueMember { get; set; } public string NullText { get; set; } public bool ShowFooter { get; set; } public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; } }
 public class RepositoryItemCollection : CollectionBase { public void AddRange(RepositoryItem[] items) {} }
}
namespace DevExpress.XtraEditors.DXErrorProvider { public class DXErrorProvider : Component { public DXErrorProvider() {} public DXErrorProvider(IContainer container) {} public ContainerControl ContainerControl { get; set; } public bool HasErrors { get; } public void ClearErrors() {} public void SetError(Control control, string errorText) {} } }
namespace DevExpress.XtraEditors.Calendar { public enum CalendarHitInfoType { Unknown, LeftArrow, RightArrow } public class CalendarHitInfo { public DateTime HitDate { get; } public CalendarHitInfoType InfoType { get; } } public class CustomDrawDayNumberCellEventArgs : EventArgs { public DateTime Date { get; } public AppearanceObject Style { get; } public DevExpress.Utils.Drawing.GraphicsCache Cache { get; } } }
namespace DevExpress.Utils.Drawing { public class GraphicsCache { public Font GetFont(Font font, FontStyle style) => font; public Graphics Graphics { get; } } }
namespace DevExpress.XtraEditors.Drawing { public class EditorButtonObjectInfoArgs { public EditorButton Button { get; } } }
namespace DevExpress.XtraEditors.Popup { public class PopupBaseForm : Form {} }
namespace DevExpress.XtraEditors.Mask { public class MaskProperties { public bool BeepOnError { get; set; } public bool IgnoreMaskBlank { get; set; } public char PlaceHolder { get; set; } public bool SaveLiteral { get; set; } public bool ShowPlaceHolders { get; set; } public string EditMask { get; set; } public MaskType MaskType { get; set; } public bool UseMaskAsDisplayFormat { get; set; } public AutoCompleteType AutoComplete { get; set; } } public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom } public enum AutoCompleteType { Default, None, Strong, Optimistic } }
