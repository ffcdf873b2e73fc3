/*
 * A dialog that edits one grid view's row height and its automatic row-height option. Editors are
 * filled from the grid on load and after each mouse-up on the grid, and user edits are written
 * back to the grid. The updateCounter field marks refreshes, so values set by the code are not
 * echoed back to the grid.
 */
#nullable disable
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

#nullable enable
namespace Polenter.DesktopReminder.Design.TaskList;

public class CustomizeRowsXtraForm : DevExpress.XtraEditors.XtraForm
{
  private static CustomizeRowsXtraForm instance;
  private readonly GridView gridView;
  /// <summary>
  /// Nonzero only while UpdateEditorValues runs; the change handlers check it before writing to the
  /// grid.
  /// </summary>
  private int updateCounter;
  private IContainer components;
  private LayoutControl layoutControl;
  private LayoutControlGroup layoutControlGroup;
  private LayoutControlItem rowHeightLayoutItem;
  private DevExpress.XtraEditors.CheckEdit autoHeightCheckEdit;
  private LayoutControlItem autoHeightLayoutItem;
  private EmptySpaceItem bottomEmptySpaceItem;
  private EmptySpaceItem rightEmptySpaceItem;
  private DevExpress.XtraEditors.SpinEdit rowHeightSpinEdit;

