/*
 * Calendar options panel that edits two settings: the visible start time and the first day of the
 * week. LoadSettings reads the stored values and, on the first call only, fills the day combo and
 * wires its events. UpdateControlStates enables both editors only under a license and sets the
 * restart hint. SaveSettings writes both values back. The first day is compared against a static
 * value kept for the whole process, so the restart hint stays while the chosen day differs from
 * what was loaded first. LoadSettings must run before SaveSettings or HasChanges so the combo has
 * a selection.
 */
using System;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DateUtilities;
using Licensing4;
using StatusColors;
using TaskScheduling;

namespace Polenter.DesktopReminder.Design.Options
{
  public partial class CalendarOptionsXtraUserControl : DevExpress.XtraEditors.XtraUserControl
  {
    bool mInitialized;
    /// <summary>
    /// Shared by every instance. -1 means not read yet; after the first read it keeps the day the
    /// process started with.
    /// </summary>
    static int sMemorizedFirstDayOfWeek = -1; // memorized at the first time only

    public CalendarOptionsXtraUserControl()
    {
      InitializeComponent();
    }
    
    internal void LoadSettings()
    {
      timeEditVisibleTimeStart.Time = Properties.Settings.Default.VisibleTimeStart;
      
      // Runs after the time is set, so the time-edit handler attached on the first call does not
      // fire for the initial value.
      InitControls();
      UpdateControlStates();
    }

    /// <summary>
    /// Initializes the controls once.
    /// </summary>    
    void InitControls()
    {
      // Guard against filling the combo twice and attaching the handlers twice when settings are
      // loaded again.
      if (!mInitialized)
      {
        StatusColorProvider colorProvider = Polenter.Services.AppServices.Instance.GetService<StatusColorProvider>();
        // The hint caption uses the provider's back color as its text color.
        layoutControlItemProgramRestartRequiredHint.AppearanceItemCaption.ForeColor = colorProvider.GetBackColor();
        InitFirstDayOfWeek();
        InitEvents();
        mInitialized = true;
      }
    }

    /// <summary>
    /// Initializes the ComboBox containing day of the week names.
    /// </summary>    
    void InitFirstDayOfWeek()
    {
      int[] daysInChronologicalOrder;
      int current;
      string dayName;
      DayOfWeekItem item;

      // the first day of the week is taken from the settings only once
      if (sMemorizedFirstDayOfWeek == -1)
        sMemorizedFirstDayOfWeek = GetDayIndexFromSettings();

      daysInChronologicalOrder = new int[] { 0, 1, 2, 3, 4, 5, 6 };
      // The helper takes the seven indices and the memorized day, and its result sets the order of
      // the combo items.
      daysInChronologicalOrder = TaskScheduleHelpers.GetValuesBelow(daysInChronologicalOrder, sMemorizedFirstDayOfWeek);

      foreach (int day in daysInChronologicalOrder)
      {
        // each item contains:
        // the name for the user (different in different cultures)
        dayName = DateHelper.DayNameByIndex(day);
        // and the value 
        current = day;
        item = new DayOfWeekItem(current, dayName);
        comboBoxEditFirstDayOfWeek.Properties.Items.Add(item);
      }
      // Selects the item for the stored setting, not the memorized value; if no item matches, the
      // selection is null.
      comboBoxEditFirstDayOfWeek.SelectedItem = GetComboboxMappingItemFromValue(GetDayIndexFromSettings());
    }

    /// <summary>
    /// Linear search over the combo items; returns null when no item has the given value.
    /// </summary>
    DayOfWeekItem GetComboboxMappingItemFromValue(int value)
    {
      foreach (DayOfWeekItem current in comboBoxEditFirstDayOfWeek.Properties.Items)
      {
        DayOfWeekItem rightCurrent = current;
        if (current.DayValue == value)
          return rightCurrent;
      }
      return null;
    }

    static int GetDayIndexFromSettings()
    {
      int value = Polenter.DesktopReminder.Properties.Settings.Default.FirstDayOfWeek2;
      // 0 = Sunday ... 6= Saturday
      if ((value < 0) || (value > 6))
        return Tools.DateTimeTools.GetFirstDayOfWeekFromCurrentCulture();
      // if value is correct return value
      return value;
    }
    
    /// <summary>
    /// Initializes the events of controls.
    /// </summary>    
    void InitEvents()
    {
      comboBoxEditFirstDayOfWeek.EditValueChanged += new EventHandler(FirstDayOfWeek_EditValueChanged);
      // Changing the time only reveals the hint; the hint text itself is set in
      // UpdateControlStates.
      timeEditVisibleTimeStart.EditValueChanged += new System.EventHandler(layoutControlItemProgramRestartRequiredHint_EditValueChanged);
    }
    
    void FirstDayOfWeek_EditValueChanged(object sender, EventArgs e)
    {
      UpdateControlStates();
    }
    
