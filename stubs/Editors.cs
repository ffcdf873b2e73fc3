// Stand-in for the DevExpress WinForms editors (DevExpress.XtraEditors and its sub-namespaces Calendar, Controls,
// DXErrorProvider, Drawing, Mask, Popup, Repository), written for this program on plain System.Windows.Forms.
// Every editor derives from the WinForms control it resembles (TextEdit from TextBox, ComboBoxEdit from ComboBox,
// DateEdit/TimeEdit from DateTimePicker, SpinEdit from NumericUpDown, CheckEdit from CheckBox, ...). The behaviour
// the program relies on is added on top: EditValue with a cancellable EditValueChanging and EditValueChanged,
// Properties (RepositoryItem*) holding the settings, and editor buttons (Properties.Buttons) shown as small buttons
// next to the editor that raise ButtonClick with the EditorButton.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraEditors.Controls; using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
 public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
 /// <summary>Marks an object that editors can take as StyleController (the LayoutControl); it only holds the reference.</summary>
 public interface IStyleController { }

 /// <summary>
 /// What every editor offers (TextEdit, ComboBoxEdit, DateEdit, TimeEdit, SpinEdit, CheckEdit, RadioGroup, ...).
 /// An interface because each editor derives from a different WinForms control.
 /// </summary>
 public interface BaseEdit {
  object EditValue { get; set; }
  RepositoryItem Properties { get; }
  event EventHandler EditValueChanged;
  event ChangingEventHandler EditValueChanging;
  void BeginUpdate(); void EndUpdate();
 }

 public class XtraForm : Form {
  /// <summary>
  /// Only the font is set here, unlike DevExpress, whose XtraForm also draws its title bar and
  /// borders with the current skin.
  /// </summary>
  public XtraForm() { Font = AppearanceObject.DefaultFont; }
 }
 public class XtraUserControl : UserControl {
  public XtraUserControl() { Font = AppearanceObject.DefaultFont; }
 }

 public class XtraMessageBoxArgs { public DialogResult[] Buttons { get; set; } public Icon Icon { get; set; } public int DefaultButtonIndex { get; set; } public string Caption { get; set; } public string Text { get; set; } }
 /// <summary>A message box form whose buttons are given as DialogResult values.</summary>
 public class XtraMessageBoxForm : XtraForm {
  public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs message) {
   if (message == null) return DialogResult.None;
   Text = message.Caption ?? ""; FormBorderStyle = FormBorderStyle.FixedDialog; MaximizeBox = MinimizeBox = false; ShowInTaskbar = false;
   StartPosition = FormStartPosition.CenterScreen; AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; Padding = new System.Windows.Forms.Padding(12);
   var table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2, Dock = DockStyle.Fill };
   if (message.Icon != null) table.Controls.Add(new PictureBox { Image = message.Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new System.Windows.Forms.Padding(0, 0, 12, 0) }, 0, 0);
   table.Controls.Add(new Label { Text = message.Text ?? "", AutoSize = true, MaximumSize = new Size(480, 0), Margin = new System.Windows.Forms.Padding(0, 4, 0, 12) }, 1, 0);
   var row = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, WrapContents = false };
   var results = message.Buttons != null && message.Buttons.Length > 0 ? message.Buttons : new[] { DialogResult.OK };
   var created = new List<Button>();
   foreach (var r in results) { var b = new Button { Text = ButtonText(r), DialogResult = r, AutoSize = true }; created.Add(b); }
   for (int i = created.Count - 1; i >= 0; i--) row.Controls.Add(created[i]);
   table.Controls.Add(row, 0, 1); table.SetColumnSpan(row, 2);
   Controls.Add(table);
   int def = Math.Max(0, Math.Min(message.DefaultButtonIndex, created.Count - 1));
   AcceptButton = created[def];
   foreach (var b in created) if (b.DialogResult == DialogResult.Cancel || b.DialogResult == DialogResult.No) CancelButton = b;
   Shown += (s, e) => created[def].Focus();
   return ShowDialog();
  }
  static string ButtonText(DialogResult r) {
   switch (r) { case DialogResult.OK: return "OK"; case DialogResult.Cancel: return "Cancel"; case DialogResult.Yes: return "&Yes"; case DialogResult.No: return "&No";
    case DialogResult.Abort: return "&Abort"; case DialogResult.Retry: return "&Retry"; case DialogResult.Ignore: return "&Ignore"; default: return r.ToString(); }
  }
 }
 /// <summary>Same calls as MessageBox.Show.</summary>
 public class XtraMessageBox {
  /// <summary>
  /// Every overload forwards to the system MessageBox.Show, so the box looks like a plain WinForms
  /// one, unlike DevExpress, which shows its own skinned message form.
  /// </summary>
  public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
  public static DialogResult Show(string text) { return MessageBox.Show(text); }
  public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
  public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
  public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
  public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
  public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
  public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
  public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
  public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
 }

 // ---------------------------------------------------------------- buttons
 /// <summary>A push button (Button is an IButtonControl, so it can be a form's AcceptButton/CancelButton).</summary>
 public class SimpleButton : Button {
  SuperToolTip superTip; ImageLocation imageLocation; readonly AppearanceObject appearance = new AppearanceObject();
  public SimpleButton() { appearance.Changed += (s, e) => appearance.ApplyTo(this); }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public IStyleController StyleController { get; set; }
  public AppearanceObject Appearance { get { return appearance; } }
  public new Image Image { get { return base.Image; } set { base.Image = value; ApplyImageLocation(); } }
  public ImageLocation ImageLocation { get { return imageLocation; } set { imageLocation = value; ApplyImageLocation(); } }
  void ApplyImageLocation() {
   if (base.Image == null) return;
   switch (imageLocation) {
    case ImageLocation.TopCenter: case ImageLocation.TopLeft: case ImageLocation.TopRight: TextImageRelation = TextImageRelation.ImageAboveText; break;
    case ImageLocation.BottomCenter: case ImageLocation.BottomLeft: case ImageLocation.BottomRight: TextImageRelation = TextImageRelation.TextAboveImage; break;
    case ImageLocation.MiddleRight: TextImageRelation = TextImageRelation.TextBeforeImage; break;
    case ImageLocation.MiddleCenter: TextImageRelation = TextImageRelation.Overlay; ImageAlign = ContentAlignment.MiddleCenter; break;
    default: TextImageRelation = TextImageRelation.ImageBeforeText; break;
   }
  }
 }
 /// <summary>A button that drops down its DropDownControl (a popup menu or a popup control) when clicked.</summary>
 public class DropDownButton : SimpleButton {
  ToolStripDropDown hostDropDown;
  public IComponent DropDownControl { get; set; }
  bool onArrow;
  protected override void OnMouseUp(MouseEventArgs e) { onArrow = e.X >= Width - 16; base.OnMouseUp(e); onArrow = false; }
  protected override void OnClick(EventArgs e) { if (onArrow) ShowDropDown(); else base.OnClick(e); }
  internal void ShowDropDown() {
   var target = DropDownControl; if (target == null) return;
   Point screen = PointToScreen(new Point(0, Height));
   var show = target.GetType().GetMethod("ShowPopup", new[] { typeof(Point) });
   if (show != null) { show.Invoke(target, new object[] { screen }); return; }
   var cms = target as ContextMenuStrip; if (cms != null) { cms.Show(this, new Point(0, Height)); return; }
   var c = target as Control;
   if (c != null) {
    if (hostDropDown == null) { hostDropDown = new ToolStripDropDown { Padding = System.Windows.Forms.Padding.Empty }; }
    hostDropDown.Items.Clear();
    hostDropDown.Items.Add(new ToolStripControlHost(c) { Margin = System.Windows.Forms.Padding.Empty, Padding = System.Windows.Forms.Padding.Empty, AutoSize = false, Size = c.Size });
    hostDropDown.Show(this, new Point(0, Height));
   }
  }
  protected override void OnPaint(PaintEventArgs pevent) {
   base.OnPaint(pevent);
   int x = Width - 12, y = Height / 2 - 1;
   using (var b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
    pevent.Graphics.FillPolygon(b, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
  }
  protected override void Dispose(bool disposing) { if (disposing && hostDropDown != null) hostDropDown.Dispose(); base.Dispose(disposing); }
 }

 // ---------------------------------------------------------------- editor plumbing
 /// <summary>EditValue storage with the cancellable change protocol shared by all editors.</summary>
 internal sealed class EditValueCore {
  readonly Func<object, object, ChangingEventArgs> raiseChanging; readonly Action raiseChanged; readonly Action<object> show;
  object value; int updating;
  internal EditValueCore(Func<object, object, ChangingEventArgs> raiseChanging, Action raiseChanged, Action<object> show) { this.raiseChanging = raiseChanging; this.raiseChanged = raiseChanged; this.show = show; }
  internal object Value { get { return value; } }
  /// <summary>True while the editor itself changes the WinForms control (its change events are then not user input).</summary>
  internal bool Updating { get { return updating > 0; } }
  internal void Show(object v) { updating++; try { show(v); } finally { updating--; } }
  /// <summary>Runs <paramref name="a"/> with the control's change events treated as not coming from the user.</summary>
  internal void Guard(Action a) { updating++; try { a(); } finally { updating--; } }
  /// <summary>Raises EditValueChanging; when cancelled the control shows the old value again. Otherwise stores the value, shows it and raises EditValueChanged.</summary>
  internal bool TrySet(object newValue, bool fromControl) {
   if (newValue is string && value is string ? (string)newValue == (string)value : Equals(newValue, value)) { if (!fromControl) Show(value); return true; }
   var e = raiseChanging(value, newValue);
   if (e != null && e.Cancel) { Show(value); return false; }
   object v = e != null ? e.NewValue : newValue;
   value = v;
   if (!fromControl || !Equals(v, newValue)) Show(v);
   raiseChanged();
   return true;
  }
  /// <summary>Stores a value without events (initial value).</summary>
  internal void Init(object v) { value = v; }
 }

 /// <summary>The editor buttons of a ButtonEdit-like editor, shown as small buttons right of the editor in its parent.</summary>
 internal sealed class EditorButtonStrip {
  readonly Control editor; readonly Func<EditorButtonCollection> source; readonly Action<EditorButton> click; readonly Func<EditorButton, bool> isNative;
  readonly List<Button> shown = new List<Button>();
  EditorButtonCollection hooked; Control parent;
  internal EditorButtonStrip(Control editor, Func<EditorButtonCollection> source, Func<EditorButton, bool> isNative, Action<EditorButton> click) {
   this.editor = editor; this.source = source; this.click = click; this.isNative = isNative;
   editor.ParentChanged += (s, e) => Rebuild();
   editor.LocationChanged += (s, e) => Place(); editor.SizeChanged += (s, e) => Place();
   editor.VisibleChanged += (s, e) => Place(); editor.EnabledChanged += (s, e) => Place();
   editor.Disposed += (s, e) => Clear();
  }
  internal void Hook() {
   var c = source(); if (c == hooked) return;
   if (hooked != null) hooked.Changed -= OnChanged;
   hooked = c; if (c != null) c.Changed += OnChanged;
   Rebuild();
  }
  void OnChanged(object sender, EventArgs e) { Rebuild(); }
  int ButtonWidth { get { return Math.Max(18, Math.Min(24, editor.Height)); } }
  /// <summary>Width taken by the shown buttons (the LayoutControl leaves this much room right of the editor).</summary>
  internal int Width { get { int n = 0; var c = source(); if (c != null) foreach (EditorButton b in c) if (b.Visible && !isNative(b)) n++; return n * ButtonWidth; } }
  void Clear() { foreach (var b in shown) { if (b.Parent != null) b.Parent.Controls.Remove(b); b.Dispose(); } shown.Clear(); }
  int lastWidth;
  internal void Rebuild() {
   Clear(); parent = editor.Parent;
   int w = Width;
   if (w != lastWidth) { lastWidth = w; var lc = parent as DevExpress.XtraLayout.LayoutControl; if (lc != null) lc.RequestLayout(); }
   var c = source(); if (c == null || parent == null) return;
   foreach (EditorButton eb in c) {
    if (!eb.Visible || isNative(eb)) continue;
    var b = new Button { Tag = eb, FlatStyle = FlatStyle.Standard, TabStop = false, Padding = System.Windows.Forms.Padding.Empty, Font = new Font(editor.Font.FontFamily, Math.Max(6f, editor.Font.Size - 1f)) };
    if (eb.Image != null) { b.Image = eb.Image; b.Text = ""; } else b.Text = eb.DisplayText;
    if (!string.IsNullOrEmpty(eb.ToolTip)) ToolTipController.DefaultController.SetToolTip(b, eb.ToolTip);
    var captured = eb; b.Click += (s, e) => { if (captured.Enabled && editor.Enabled) click(captured); };
    shown.Add(b); parent.Controls.Add(b);
   }
   Place();
  }
  internal void Place() {
   if (parent != editor.Parent) { Rebuild(); return; }
   int x = editor.Right, w = ButtonWidth;
   // Placing the buttons does not lay out the parent again: a LayoutControl would size the editor anew, which a NumericUpDown sizes back
   parent?.SuspendLayout();
   foreach (var b in shown) {
    var eb = (EditorButton)b.Tag;
    b.SetBounds(x, editor.Top, w, editor.Height); x += w;
    b.Visible = editor.Visible; b.Enabled = editor.Enabled && eb.Enabled;
    b.BringToFront();
   }
   parent?.ResumeLayout(false);
  }
 }
 /// <summary>Editors with editor buttons tell the LayoutControl how much room the buttons need.</summary>
 internal interface IEditorButtonsHost { int EditorButtonsWidth { get; } }

 internal static class EditorHelpers {
  internal static bool IsDropDownKind(EditorButton b) { return b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown; }
  internal static ChangingEventArgs RaiseChanging(object sender, ChangingEventHandler own, RepositoryItem props, object oldValue, object newValue) {
   var e = new ChangingEventArgs(oldValue, newValue);
   if (own != null) own(sender, e);
   if (!e.Cancel && props != null) props.RaiseEditValueChanging(sender, e);
   return e;
  }
  internal static string DateFormat(string mask) {
   if (string.IsNullOrEmpty(mask)) return null;
   if (mask.Length == 1) {
    var f = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
    switch (mask) { case "d": return f.ShortDatePattern; case "D": return f.LongDatePattern; case "t": return f.ShortTimePattern; case "T": return f.LongTimePattern;
     case "g": return f.ShortDatePattern + " " + f.ShortTimePattern; case "G": return f.ShortDatePattern + " " + f.LongTimePattern; case "f": return f.LongDatePattern + " " + f.ShortTimePattern; default: return null; }
   }
   return mask;
  }
 }

 // ---------------------------------------------------------------- text editors (TextBox)
 /// <summary>A single-line text editor; EditValue follows the text the user types.</summary>
 public class TextEdit : TextBox, BaseEdit {
  readonly RepositoryItemTextEdit properties; internal readonly EditValueCore core; SuperToolTip superTip; bool loaded;
  public TextEdit() {
   properties = CreateRepositoryItem(); properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), v => base.Text = FormatValue(v));
   properties.Changed += (s, e) => ApplyProperties();
   ApplyProperties();
  }
  internal virtual RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
  public RepositoryItemTextEdit Properties { get { return properties; } }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(value, false); } }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginUpdate() { SuspendLayout(); }
  public void EndUpdate() { ResumeLayout(); }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  protected virtual void OnLoaded() { }
  protected override void OnCreateControl() { base.OnCreateControl(); if (!loaded) { loaded = true; OnLoaded(); } }
  internal virtual string FormatValue(object v) { return v == null ? "" : Convert.ToString(v); }
  protected override void OnTextChanged(EventArgs e) {
   if (!core.Updating && !core.TrySet(base.Text, true)) return;
   base.OnTextChanged(e);
  }
  internal virtual void ApplyProperties() {
   ReadOnly = properties.ReadOnly;
   // A MaxLength of 0 or less becomes the TextBox default of 32767 characters here, unlike
   // DevExpress, where 0 means no length limit.
   MaxLength = properties.MaxLength > 0 ? properties.MaxLength : 32767;
   HideSelection = properties.HideSelection;
   properties.Appearance.ApplyTo(this);
  }
 }
 /// <summary>A text editor with editor buttons next to it.</summary>
 public class ButtonEdit : TextEdit, IEditorButtonsHost {
  readonly EditorButtonStrip strip;
  public ButtonEdit() { strip = new EditorButtonStrip(this, () => Properties.Buttons, b => false, b => OnClickButton(new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(b))); strip.Hook(); }
  internal override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
  public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
  public event ButtonPressedEventHandler ButtonClick;
  protected virtual void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) { var h = ButtonClick; if (h != null) h(this, new ButtonPressedEventArgs(buttonInfo.Button)); }
  int IEditorButtonsHost.EditorButtonsWidth { get { return strip.Width; } }
  internal override void ApplyProperties() {
   base.ApplyProperties();
   if (Properties.TextEditStyle != TextEditStyles.Standard) ReadOnly = true;
  }
 }
 /// <summary>A multi-line text editor.</summary>
 public class MemoEdit : TextEdit {
  public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; AcceptsReturn = true; WordWrap = true; }
  internal override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
  public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
  public bool UseOptimizedRendering { get; set; }
 }
 /// <summary>A text editor styled as a link (blue, underlined); its editor buttons raise ButtonClick like any ButtonEdit.</summary>
 public class HyperLinkEdit : ButtonEdit {
  /// <summary>
  /// Clicking the text opens nothing here, and there is no OpenLink event, unlike DevExpress, whose
  /// HyperLinkEdit raises OpenLink and starts the link when it is clicked.
  /// </summary>
  public HyperLinkEdit() { ForeColor = Color.Blue; Font = new Font(Font, FontStyle.Underline); Cursor = Cursors.Hand; }
  internal override RepositoryItemTextEdit CreateRepositoryItem() { return new RepositoryItemHyperLinkEdit(); }
  public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }
 }

 // ---------------------------------------------------------------- combo editors (ComboBox)
 /// <summary>Base of the drop-down editors built on ComboBox (combo, image combo, search look-up).</summary>
 public class PopupBaseEdit : ComboBox, BaseEdit, IEditorButtonsHost {
  readonly RepositoryItemPopupBase properties; internal readonly EditValueCore core; readonly EditorButtonStrip strip;
  SuperToolTip superTip; bool loaded, reverting; DevExpress.XtraEditors.Popup.PopupBaseForm popupForm;
  public PopupBaseEdit() {
   properties = CreateRepositoryItem(); properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), ShowValue);
   strip = new EditorButtonStrip(this, () => properties.Buttons, EditorHelpers.IsDropDownKind, b => OnClickButton(new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(b)));
   strip.Hook();
   properties.Changed += (s, e) => ApplyProperties();
   var cb = properties as RepositoryItemComboBox; if (cb != null) cb.ItemsChangedInternal += (s, e) => SyncItems();
   var sl = properties as RepositoryItemSearchLookUpEdit; if (sl != null) sl.ItemsChangedInternal += (s, e) => SyncItems();
   ApplyProperties();
  }
  internal virtual RepositoryItemPopupBase CreateRepositoryItem() { return new RepositoryItemComboBox(); }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  internal RepositoryItemPopupBase PopupProperties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(value, false); } }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public event ButtonPressedEventHandler ButtonClick;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  protected virtual void OnLoaded() { }
  protected virtual void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) { var h = ButtonClick; if (h != null) h(this, new ButtonPressedEventArgs(buttonInfo.Button)); }
  /// <summary>The popup form; the stand-in opens the ComboBox list instead, so the form is only created (once) and never shown.</summary>
  protected virtual DevExpress.XtraEditors.Popup.PopupBaseForm CreatePopupForm() { return new DevExpress.XtraEditors.Popup.PopupBaseForm(); }
  int IEditorButtonsHost.EditorButtonsWidth { get { return strip.Width; } }
  protected override void OnCreateControl() { base.OnCreateControl(); if (!loaded) { loaded = true; OnLoaded(); } }
  protected override void OnDropDown(EventArgs e) { if (popupForm == null) popupForm = CreatePopupForm(); base.OnDropDown(e); }
  protected override void Dispose(bool disposing) { if (disposing && popupForm != null) { popupForm.Dispose(); popupForm = null; } base.Dispose(disposing); }

  /// <summary>The EditValue an entry of the list stands for.</summary>
  internal virtual object ItemValue(object item) { return item; }
  /// <summary>The objects the ComboBox lists.</summary>
  internal virtual IEnumerable ListObjects() { var items = properties as RepositoryItemComboBox; return items != null ? (IEnumerable)items.Items : new object[0]; }
  internal int IndexOfValue(object v) { for (int i = 0; i < base.Items.Count; i++) if (Equals(ItemValue(base.Items[i]), v)) return i; return -1; }
  void ShowValue(object v) {
   int i = IndexOfValue(v);
   if (i >= 0) { if (base.SelectedIndex != i) base.SelectedIndex = i; return; }
   if (base.SelectedIndex != -1) base.SelectedIndex = -1;
   if (DropDownStyle != ComboBoxStyle.DropDownList) base.Text = v == null ? "" : Convert.ToString(v); else Invalidate();
  }
  /// <summary>A value that is none of the items shows as its text; Mono's list-only ComboBox draws nothing for it.</summary>
  protected override void OnPaint(PaintEventArgs e) {
   base.OnPaint(e);
   if (DropDownStyle == ComboBoxStyle.DropDownList && base.SelectedIndex < 0 && core.Value != null)
    TextRenderer.DrawText(e.Graphics, Convert.ToString(core.Value), Font, new Rectangle(2, 0, Width - SystemInformation.VerticalScrollBarWidth - 4, Height), Focused ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
  }
  internal void SyncItems() {
   syncing++;
   core.Guard(() => {
    base.BeginUpdate();
    try {
     var list = new ArrayList(); foreach (var o in ListObjects()) list.Add(o);
     var same = list.Count == base.Items.Count; if (same) for (int i = 0; i < list.Count; i++) if (!ReferenceEquals(list[i], base.Items[i])) { same = false; break; }
     if (!same) { base.Items.Clear(); base.Items.AddRange(list.ToArray()); }
     ShowValue(core.Value);
    } finally { base.EndUpdate(); syncing--; Invalidate(); }
   });
  }
  int syncing;
  protected override void OnSelectedIndexChanged(EventArgs e) {
   if (reverting || syncing > 0) return;
   if (!core.Updating && base.SelectedIndex >= 0) {
    if (!core.TrySet(ItemValue(base.SelectedItem), true)) { reverting = true; try { core.Show(core.Value); } finally { reverting = false; } return; }
   }
   base.OnSelectedIndexChanged(e);
  }
  protected override void OnTextChanged(EventArgs e) { if (TakeTypedText()) base.OnTextChanged(e); }
  /// <summary>EditValue follows the typed text: the listed item's value when the text names one, else the text.</summary>
  bool TakeTypedText() {
   if (!core.Updating && !reverting && DropDownStyle != ComboBoxStyle.DropDownList) {
    bool fromSelection = base.SelectedIndex >= 0 && base.Text == GetItemText(base.SelectedItem) && Equals(core.Value, ItemValue(base.SelectedItem));
    if (!fromSelection) {
     int i = FindStringExact(base.Text);
     object nv = i >= 0 ? ItemValue(base.Items[i]) : (object)base.Text;
     if (!core.TrySet(nv, true)) return false;
    }
   }
   return true;
  }
  TextBox typingBox;
  /// <summary>Mono's ComboBox types into an inner TextBox and raises no TextChanged when the text comes back to the
  /// selected item's; that box's own TextChanged is followed too.</summary>
  void HookTypingBox() {
   foreach (var f in typeof(ComboBox).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)) {
    var box = f.GetValue(this) as TextBox;
    if (box != null && box != typingBox) { typingBox = box; box.TextChanged += (s, e) => TakeTypedText(); }
   }
  }
  internal virtual void ApplyProperties() {
   var style = properties.TextEditStyle == TextEditStyles.Standard && AllowTyping ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
   if (DropDownStyle != style) core.Guard(() => { DropDownStyle = style; ShowValue(core.Value); });
   var cb = properties as RepositoryItemComboBox; if (cb != null && cb.DropDownRows > 0) MaxDropDownItems = Math.Max(1, Math.Min(100, cb.DropDownRows));
   properties.Appearance.ApplyTo(this);
   HookTypingBox();
  }
  internal virtual bool AllowTyping { get { return true; } }
  protected override void OnKeyPress(KeyPressEventArgs e) { if (properties.ReadOnly) e.Handled = true; base.OnKeyPress(e); }
  protected override void OnDropDownClosed(EventArgs e) { base.OnDropDownClosed(e); }
 }
 /// <summary>A combo box whose list is Properties.Items; EditValue is the chosen item (or the typed text).</summary>
 public class ComboBoxEdit : PopupBaseEdit {
  public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PopupProperties; } }
 }
 /// <summary>A combo box of ImageComboBoxItem: shows description and image, EditValue is the item's Value.</summary>
 public class ImageComboBoxEdit : ComboBoxEdit {
  public ImageComboBoxEdit() { DrawMode = DrawMode.OwnerDrawFixed; }
  internal override RepositoryItemPopupBase CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
  public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)PopupProperties; } }
  internal override object ItemValue(object item) { var i = item as ImageComboBoxItem; return i != null ? i.Value : item; }
  internal override bool AllowTyping { get { return false; } }
  protected override void OnDrawItem(DrawItemEventArgs e) {
   e.DrawBackground();
   if (e.Index >= 0 && e.Index < Items.Count) {
    var item = Items[e.Index] as ImageComboBoxItem;
    int x = e.Bounds.X + 2;
    var img = item != null ? ImageCollection.GetImage(Properties.SmallImages, item.ImageIndex) : null;
    if (img != null) { int h = Math.Min(img.Height, e.Bounds.Height); e.Graphics.DrawImage(img, x, e.Bounds.Y + (e.Bounds.Height - h) / 2, Math.Min(img.Width, h), h); x += h + 4; }
    TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
   }
   e.DrawFocusRectangle();
  }
 }
 /// <summary>A look-up editor: lists the rows of Properties.DataSource (DisplayMember shown), EditValue is the row's ValueMember.</summary>
 public class SearchLookUpEdit : PopupBaseEdit {
  /// <summary>
  /// The list is a plain ComboBox drop-down with no search box, and Properties.View is never read,
  /// unlike DevExpress, which pops up a grid with a find panel.
  /// </summary>
  internal override RepositoryItemPopupBase CreateRepositoryItem() { return new RepositoryItemSearchLookUpEdit(); }
  public new RepositoryItemSearchLookUpEdit Properties { get { return (RepositoryItemSearchLookUpEdit)PopupProperties; } }
  internal override bool AllowTyping { get { return false; } }
  internal sealed class Row {
   internal Row(object data, string text, object value) { Data = data; Text = text; Value = value; }
   internal object Data; internal string Text; internal object Value;
   public override string ToString() { return Text; }
  }
  internal override object ItemValue(object item) { var r = item as Row; return r != null ? r.Value : item; }
  internal override IEnumerable ListObjects() {
   var rows = new List<Row>();
   var src = Properties.DataSource as IEnumerable;
   if (src != null) foreach (var o in src) rows.Add(new Row(o, Convert.ToString(Member(o, Properties.DisplayMember) ?? o), string.IsNullOrEmpty(Properties.ValueMember) ? o : Member(o, Properties.ValueMember)));
   return rows;
  }
  static object Member(object o, string name) {
   if (o == null || string.IsNullOrEmpty(name)) return null;
   var p = TypeDescriptor.GetProperties(o)[name]; return p != null ? p.GetValue(o) : null;
  }
 }

 // ---------------------------------------------------------------- date/time editors (DateTimePicker)
 /// <summary>Base of DateEdit and TimeEdit: EditValue is a DateTime (or null).</summary>
 public class DateTimeEditBase : DateTimePicker, BaseEdit, IEditorButtonsHost {
  readonly RepositoryItemButtonEdit properties; internal readonly EditValueCore core; readonly EditorButtonStrip strip; SuperToolTip superTip; bool loaded;
  internal DateTimeEditBase(RepositoryItemButtonEdit props, DateTimePickerFormat format, bool upDown) {
   Format = format; ShowUpDown = upDown;
   properties = props; properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), ShowValue);
   strip = new EditorButtonStrip(this, () => properties.Buttons, EditorHelpers.IsDropDownKind, b => OnClickButton(new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(b)));
   strip.Hook();
   properties.Changed += (s, e) => ApplyProperties();
   ShowValue(null);
  }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(ToDateTime(value), false); } }
  static object ToDateTime(object v) {
   if (v == null || v is DateTime) return v;
   if (v is string && ((string)v).Length == 0) return null;
   try { return Convert.ToDateTime(v); } catch (FormatException) { return null; } catch (InvalidCastException) { return null; }
  }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public event ButtonPressedEventHandler ButtonClick;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginUpdate() { SuspendLayout(); }
  public void EndUpdate() { ResumeLayout(); }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  protected virtual void OnLoaded() { }
  protected virtual void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) { var h = ButtonClick; if (h != null) h(this, new ButtonPressedEventArgs(buttonInfo.Button)); }
  int IEditorButtonsHost.EditorButtonsWidth { get { return strip.Width; } }
  protected override void OnCreateControl() { base.OnCreateControl(); if (!loaded) { loaded = true; OnLoaded(); } }
  /// <summary>The value as DateTime; DateTime.MinValue when EditValue is null.</summary>
  internal DateTime CurrentDateTime { get { return core.Value is DateTime ? (DateTime)core.Value : DateTime.MinValue; } set { EditValue = value; } }
  bool showsEmpty; DateTimePickerFormat savedFormat; string savedCustomFormat;
  /// <summary>Shows the value; a null value shows as empty text (or the NullValuePrompt).</summary>
  void ShowValue(object v) {
   if (!(v is DateTime)) {
    if (!showsEmpty) { savedFormat = Format; savedCustomFormat = CustomFormat; showsEmpty = true; }
    var prompt = properties.NullValuePrompt;
    Format = DateTimePickerFormat.Custom; CustomFormat = string.IsNullOrEmpty(prompt) ? " " : "'" + prompt.Replace("'", "") + "'";
    return;
   }
   if (showsEmpty) { showsEmpty = false; CustomFormat = savedCustomFormat; Format = savedFormat; }
   var d = (DateTime)v; if (d < MinDate) d = MinDate; if (d > MaxDate) d = MaxDate;
   if (base.Value != d) base.Value = d;
  }
  protected override void OnValueChanged(EventArgs eventargs) {
   if (!core.Updating && !core.TrySet(MergeEditedPart(base.Value), true)) return;
   base.OnValueChanged(eventargs);
  }
  /// <summary>The value the picker's new display stands for (TimeEdit keeps the date part).</summary>
  internal virtual DateTime MergeEditedPart(DateTime shown) { return shown; }
  /// <summary>Setting a text the picker cannot parse leaves the value as it is.</summary>
  public override string Text { get { return base.Text; } set { try { base.Text = value; } catch (FormatException) { } catch (ArgumentException) { } } }
  internal virtual void ApplyProperties() {
   var fmt = EditorHelpers.DateFormat(properties.Mask.EditMask);
   if (fmt != null) { if (showsEmpty) { savedFormat = DateTimePickerFormat.Custom; savedCustomFormat = fmt; } else { Format = DateTimePickerFormat.Custom; CustomFormat = fmt; } }
   if (showsEmpty) core.Show(core.Value);
   properties.Appearance.ApplyTo(this);
  }
  protected override void OnKeyDown(KeyEventArgs e) { if (properties.ReadOnly) { e.Handled = true; e.SuppressKeyPress = true; } base.OnKeyDown(e); }
 }
 /// <summary>A date editor; DateTime and EditValue hold the chosen date.</summary>
 public class DateEdit : DateTimeEditBase {
  public DateEdit() : base(new RepositoryItemDateEdit(), DateTimePickerFormat.Short, false) { }
  public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)((BaseEdit)this).Properties; } }
  public DateTime DateTime { get { return CurrentDateTime; } set { CurrentDateTime = value; } }
  public event EventHandler DateTimeChanged;
  protected override void OnEditValueChanged() { base.OnEditValueChanged(); var h = DateTimeChanged; if (h != null) h(this, EventArgs.Empty); }
 }
 /// <summary>A time editor (up/down picker); Time and EditValue hold the DateTime, only its time part is edited.</summary>
 public class TimeEdit : DateTimeEditBase {
  public TimeEdit() : base(new RepositoryItemTimeEdit(), DateTimePickerFormat.Time, true) { }
  public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)((BaseEdit)this).Properties; } }
  public DateTime Time { get { return CurrentDateTime; } set { CurrentDateTime = value; } }
  internal override DateTime MergeEditedPart(DateTime shown) { var cur = EditValue is DateTime ? (DateTime)EditValue : DateTime.Today; return cur.Date + shown.TimeOfDay; }
 }

 // ---------------------------------------------------------------- spin editor (NumericUpDown)
 /// <summary>A numeric editor; Value and EditValue are decimals. MinValue = MaxValue = 0 means no limits.</summary>
 public class SpinEdit : NumericUpDown, BaseEdit, IEditorButtonsHost {
  readonly RepositoryItemSpinEdit properties = new RepositoryItemSpinEdit(); internal readonly EditValueCore core; readonly EditorButtonStrip strip; SuperToolTip superTip;
  public SpinEdit() {
   properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), v => { decimal d = Clamp(ToDecimal(v)); if (base.Value != d) base.Value = d; });
   strip = new EditorButtonStrip(this, () => properties.Buttons, EditorHelpers.IsDropDownKind, b => OnClickButton(new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(b)));
   strip.Hook();
   properties.Changed += (s, e) => ApplyProperties();
   ApplyProperties(); core.Init(base.Value);
  }
  public RepositoryItemSpinEdit Properties { get { return properties; } }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(value == null ? null : (object)ToDecimal(value), false); } }
  public new decimal Value { get { return ToDecimal(core.Value); } set { core.TrySet(value, false); } }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public event ButtonPressedEventHandler ButtonClick;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginUpdate() { SuspendLayout(); }
  public void EndUpdate() { ResumeLayout(); }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  protected virtual void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo) { var h = ButtonClick; if (h != null) h(this, new ButtonPressedEventArgs(buttonInfo.Button)); }
  int IEditorButtonsHost.EditorButtonsWidth { get { return strip.Width; } }
  static decimal ToDecimal(object v) { if (v == null) return 0m; try { return Convert.ToDecimal(v); } catch (FormatException) { return 0m; } catch (InvalidCastException) { return 0m; } }
  decimal Clamp(decimal d) { return d < Minimum ? Minimum : d > Maximum ? Maximum : d; }
  protected override void OnValueChanged(EventArgs e) {
   if (!core.Updating && !core.TrySet(base.Value, true)) return;
   base.OnValueChanged(e);
  }
  /// <summary>Numeric masks such as "n0", "N2", "f1", "d" set the decimal places and the thousands separator.</summary>
  void ApplyNumericMask(string mask) {
   if (string.IsNullOrEmpty(mask)) return;
   var m = System.Text.RegularExpressions.Regex.Match(mask, @"^([nNfFdD])(\d*)$");
   if (m.Success) {
    char k = char.ToLowerInvariant(m.Groups[1].Value[0]); string digits = m.Groups[2].Value;
    DecimalPlaces = k == 'd' ? 0 : digits.Length == 0 ? 2 : Math.Min(10, int.Parse(digits));
    ThousandsSeparator = k == 'n'; return;
   }
   int dot = mask.IndexOf('.'); DecimalPlaces = dot < 0 ? 0 : Math.Min(10, mask.Length - dot - 1);
  }
  void ApplyProperties() {
   bool unlimited = properties.MinValue == 0m && properties.MaxValue == 0m;
   // With MinValue and MaxValue both 0, the editor is bounded to ±1,000,000,000 here, unlike
   // DevExpress, where that pair means no bounds at all.
   decimal min = unlimited ? -1000000000m : properties.MinValue, max = unlimited ? 1000000000m : Math.Max(properties.MinValue, properties.MaxValue);
   core.Guard(() => {
    Minimum = min; Maximum = max;
    if (properties.Increment > 0) Increment = properties.Increment;
    ReadOnly = properties.ReadOnly;
    ApplyNumericMask(properties.Mask.EditMask);
    if (core.Value != null) { decimal d = Clamp(ToDecimal(core.Value)); if (base.Value != d) base.Value = d; }
   });
   properties.Appearance.ApplyTo(this);
  }
 }

 // ---------------------------------------------------------------- check editor (CheckBox)
 /// <summary>A check box; EditValue is the bool Checked state (Properties.Caption is its text).</summary>
 public class CheckEdit : CheckBox, BaseEdit {
  readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit(); internal readonly EditValueCore core; SuperToolTip superTip;
  public CheckEdit() {
   properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), v => base.Checked = v is bool && (bool)v);
   properties.Changed += (s, e) => { if (properties.Caption != null) Text = properties.Caption; properties.Appearance.ApplyTo(this); };
   core.Init(false);
  }
  public RepositoryItemCheckEdit Properties { get { return properties; } }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(value is bool ? value : value == null ? (object)false : Convert.ToBoolean(value), false); } }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginUpdate() { SuspendLayout(); }
  public void EndUpdate() { ResumeLayout(); }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  protected override void OnCheckedChanged(EventArgs e) {
   if (!core.Updating && !core.TrySet(base.Checked, true)) return;
   base.OnCheckedChanged(e);
  }
  protected override void OnClick(EventArgs e) { if (properties.ReadOnly) return; base.OnClick(e); }
 }

 // ---------------------------------------------------------------- radio group (Panel of RadioButtons)
 /// <summary>A group of radio buttons made from Properties.Items; EditValue is the Value of the checked item.</summary>
 public class RadioGroup : Panel, BaseEdit {
  readonly RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup(); internal readonly EditValueCore core; SuperToolTip superTip;
  public RadioGroup() {
   properties.Owner = this;
   core = new EditValueCore((o, n) => EditorHelpers.RaiseChanging(this, EditValueChanging, properties, o, n), () => OnEditValueChanged(), ShowValue);
   properties.Items.Changed += (s, e) => Rebuild();
  }
  public RepositoryItemRadioGroup Properties { get { return properties; } }
  RepositoryItem BaseEdit.Properties { get { return properties; } }
  public object EditValue { get { return core.Value; } set { core.TrySet(value, false); } }
  public event EventHandler EditValueChanged;
  public event ChangingEventHandler EditValueChanging;
  public object MenuManager { get; set; }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginUpdate() { SuspendLayout(); }
  public void EndUpdate() { ResumeLayout(); }
  protected virtual void OnEditValueChanged() { var h = EditValueChanged; if (h != null) h(this, EventArgs.Empty); properties.RaiseEditValueChanged(this); }
  void Rebuild() {
   Controls.Clear();
   int n = properties.Items.Count; if (n == 0) return;
   for (int i = 0; i < n; i++) {
    var item = properties.Items[i];
    var rb = new RadioButton { Text = item.Description ?? Convert.ToString(item.Value), Tag = item, AutoSize = false };
    rb.CheckedChanged += (s, e) => { var r = (RadioButton)s; if (r.Checked && !core.Updating) core.TrySet(((RadioGroupItem)r.Tag).Value, true); };
    Controls.Add(rb);
   }
   LayoutButtons(); ShowValue(core.Value);
  }
  void LayoutButtons() { int n = Controls.Count; if (n == 0) return; int h = Math.Max(1, (ClientSize.Height - 4) / n); for (int i = 0; i < n; i++) Controls[i].SetBounds(4, 2 + i * h, Math.Max(10, ClientSize.Width - 8), h); }
  protected override void OnResize(EventArgs eventargs) { base.OnResize(eventargs); LayoutButtons(); }
  void ShowValue(object v) { foreach (RadioButton rb in Controls) rb.Checked = Equals(((RadioGroupItem)rb.Tag).Value, v); }
 }

 // ---------------------------------------------------------------- list boxes
 /// <summary>A list box whose Items are ListBoxItemCollection (values or ListBoxItem objects).</summary>
 public class ListBoxControl : ListBox, ISupportInitialize {
  readonly ListBoxItemCollection items = new ListBoxItemCollection(); SuperToolTip superTip;
  public ListBoxControl() { items.Changed += (s, e) => ListSync.Sync(this, items); }
  public new ListBoxItemCollection Items { get { return items; } }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginInit() { } public void EndInit() { }
 }
 internal static class ListSync {
  /// <summary>Makes the WinForms list show the objects of <paramref name="source"/>, keeping the selection.</summary>
  internal static void Sync(ListBox box, IEnumerable source) {
   if (box.DataSource != null) return;
   var list = new ArrayList(); foreach (var o in source) list.Add(o);
   object selected = box.SelectedIndex >= 0 ? box.Items[box.SelectedIndex] : null;
   box.BeginUpdate();
   try {
    ListBox.ObjectCollection native = box.Items;
    native.Clear(); native.AddRange(list.ToArray());
    if (selected != null) { int i = list.IndexOf(selected); if (i >= 0) box.SelectedIndex = i; }
   } finally { box.EndUpdate(); }
  }
 }
 /// <summary>A list box of ImageListBoxItem drawn with the image ImageIndex of ImageList (an ImageCollection or ImageList).</summary>
 public class ImageListBoxControl : ListBox, ISupportInitialize {
  readonly ImageListBoxItemCollection items = new ImageListBoxItemCollection(); object imageList; SuperToolTip superTip;
  public ImageListBoxControl() { DrawMode = DrawMode.OwnerDrawFixed; ItemHeight = Math.Max(ItemHeight, 18); items.Changed += (s, e) => ListSync.Sync(this, items); items.ItemChanged += (s, e) => Invalidate(); }
  public new ImageListBoxItemCollection Items { get { return items; } }
  public object ImageList { get { return imageList; } set { imageList = value; Invalidate(); } }
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginInit() { } public void EndInit() { }
  protected override void OnDrawItem(DrawItemEventArgs e) {
   e.DrawBackground();
   if (e.Index >= 0 && e.Index < base.Items.Count) {
    var o = base.Items[e.Index]; var item = o as ImageListBoxItem; int x = e.Bounds.X + 2;
    var img = item != null ? ImageCollection.GetImage(imageList, item.ImageIndex) : null;
    if (img != null) { int h = Math.Min(img.Height, e.Bounds.Height - 2); e.Graphics.DrawImage(img, x, e.Bounds.Y + (e.Bounds.Height - h) / 2, Math.Min(img.Width, h), h); x += h + 4; }
    TextRenderer.DrawText(e.Graphics, GetItemText(o), e.Font ?? Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
   }
   e.DrawFocusRectangle();
  }
 }
 /// <summary>A checked list box of CheckedListBoxItem; ItemChecking is raised before a check changes and can cancel it.</summary>
 public class CheckedListBoxControl : CheckedListBox, ISupportInitialize {
  readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection(); SuperToolTip superTip; int syncing;
  public CheckedListBoxControl() {
   items.Changed += (s, e) => { syncing++; try { ListSync.Sync(this, items); ApplyStates(); } finally { syncing--; } };
   items.ItemChanged += (s, e) => { syncing++; try { ApplyStates(); } finally { syncing--; } };
  }
  public new CheckedListBoxItemCollection Items { get { return items; } }
  public event ItemCheckingEventHandler ItemChecking;
  public IStyleController StyleController { get; set; }
  public SuperToolTip SuperTip { get { return superTip; } set { SuperToolTip.Assign(this, superTip, value); superTip = value; } }
  public void BeginInit() { } public void EndInit() { }
  void ApplyStates() { var native = base.Items; for (int i = 0; i < native.Count; i++) { var it = native[i] as CheckedListBoxItem; if (it != null && GetItemCheckState(i) != it.CheckState) SetItemCheckState(i, it.CheckState); } }
  protected override void OnItemCheck(ItemCheckEventArgs ice) {
   if (syncing == 0) {
    var e = new ItemCheckingEventArgs(ice.Index, ice.NewValue, ice.CurrentValue);
    var h = ItemChecking; if (h != null) h(this, e);
    if (e.Cancel) { ice.NewValue = ice.CurrentValue; return; }
    ice.NewValue = e.NewValue;
    var it = ice.Index >= 0 && ice.Index < base.Items.Count ? base.Items[ice.Index] as CheckedListBoxItem : null;
    if (it != null) it.SetStateSilently(e.NewValue);
   }
   base.OnItemCheck(ice);
  }
 }
}
namespace DevExpress.XtraEditors.Controls {
 public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear, DropDown }
 public enum EditValueChangedFiringMode { Default, Buffered }
 public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
 /// <summary>A button of a ButtonEdit-like editor (Properties.Buttons).</summary>
 public class EditorButton {
  bool enabled = true, visible = true; ButtonPredefines kind;
  public EditorButton() { kind = ButtonPredefines.Ellipsis; }
  public EditorButton(ButtonPredefines kind) { this.kind = kind; }
  /// <summary>
  /// Width, isLeft, imageLocation, shortcut, appearance, superTip and enableImageTransparency are
  /// ignored here, so every button is drawn right of the editor at the strip's width, unlike
  /// DevExpress, which applies them to the button.
  /// </summary>
  public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, DevExpress.XtraEditors.ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency) {
   this.kind = kind; Caption = caption; this.enabled = enabled; this.visible = visible; Image = image; ToolTip = toolTip; Tag = tag;
  }
  public bool Enabled { get { return enabled; } set { if (enabled == value) return; enabled = value; OnChanged(); } }
  public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; OnChanged(); } }
  public ButtonPredefines Kind { get { return kind; } set { if (kind == value) return; kind = value; OnChanged(); } }
  public object Tag { get; set; }
  internal string Caption { get; private set; } internal Image Image { get; private set; } internal string ToolTip { get; private set; }
  internal string DisplayText {
   get {
    if (!string.IsNullOrEmpty(Caption)) return Caption;
    switch (kind) { case ButtonPredefines.Plus: return "+"; case ButtonPredefines.Minus: return "-"; case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
     case ButtonPredefines.OK: return "OK"; case ButtonPredefines.Left: return "<"; case ButtonPredefines.Right: return ">"; case ButtonPredefines.Up: return "^"; case ButtonPredefines.Down: case ButtonPredefines.Combo: case ButtonPredefines.DropDown: return "v";
     case ButtonPredefines.Undo: return "<-"; case ButtonPredefines.Redo: return "->"; case ButtonPredefines.Search: return "?"; default: return "..."; }
   }
  }
  internal event EventHandler Changed;
  void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
 }
 public class EditorButtonCollection : CollectionBase {
  public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
  public void AddRange(EditorButton[] buttons) { if (buttons == null) return; updating++; try { foreach (var b in buttons) if (b != null) List.Add(b); } finally { updating--; } OnChanged(); }
  internal int Add(EditorButton button) { return List.Add(button); }
  int updating;
  internal event EventHandler Changed;
  void OnChanged() { if (updating > 0) return; var h = Changed; if (h != null) h(this, EventArgs.Empty); }
  void ItemChanged(object s, EventArgs e) { OnChanged(); }
  protected override void OnInsertComplete(int index, object value) { ((EditorButton)value).Changed += ItemChanged; OnChanged(); }
  protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Changed -= ItemChanged; OnChanged(); }
  protected override void OnSetComplete(int index, object oldValue, object newValue) { ((EditorButton)oldValue).Changed -= ItemChanged; ((EditorButton)newValue).Changed += ItemChanged; OnChanged(); }
  protected override void OnClear() { foreach (EditorButton b in List) b.Changed -= ItemChanged; }
  protected override void OnClearComplete() { OnChanged(); }
 }
 public class ButtonPressedEventArgs : EventArgs { public ButtonPressedEventArgs() { } public ButtonPressedEventArgs(EditorButton button) { Button = button; } public EditorButton Button { get; private set; } }
 public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
 /// <summary>Arguments of EditValueChanging: setting Cancel keeps the old value.</summary>
 public class ChangingEventArgs : CancelEventArgs {
  public ChangingEventArgs() { }
  public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
  public object NewValue { get; set; } public object OldValue { get; private set; }
 }
 public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

 /// <summary>Base of the item lists: raises Changed (once per BeginUpdate/EndUpdate block) so the control shows the items.</summary>
 public abstract class NotifyingCollection : CollectionBase {
  int updates; bool pending;
  internal event EventHandler Changed; internal event EventHandler ItemChanged;
  public void BeginUpdate() { updates++; }
  public void EndUpdate() { if (updates > 0 && --updates == 0 && pending) { pending = false; Raise(); } }
  internal void OnChanged() { if (updates > 0) { pending = true; return; } Raise(); }
  void Raise() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
  internal void OnItemChanged(object item) { var h = ItemChanged; if (h != null) h(item, EventArgs.Empty); }
  protected override void OnInsertComplete(int index, object value) { Attach(value); OnChanged(); }
  protected override void OnRemoveComplete(int index, object value) { Detach(value); OnChanged(); }
  protected override void OnSetComplete(int index, object oldValue, object newValue) { Detach(oldValue); Attach(newValue); OnChanged(); }
  protected override void OnClear() { foreach (var o in List) Detach(o); }
  protected override void OnClearComplete() { OnChanged(); }
  void Attach(object o) { var i = o as ListBoxItem; if (i != null) i.Owner = this; var c = o as ImageComboBoxItem; if (c != null) c.Owner = this; }
  void Detach(object o) { var i = o as ListBoxItem; if (i != null && i.Owner == this) i.Owner = null; var c = o as ImageComboBoxItem; if (c != null && c.Owner == this) c.Owner = null; }
  internal void AddAll(IEnumerable items) { if (items == null) return; BeginUpdate(); try { foreach (var o in items) List.Add(o); } finally { EndUpdate(); } }
 }
 public class ComboBoxItemCollection : NotifyingCollection {
  public int Add(object item) { return List.Add(item); }
  public void AddRange(object[] items) { AddAll(items); }
  public object this[int i] { get { return List[i]; } set { List[i] = value; } }
  public void Remove(object item) { if (List.Contains(item)) List.Remove(item); }
 }
 public class ImageComboBoxItem {
  object value; string description; int imageIndex = -1;
  public ImageComboBoxItem() { }
  public ImageComboBoxItem(object value) { this.value = value; }
  public ImageComboBoxItem(string description, object value) { this.description = description; this.value = value; }
  public ImageComboBoxItem(object value, int imageIndex) { this.value = value; this.imageIndex = imageIndex; }
  public ImageComboBoxItem(string description, object value, int imageIndex) { this.description = description; this.value = value; this.imageIndex = imageIndex; }
  public object Value { get { return value; } set { this.value = value; Changed(); } }
  public string Description { get { return description; } set { description = value; Changed(); } }
  public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Changed(); } }
  internal NotifyingCollection Owner;
  void Changed() { if (Owner != null) Owner.OnItemChanged(this); }
  public override string ToString() { return description ?? (value == null ? "" : Convert.ToString(value)); }
 }
 public class ImageComboBoxItemCollection : ComboBoxItemCollection {
  public new ImageComboBoxItem this[int i] { get { return (ImageComboBoxItem)List[i]; } }
  public void AddRange(ImageComboBoxItem[] items) { AddAll(items); }
 }
 public class ListBoxItem {
  object value;
  public ListBoxItem() { }
  public ListBoxItem(object value) { this.value = value; }
  public object Value { get { return value; } set { this.value = value; Changed(); } }
  internal NotifyingCollection Owner;
  internal void Changed() { if (Owner != null) Owner.OnItemChanged(this); }
  public override string ToString() { return value == null ? "" : Convert.ToString(value); }
 }
 public class ListBoxItemCollection : NotifyingCollection {
  public object this[int i] { get { return List[i]; } }
  public int Add(object item) { return List.Add(item); }
 }
 public class ImageListBoxItem : ListBoxItem {
  int imageIndex = -1;
  public ImageListBoxItem() { }
  public ImageListBoxItem(object value, int imageIndex) : base(value) { this.imageIndex = imageIndex; }
  public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Changed(); } }
 }
 public class ImageListBoxItemCollection : NotifyingCollection {
  public ImageListBoxItem this[int i] { get { return (ImageListBoxItem)List[i]; } }
  public void AddRange(ImageListBoxItem[] items) { AddAll(items); }
  public int Add(object item) { return List.Add(item as ImageListBoxItem ?? new ImageListBoxItem(item, -1)); }
  public int Add(object value, int imageIndex) { return List.Add(new ImageListBoxItem(value, imageIndex)); }
  public void Remove(object item) { if (List.Contains(item)) { List.Remove(item); return; } foreach (ImageListBoxItem i in List) if (Equals(i.Value, item)) { List.Remove(i); return; } }
 }
 public class CheckedListBoxItem : ListBoxItem {
  CheckState state; string description;
  public CheckedListBoxItem() { }
  public CheckedListBoxItem(object value) : base(value) { }
  public CheckedListBoxItem(object value, string description) : base(value) { this.description = description; }
  public CheckState CheckState { get { return state; } set { if (state == value) return; state = value; Changed(); } }
  public string Description { get { return description; } set { description = value; Changed(); } }
  internal void SetStateSilently(CheckState s) { state = s; }
  public override string ToString() { return description ?? base.ToString(); }
 }
 public class CheckedListBoxItemCollection : NotifyingCollection {
  public CheckedListBoxItem this[int i] { get { return (CheckedListBoxItem)List[i]; } }
  public int Add(object item) { return List.Add(item as CheckedListBoxItem ?? new CheckedListBoxItem(item)); }
  public void AddRange(CheckedListBoxItem[] items) { AddAll(items); }
 }
 public class ItemCheckingEventArgs : CancelEventArgs {
  public ItemCheckingEventArgs() { }
  public ItemCheckingEventArgs(int index, CheckState newValue, CheckState oldValue) { Index = index; NewValue = newValue; OldValue = oldValue; }
  public int Index { get; private set; } public CheckState NewValue { get; set; } public CheckState OldValue { get; private set; }
 }
 public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);
 public class RadioGroupItem {
  public RadioGroupItem() { }
  public RadioGroupItem(object value, string description) { Value = value; Description = description; }
  public object Value { get; set; } public string Description { get; set; }
 }
 public class RadioGroupItemCollection : NotifyingCollection {
  public RadioGroupItem this[int i] { get { return (RadioGroupItem)List[i]; } }
  public void AddRange(RadioGroupItem[] items) { AddAll(items); }
 }
}
namespace DevExpress.XtraEditors.Repository {
 /// <summary>
 /// Settings of an editor (its Properties) or of an in-place editor (grid column, bar edit item). Its
 /// EditValueChanging/EditValueChanged are raised by the editor using it, with the editor as sender.
 /// </summary>
 public class RepositoryItem : Component, ISupportInitialize {
  bool readOnly, autoHeight = true; readonly AppearanceObject appearance = new AppearanceObject(); int updates;
  public RepositoryItem() { appearance.Changed += (s, e) => OnPropertiesChanged(); }
  public string AccessibleDescription { get; set; } public string AccessibleName { get; set; } public string Name { get; set; }
  public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; } }
  public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
  public AppearanceObject Appearance { get { return appearance; } }
  public event ChangingEventHandler EditValueChanging;
  public event EventHandler EditValueChanged;
  public void BeginUpdate() { updates++; }
  public void EndUpdate() { if (updates > 0 && --updates == 0) OnPropertiesChanged(); }
  public void BeginInit() { BeginUpdate(); } public void EndInit() { EndUpdate(); }
  /// <summary>The editor these are the Properties of (null for an in-place repository item).</summary>
  internal Control Owner { get; set; }
  internal event EventHandler Changed;
  internal void OnPropertiesChanged() { if (updates > 0) return; var h = Changed; if (h != null) h(this, EventArgs.Empty); }
  internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { var h = EditValueChanging; if (h != null) h(sender, e); }
  internal void RaiseEditValueChanged(object sender) { var h = EditValueChanged; if (h != null) h(sender, EventArgs.Empty); }
  /// <summary>A new editor using a copy of these settings whose events are forwarded to this item (for in-place editing by grid/bars).</summary>
  internal virtual Control CreateEditor() { var t = new DevExpress.XtraEditors.TextEdit(); Forward(t); return t; }
  internal void Forward(DevExpress.XtraEditors.BaseEdit editor) {
   editor.EditValueChanging += (s, e) => RaiseEditValueChanging(s, e);
   editor.EditValueChanged += (s, e) => RaiseEditValueChanged(s);
   editor.Properties.ReadOnly = ReadOnly;
  }
 }
 public class RepositoryItemTextEdit : RepositoryItem {
  int maxLength; bool hideSelection = true; string nullValuePrompt;
  /// <summary>
  /// TextEdit and ButtonEdit never enforce this mask here, and only the date/time and spin editors
  /// read EditMask, unlike DevExpress, which restricts typed input to the mask.
  /// </summary>
  readonly DevExpress.XtraEditors.Mask.MaskProperties mask;
  public RepositoryItemTextEdit() { mask = new DevExpress.XtraEditors.Mask.MaskProperties(); mask.Changed += (s, e) => OnPropertiesChanged(); }
  /// <summary>Text shown while the editor is empty (kept; the WinForms TextBox under Mono has no cue banner).</summary>
  public string NullValuePrompt { get { return nullValuePrompt; } set { nullValuePrompt = value; OnPropertiesChanged(); } }
  public bool NullValuePromptShowForEmptyValue { get; set; }
  public bool HideSelection { get { return hideSelection; } set { hideSelection = value; OnPropertiesChanged(); } }
  public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
  public DevExpress.XtraEditors.Mask.MaskProperties Mask { get { return mask; } }
 }
 public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
  readonly EditorButtonCollection buttons = new EditorButtonCollection(); TextEditStyles style;
  public EditorButtonCollection Buttons { get { return buttons; } }
  public TextEditStyles TextEditStyle { get { return style; } set { style = value; OnPropertiesChanged(); } }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.ButtonEdit(); Forward(t); foreach (EditorButton b in buttons) t.Properties.Buttons.Add(b); return t; }
 }
 public class RepositoryItemPopupBase : RepositoryItemButtonEdit { }
 public class RepositoryItemComboBox : RepositoryItemPopupBase {
  readonly ComboBoxItemCollection items; int dropDownRows = 7;
  public RepositoryItemComboBox() { items = CreateItems(); items.Changed += (s, e) => OnItemsChanged(); items.ItemChanged += (s, e) => OnItemsChanged(); }
  internal virtual ComboBoxItemCollection CreateItems() { return new ComboBoxItemCollection(); }
  public ComboBoxItemCollection Items { get { return items; } }
  public int DropDownRows { get { return dropDownRows; } set { dropDownRows = value; OnPropertiesChanged(); } }
  internal event EventHandler ItemsChangedInternal;
  void OnItemsChanged() { var h = ItemsChangedInternal; if (h != null) h(this, EventArgs.Empty); }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.ComboBoxEdit(); Forward(t); t.Properties.TextEditStyle = TextEditStyle; foreach (var o in items) t.Properties.Items.Add(o); return t; }
 }
 public class RepositoryItemImageComboBox : RepositoryItemComboBox {
  object smallImages;
  internal override ComboBoxItemCollection CreateItems() { return new ImageComboBoxItemCollection(); }
  public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
  public HorzAlignment GlyphAlignment { get; set; }
  public object SmallImages { get { return smallImages; } set { smallImages = value; OnPropertiesChanged(); } }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.ImageComboBoxEdit(); Forward(t); t.Properties.SmallImages = smallImages; foreach (var o in base.Items) t.Properties.Items.Add(o); return t; }
 }
 public class RepositoryItemDateEdit : RepositoryItemPopupBase {
  readonly RepositoryItemTimeEdit vistaTime = new RepositoryItemTimeEdit();
  /// <summary>
  /// Stored only, so the picker's calendar never shows week numbers, unlike DevExpress when this is
  /// true.
  /// </summary>
  public bool ShowWeekNumbers { get; set; }
  public RepositoryItemTimeEdit VistaTimeProperties { get { return vistaTime; } }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.DateEdit(); Forward(t); return t; }
 }
 public class RepositoryItemTimeEdit : RepositoryItemButtonEdit {
  public int EditValueChangedDelay { get; set; }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.TimeEdit(); Forward(t); return t; }
 }
 public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
  decimal increment = 1m, maxValue, minValue;
  /// <summary>
  /// Stored only, so EditValueChanged always fires as soon as the value changes, unlike DevExpress,
  /// where Buffered delays it until input pauses.
  /// </summary>
  public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
  public decimal Increment { get { return increment; } set { increment = value; OnPropertiesChanged(); } }
  public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
  public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.SpinEdit(); Forward(t); t.Properties.MinValue = minValue; t.Properties.MaxValue = maxValue; t.Properties.Increment = increment; return t; }
 }
 public class RepositoryItemMemoEdit : RepositoryItemTextEdit {
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.MemoEdit(); Forward(t); return t; }
 }
 public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit { }
 public class RepositoryItemCheckEdit : RepositoryItem {
  string caption;
  public string Caption { get { return caption; } set { caption = value; OnPropertiesChanged(); } }
  public object DisplayValueChecked { get; set; } public object DisplayValueGrayed { get; set; } public object DisplayValueUnchecked { get; set; }
  internal override Control CreateEditor() { var t = new DevExpress.XtraEditors.CheckEdit(); Forward(t); return t; }
 }
 public class RepositoryItemRadioGroup : RepositoryItem {
  readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
  public RadioGroupItemCollection Items { get { return items; } }
 }
 public class RepositoryItemSearchLookUpEdit : RepositoryItemPopupBase {
  object dataSource; string displayMember, valueMember;
  public int ActionButtonIndex { get; set; }
  public object DataSource { get { return dataSource; } set { dataSource = value; OnItemsChanged(); } }
  public string DisplayMember { get { return displayMember; } set { displayMember = value; OnItemsChanged(); } }
  public string ValueMember { get { return valueMember; } set { valueMember = value; OnItemsChanged(); } }
  public string NullText { get; set; }
  public bool ShowFooter { get; set; }
  public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; }
  internal event EventHandler ItemsChangedInternal;
  void OnItemsChanged() { var h = ItemsChangedInternal; if (h != null) h(this, EventArgs.Empty); }
 }
 public class RepositoryItemCollection : CollectionBase {
  public void AddRange(RepositoryItem[] items) { if (items != null) foreach (var i in items) List.Add(i); }
  internal RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
 }
}
namespace DevExpress.XtraEditors.DXErrorProvider {
 /// <summary>An ErrorProvider that also tells whether any error text is set.</summary>
 public class DXErrorProvider : Component, ISupportInitialize {
  readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
  readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
  public DXErrorProvider() { }
  public DXErrorProvider(IContainer container) : this() { if (container != null) container.Add(this); }
  public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
  public bool HasErrors { get { foreach (var e in errors.Values) if (!string.IsNullOrEmpty(e)) return true; return false; } }
  public void ClearErrors() { foreach (var c in new List<Control>(errors.Keys)) provider.SetError(c, ""); errors.Clear(); }
  public void SetError(Control control, string errorText) { if (control == null) return; provider.SetError(control, errorText ?? ""); if (string.IsNullOrEmpty(errorText)) errors.Remove(control); else errors[control] = errorText; }
  public void BeginInit() { } public void EndInit() { }
  protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
 }
}
namespace DevExpress.XtraEditors.Calendar {
 public enum CalendarHitInfoType { Unknown, LeftArrow, RightArrow }
 /// <summary>What is under a point of a calendar (filled in by the calendar control).</summary>
 public class CalendarHitInfo { public DateTime HitDate { get; internal set; } public CalendarHitInfoType InfoType { get; internal set; } }
 /// <summary>Arguments of a calendar's CustomDrawDayNumberCell (filled in by the calendar control).</summary>
 public class CustomDrawDayNumberCellEventArgs : EventArgs { public DateTime Date { get; internal set; } public AppearanceObject Style { get; internal set; } public DevExpress.Utils.Drawing.GraphicsCache Cache { get; internal set; } }
}
namespace DevExpress.XtraEditors.Drawing {
 public class EditorButtonObjectInfoArgs {
  public EditorButtonObjectInfoArgs() { }
  public EditorButtonObjectInfoArgs(EditorButton button) { Button = button; }
  public EditorButton Button { get; private set; }
 }
}
namespace DevExpress.XtraEditors.Popup { public class PopupBaseForm : Form { public PopupBaseForm() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; } } }
namespace DevExpress.XtraEditors.Mask {
 /// <summary>Input-mask settings. Date/time editors use EditMask as their display format; other editors keep the values only.</summary>
 public class MaskProperties {
  string editMask;
  public bool BeepOnError { get; set; } public bool IgnoreMaskBlank { get; set; } public char PlaceHolder { get; set; } public bool SaveLiteral { get; set; } public bool ShowPlaceHolders { get; set; }
  public string EditMask { get { return editMask; } set { editMask = value; var h = Changed; if (h != null) h(this, EventArgs.Empty); } }
  public MaskType MaskType { get; set; } public bool UseMaskAsDisplayFormat { get; set; } public AutoCompleteType AutoComplete { get; set; }
  internal event EventHandler Changed;
 }
 public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
 public enum AutoCompleteType { Default, None, Strong, Optimistic }
}