  public CustomizeRowsXtraForm(GridView view, Control owner)
  {
    this.gridView = view;
    this.InitializeComponent();
    this.CenterOnParentForm(owner);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void CenterOnParentForm(Control c)
  {
    Form parent = c.FindForm();
    // Offsets by half the size difference: a 300x150 form over an 800x600 parent lands 250 right
    // and 225 down from the parent's corner.
    Size size = parent.Size - this.Size;
    Size offset = new Size(size.Width / 2, size.Height / 2);
    this.Location = parent.Location + offset;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void RefreshEditors()
  {
    this.UpdateEditorValues();
    this.UpdateSpinEditEnabled();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    this.UpdateEditorValues();
    // Subscribing after the first fill keeps the initial values from firing write-back handlers.
    this.SubscribeEvents();
    this.UpdateSpinEditEnabled();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected override void OnClosed(EventArgs e)
  {
    this.UnsubscribeEvents();
    base.OnClosed(e);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void UpdateEditorValues()
  {
    ++this.updateCounter;
    try
    {
      this.autoHeightCheckEdit.Checked = this.gridView.OptionsView.RowAutoHeight;
      // A row height outside the bounds is only clamped in the editor: 120 shows as 100, and the
      // grid keeps 120 because the counter is raised.
      this.rowHeightSpinEdit.Value = (Decimal) this.gridView.RowHeight;
      if (this.rowHeightSpinEdit.Value < new Decimal(RowHeightBounds.MinHeight))
        this.rowHeightSpinEdit.Value = new Decimal(RowHeightBounds.MinHeight);
      if (this.rowHeightSpinEdit.Value > new Decimal(RowHeightBounds.MaxHeight))
        this.rowHeightSpinEdit.Value = new Decimal(RowHeightBounds.MaxHeight);
    }
    finally
    {
      --this.updateCounter;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void UpdateSpinEditEnabled()
  {
    // A fixed height can only be typed while automatic height is off.
    this.rowHeightSpinEdit.Enabled = !this.gridView.OptionsView.RowAutoHeight;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void SubscribeEvents()
  {
    this.rowHeightSpinEdit.ValueChanged += new EventHandler(this.RowHeightSpinEdit_ValueChanged);
    this.autoHeightCheckEdit.CheckedChanged += new EventHandler(this.AutoHeightCheckEdit_CheckedChanged);
    // Mouse-ups on the grid pull any changes made there back into the editors.
    this.gridView.MouseUp += new MouseEventHandler(this.GridView_MouseUp);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void UnsubscribeEvents() => this.gridView.MouseUp -= new MouseEventHandler(this.GridView_MouseUp);

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void GridView_MouseUp(object c, MouseEventArgs e)
  {
    this.UpdateEditorValues();
    this.UpdateSpinEditEnabled();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void RowHeightSpinEdit_ValueChanged(object c, EventArgs e)
  {
    // Values set while the editors are being refreshed from the grid are not written back.
    if (this.updateCounter == 0)
      this.gridView.RowHeight = Convert.ToInt32(this.rowHeightSpinEdit.Value);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void AutoHeightCheckEdit_CheckedChanged(object c, EventArgs e)
  {
    // The grid flag is flipped rather than copied from Checked, then the editors are re-read from
    // the grid so both stay in step.
    if (this.updateCounter == 0)
      this.gridView.OptionsView.RowAutoHeight = !this.gridView.OptionsView.RowAutoHeight;
    this.UpdateEditorValues();
    this.UpdateSpinEditEnabled();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void InitializeComponent()
  {
    ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (CustomizeRowsXtraForm));
    this.layoutControl = new LayoutControl();
    this.layoutControlGroup = new LayoutControlGroup();
    this.rowHeightLayoutItem = new LayoutControlItem();
    this.autoHeightCheckEdit = new DevExpress.XtraEditors.CheckEdit();
    this.autoHeightLayoutItem = new LayoutControlItem();
    this.bottomEmptySpaceItem = new EmptySpaceItem();
    this.rightEmptySpaceItem = new EmptySpaceItem();
    this.rowHeightSpinEdit = new DevExpress.XtraEditors.SpinEdit();
    ((ISupportInitialize) this.layoutControl).BeginInit();
    this.layoutControl.SuspendLayout();
    ((ISupportInitialize) this.layoutControlGroup).BeginInit();
    ((ISupportInitialize) this.rowHeightLayoutItem).BeginInit();
    ((ISupportInitialize) this.autoHeightCheckEdit.Properties).BeginInit();
    ((ISupportInitialize) this.autoHeightLayoutItem).BeginInit();
    ((ISupportInitialize) this.bottomEmptySpaceItem).BeginInit();
    ((ISupportInitialize) this.rightEmptySpaceItem).BeginInit();
    ((ISupportInitialize) this.rowHeightSpinEdit.Properties).BeginInit();
    this.SuspendLayout();
    this.layoutControl.Controls.Add((Control) this.autoHeightCheckEdit);
    this.layoutControl.Controls.Add((Control) this.rowHeightSpinEdit);
    componentResourceManager.ApplyResources((object) this.layoutControl, "ke …٬Τ");
    this.layoutControl.Name = "ke …٬Τ";
    this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(1364, 313, 250, 350));
    this.layoutControl.Root = this.layoutControlGroup;
    componentResourceManager.ApplyResources((object) this.layoutControlGroup, "ke …ྜྷକḹ");
    this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
    this.layoutControlGroup.GroupBordersVisible = false;
    this.layoutControlGroup.Items.AddRange(new BaseLayoutItem[4]
    {
      (BaseLayoutItem) this.rowHeightLayoutItem,
      (BaseLayoutItem) this.autoHeightLayoutItem,
      (BaseLayoutItem) this.bottomEmptySpaceItem,
      (BaseLayoutItem) this.rightEmptySpaceItem
    });
    this.layoutControlGroup.Location = new Point(0, 0);
    this.layoutControlGroup.Name = "root";
    this.layoutControlGroup.Size = new Size(298, 114);
    this.layoutControlGroup.TextVisible = false;
    this.rowHeightLayoutItem.Control = (Control) this.rowHeightSpinEdit;
    componentResourceManager.ApplyResources((object) this.rowHeightLayoutItem, Resources3.StringTable.MdSjGGxXpi(2936));
    this.rowHeightLayoutItem.Location = new Point(0, 37);
    this.rowHeightLayoutItem.MinSize = new Size(50, 25);
    this.rowHeightLayoutItem.Name = Resources3.StringTable.MdSjGGxXpi(2936);
    this.rowHeightLayoutItem.Size = new Size(139, 25);
    this.rowHeightLayoutItem.SizeConstraintsType = SizeConstraintsType.Custom;
    this.rowHeightLayoutItem.TextSize = new Size(35, 13);
    componentResourceManager.ApplyResources((object) this.autoHeightCheckEdit, "ke …٢Ҽ");
    this.autoHeightCheckEdit.Name = "ke …٢Ҽ";
    this.autoHeightCheckEdit.Properties.Caption = componentResourceManager.GetString(Resources3.StringTable.MdSjGGxXpi(2944));
    this.autoHeightCheckEdit.StyleController = (DevExpress.XtraEditors.IStyleController) this.layoutControl;
    this.autoHeightLayoutItem.Control = (Control) this.autoHeightCheckEdit;
    componentResourceManager.ApplyResources((object) this.autoHeightLayoutItem, Resources3.StringTable.MdSjGGxXpi(2948));
    this.autoHeightLayoutItem.Location = new Point(0, 0);
    this.autoHeightLayoutItem.MaxSize = new Size(0, 37);
    this.autoHeightLayoutItem.MinSize = new Size(103, 37);
    this.autoHeightLayoutItem.Name = Resources3.StringTable.MdSjGGxXpi(2948);
    this.autoHeightLayoutItem.Size = new Size(278, 37);
    this.autoHeightLayoutItem.SizeConstraintsType = SizeConstraintsType.Custom;
    this.autoHeightLayoutItem.TextSize = new Size(0, 0);
    this.autoHeightLayoutItem.TextToControlDistance = 0;
    this.autoHeightLayoutItem.TextVisible = false;
    this.bottomEmptySpaceItem.AllowHotTrack = false;
    componentResourceManager.ApplyResources((object) this.bottomEmptySpaceItem, Resources3.StringTable.MdSjGGxXpi(360));
    this.bottomEmptySpaceItem.Location = new Point(0, 62);
    this.bottomEmptySpaceItem.Name = Resources3.StringTable.MdSjGGxXpi(360);
    this.bottomEmptySpaceItem.Size = new Size(278, 32);
    this.bottomEmptySpaceItem.TextSize = new Size(0, 0);
    this.rightEmptySpaceItem.AllowHotTrack = false;
    componentResourceManager.ApplyResources((object) this.rightEmptySpaceItem, "ke …Ҳк");
    this.rightEmptySpaceItem.Location = new Point(139, 37);
    this.rightEmptySpaceItem.Name = "ke …Ҳк";
    this.rightEmptySpaceItem.Size = new Size(139, 25);
    this.rightEmptySpaceItem.TextSize = new Size(0, 0);
    componentResourceManager.ApplyResources((object) this.rowHeightSpinEdit, "ke …Ғ٥");
    this.rowHeightSpinEdit.Name = "ke …Ғ٥";
    this.rowHeightSpinEdit.Properties.Buttons.AddRange(new EditorButton[1]
    {
      new EditorButton((ButtonPredefines) componentResourceManager.GetObject(Resources3.StringTable.MdSjGGxXpi(2956)))
    });
    this.rowHeightSpinEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
    this.rowHeightSpinEdit.Properties.Increment = new Decimal(new int[4]
    {
      10,
      0,
      0,
      0
    });
    this.rowHeightSpinEdit.Properties.Mask.MaskType = (MaskType) componentResourceManager.GetObject(Resources3.StringTable.MdSjGGxXpi(2960));
    this.rowHeightSpinEdit.Properties.MaxValue = new Decimal(new int[4]
    {
      100,
      0,
      0,
      0
    });
    this.rowHeightSpinEdit.StyleController = (DevExpress.XtraEditors.IStyleController) this.layoutControl;
    componentResourceManager.ApplyResources((object) this, Resources3.StringTable.MdSjGGxXpi(48));
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add((Control) this.layoutControl);
    this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
    this.Name = Resources3.StringTable.MdSjGGxXpi(2964);
    ((ISupportInitialize) this.layoutControl).EndInit();
    this.layoutControl.ResumeLayout(false);
    ((ISupportInitialize) this.layoutControlGroup).EndInit();
    ((ISupportInitialize) this.rowHeightLayoutItem).EndInit();
    ((ISupportInitialize) this.autoHeightCheckEdit.Properties).EndInit();
    ((ISupportInitialize) this.autoHeightLayoutItem).EndInit();
    ((ISupportInitialize) this.bottomEmptySpaceItem).EndInit();
    ((ISupportInitialize) this.rightEmptySpaceItem).EndInit();
    ((ISupportInitialize) this.rowHeightSpinEdit.Properties).EndInit();
    this.ResumeLayout(false);
  }

  /// <summary>
  /// The upper bound matches the spin editor's MaxValue of 100.
  /// </summary>
  private static class RowHeightBounds
  {
    public const int MinHeight = 0;
    public const int MaxHeight = 100;
  }
}