    /// <summary>
    /// Updates the enabled state of the controls and the restart hint.
    /// </summary>    
    internal void UpdateControlStates()
    {
      timeEditVisibleTimeStart.Enabled = LicenseBase.Instance().IsLicensed();
      comboBoxEditFirstDayOfWeek.Enabled = LicenseBase.Instance().IsLicensed();
      // With no change, a placeholder text is assigned instead of an empty caption.
      layoutControlItemProgramRestartRequiredHint.Text = HasChanges() ? Properties.Resources.ProgramRestartRequiredToApplyNewSettings : "&&nbsp";
    }
    void layoutControlItemProgramRestartRequiredHint_EditValueChanged(object sender, EventArgs e)
    {
      // Shows the hint item whenever the time is edited, even if the text is still the
      // placeholder.
      layoutControlItemProgramRestartRequiredHint.Visibility = LayoutVisibility.Always;
    }
    internal void SaveSettings()
    {
      Properties.Settings.Default.VisibleTimeStart = timeEditVisibleTimeStart.Time;
      Properties.Settings.Default.FirstDayOfWeek2 = GetFirstDayOfWeek();
    }

    int GetFirstDayOfWeek()
    {
      DayOfWeekItem item = (DayOfWeekItem)comboBoxEditFirstDayOfWeek.SelectedItem;
      // Casts the selection, so the combo needs a selected item here.
      return item.DayValue;
    }

    internal bool HasChanges()
    {
      // Compares with the process-wide memorized day, not the saved setting. For example,
      // memorized 1 and selected 0 gives true; picking 1 again gives false.
      return (sMemorizedFirstDayOfWeek != GetFirstDayOfWeek());
    }

    private partial class DayOfWeekItem
    {
      string mDisplayName;
      int mDayValue;

      public DayOfWeekItem(int dayValue, string displayName)
      {
        mDayValue = dayValue;
        mDisplayName = displayName;
      }

      public string DisplayName
      {
        get { return mDisplayName; }
        set { mDisplayName = value; }
      }

      public int DayValue
      {
        get { return mDayValue; }
        set { mDayValue = value; }
      }

      public override string ToString()
      {
        // Supplies the localized day name as the text the combo shows for this item.
        return DisplayName;
      }
    }
    
    #region Disposing
    /// <summary>
    /// Disposes the designer component container, if one exists, before the base control cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
    
    #region Designer
    /// <summary>
    /// Designer-generated layout; captions, masks and sizes are mostly read from the localized
    /// resources.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarOptionsXtraUserControl));
      this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
      this.comboBoxEditFirstDayOfWeek = new DevExpress.XtraEditors.ComboBoxEdit();
      this.timeEditVisibleTimeStart = new DevExpress.XtraEditors.TimeEdit();
      this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemVisibleTimeStart = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItemMask = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlItemProgramRestartRequiredHint = new DevExpress.XtraLayout.SimpleLabelItem();
      this.layoutControlItemFirstDayOfWeek = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItemInfo = new DevExpress.XtraLayout.EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
      this.layoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFirstDayOfWeek.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timeEditVisibleTimeStart.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVisibleTimeStart)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemMask)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProgramRestartRequiredHint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFirstDayOfWeek)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemInfo)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl
      // 
      this.layoutControl.AllowCustomizationMenu = false;
      this.layoutControl.Controls.Add(this.comboBoxEditFirstDayOfWeek);
      this.layoutControl.Controls.Add(this.timeEditVisibleTimeStart);
      resources.ApplyResources(this.layoutControl, "layoutControl");
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(754, 35, 250, 350);
      this.layoutControl.Root = this.layoutControlGroup;
      // 
      // comboBoxEditFirstDayOfWeek
      // 
      resources.ApplyResources(this.comboBoxEditFirstDayOfWeek, "comboBoxEditFirstDayOfWeek");
      this.comboBoxEditFirstDayOfWeek.Name = "comboBoxEditFirstDayOfWeek";
      this.comboBoxEditFirstDayOfWeek.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditFirstDayOfWeek.Properties.Buttons"))))});
      this.comboBoxEditFirstDayOfWeek.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.comboBoxEditFirstDayOfWeek.StyleController = this.layoutControl;
      // 
      // timeEditVisibleTimeStart
      // 
      resources.ApplyResources(this.timeEditVisibleTimeStart, "timeEditVisibleTimeStart");
      this.timeEditVisibleTimeStart.Name = "timeEditVisibleTimeStart";
      this.timeEditVisibleTimeStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
      this.timeEditVisibleTimeStart.Properties.Mask.EditMask = resources.GetString("timeEditVisibleTimeStart.Properties.Mask.EditMask");
      this.timeEditVisibleTimeStart.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("timeEditVisibleTimeStart.Properties.Mask.UseMaskAsDisplayFormat")));
      this.timeEditVisibleTimeStart.StyleController = this.layoutControl;
      // 
      // layoutControlGroup
      // 
      resources.ApplyResources(this.layoutControlGroup, "layoutControlGroup");
      this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup.GroupBordersVisible = false;
      this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
      this.layoutControlItemVisibleTimeStart,
      this.emptySpaceItemMask,
      this.layoutControlItemProgramRestartRequiredHint,
      this.layoutControlItemFirstDayOfWeek,
      this.emptySpaceItemInfo});
      this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup.Name = "Root";
      this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup.Size = new System.Drawing.Size(318, 223);
      this.layoutControlGroup.TextVisible = false;
      // 
      // layoutControlItemVisibleTimeStart
      // 
      this.layoutControlItemVisibleTimeStart.Control = this.timeEditVisibleTimeStart;
      resources.ApplyResources(this.layoutControlItemVisibleTimeStart, "layoutControlItemVisibleTimeStart");
      this.layoutControlItemVisibleTimeStart.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemVisibleTimeStart.Name = "layoutControlItemVisibleTimeStart";
      this.layoutControlItemVisibleTimeStart.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
      this.layoutControlItemVisibleTimeStart.Size = new System.Drawing.Size(219, 44);
      this.layoutControlItemVisibleTimeStart.TextSize = new System.Drawing.Size(87, 13);
      // 
      // emptySpaceItemMask
      // 
      this.emptySpaceItemMask.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItemMask, "emptySpaceItemMask");
      this.emptySpaceItemMask.Location = new System.Drawing.Point(0, 185);
      this.emptySpaceItemMask.Name = "emptySpaceItemMask";
      this.emptySpaceItemMask.Size = new System.Drawing.Size(318, 38);
      this.emptySpaceItemMask.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlItemProgramRestartRequiredHint
      // 
      this.layoutControlItemProgramRestartRequiredHint.AllowHotTrack = false;
      resources.ApplyResources(this.layoutControlItemProgramRestartRequiredHint, "layoutControlItemProgramRestartRequiredHint");
      this.layoutControlItemProgramRestartRequiredHint.Location = new System.Drawing.Point(0, 88);
      this.layoutControlItemProgramRestartRequiredHint.Name = "layoutControlItemProgramRestartRequiredHint";
      this.layoutControlItemProgramRestartRequiredHint.Size = new System.Drawing.Size(318, 97);
      this.layoutControlItemProgramRestartRequiredHint.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 80, 0);
      this.layoutControlItemProgramRestartRequiredHint.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
      this.layoutControlItemProgramRestartRequiredHint.TextSize = new System.Drawing.Size(164, 13);
      // 
      // layoutControlItemFirstDayOfWeek
      // 
      this.layoutControlItemFirstDayOfWeek.Control = this.comboBoxEditFirstDayOfWeek;
      resources.ApplyResources(this.layoutControlItemFirstDayOfWeek, "layoutControlItemFirstDayOfWeek");
      this.layoutControlItemFirstDayOfWeek.Location = new System.Drawing.Point(0, 44);
      this.layoutControlItemFirstDayOfWeek.Name = "layoutControlItemFirstDayOfWeek";
      this.layoutControlItemFirstDayOfWeek.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
      this.layoutControlItemFirstDayOfWeek.Size = new System.Drawing.Size(219, 44);
      this.layoutControlItemFirstDayOfWeek.TextSize = new System.Drawing.Size(87, 13);
      // 
      // emptySpaceItemInfo
      // 
      this.emptySpaceItemInfo.AllowHotTrack = false;
      resources.ApplyResources(this.emptySpaceItemInfo, "emptySpaceItemInfo");
      this.emptySpaceItemInfo.Location = new System.Drawing.Point(219, 0);
      this.emptySpaceItemInfo.Name = "emptySpaceItemInfo";
      this.emptySpaceItemInfo.Size = new System.Drawing.Size(99, 88);
      this.emptySpaceItemInfo.TextSize = new System.Drawing.Size(0, 0);
      // 
      // CalendarOptionsXtraUserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl);
      this.Name = "CalendarOptionsXtraUserControl";
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
      this.layoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFirstDayOfWeek.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timeEditVisibleTimeStart.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVisibleTimeStart)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemMask)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemProgramRestartRequiredHint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFirstDayOfWeek)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemInfo)).EndInit();
      this.ResumeLayout(false);

    }
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
    private DevExpress.XtraEditors.TimeEdit timeEditVisibleTimeStart;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVisibleTimeStart;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemMask;
    private DevExpress.XtraLayout.SimpleLabelItem layoutControlItemProgramRestartRequiredHint;
    #endregion
    
    #region Designer (9)
    private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditFirstDayOfWeek;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFirstDayOfWeek;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemInfo;
    #endregion
  }
}
