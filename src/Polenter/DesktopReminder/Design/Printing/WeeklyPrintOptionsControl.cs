/*
 * Lets the user edit a WeeklyPrintStyle and rebuilds the print preview after each edit. The
 * constructor stores the style and the printable link, then builds the child editors. When the
 * control loads at runtime, it fills the editors from the style, then attaches the change
 * handlers, then sets which editors are enabled. Each handler copies one editor's value into the
 * style and calls CreateDocument on the link. The editors are filled before the handlers are
 * attached, so filling them does not write back to the style or rebuild the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraScheduler.Printing;

namespace Polenter.DesktopReminder.Design.Printing
{
    public class WeeklyPrintOptionsControl : DevExpress.XtraEditors.XtraUserControl, IPrintOptionsView
    {
        /// <summary>
        /// The link whose CreateDocument regenerates the printed output after every option change.
        /// </summary>
        private readonly DevExpress.XtraPrinting.PrintableComponentLink _printableComponentLink;
        private readonly DevExpress.XtraScheduler.SchedulerControl _schedulerControl;
        /// <summary>
        /// The model these editors change in place, with no copy.
        /// </summary>
        private readonly WeeklyPrintStyle _weeklyPrintStyle;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraEditors.ImageComboBoxEdit layoutTypeImageComboBox;
        private Polenter.DesktopReminder.Design.Printing.Controls.TimeIntervalControl timeInterval;
        private DevExpress.XtraLayout.LayoutControlGroup rootLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem timeIntervalLayoutItem;
        private DevExpress.XtraLayout.LayoutControlGroup optionsLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutTypeLayoutItem;
        private DevExpress.XtraEditors.CheckEdit weekendsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit arrangeDaysCheckEdit;
        private DevExpress.XtraLayout.LayoutControlItem arrangeDaysLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem weekendsLayoutItem;
        private Polenter.DesktopReminder.Design.Printing.Controls.PrintStyleControl printStyleControl;
        private DevExpress.XtraLayout.LayoutControlGroup printStyleLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem printStyleLayoutItem;

        /// <summary>
        /// InitializeComponent must run first, because it creates printStyleControl, which
        /// Initialize is then called on.
        /// </summary>
        public WeeklyPrintOptionsControl(DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink,
            DevExpress.XtraScheduler.SchedulerControl schedulerControl, WeeklyPrintStyle weeklyPrintStyle)
        {
            _printableComponentLink = printableComponentLink;
            _schedulerControl = schedulerControl;
            _weeklyPrintStyle = weeklyPrintStyle;
            InitializeComponent();
            printStyleControl.Initialize(_weeklyPrintStyle, _printableComponentLink);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, the style may not be usable, so no editors are filled and no
            // handlers are attached.
            if (DesignMode)
            {
                return;
            }

            // Filling the editors before attaching the handlers keeps the initial values from
            // triggering style writes or document rebuilds.
            PopulateWidgetsFromModel();
            HookUpWidgets();
            SetEnabledState();
        }

        private void HookUpWidgets()
        {
            layoutTypeImageComboBox.EditValueChanging += layoutTypeImageComboBox_EditValueChanging;
            timeInterval.StartChanged += timeInterval_StartChanged;
            timeInterval.EndChanged += timeInterval_EndChanged;
            weekendsCheckEdit.CheckedChanged += weekendsCheckEdit_CheckedChanged;
            arrangeDaysCheckEdit.CheckedChanged += arrangeDaysCheckEdit_CheckedChanged;
        }

        private void weekendsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            _weeklyPrintStyle.PrintWeekends = weekendsCheckEdit.Checked;
            _printableComponentLink.CreateDocument();
        }

        void arrangeDaysCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // A checked box maps to FixedDayCount and an unchecked box to DayOfWeek, which is the
            // same mapping PopulateWidgetsFromModel reads back.
            _weeklyPrintStyle.ArrangeDays = arrangeDaysCheckEdit.Checked ? ArrangeDaysKind.FixedDayCount : ArrangeDaysKind.DayOfWeek;
            // The editors' enabled state is refreshed before the document is rebuilt, because the
            // time range and weekend options apply only to FixedDayCount.
            SetEnabledState();
            _printableComponentLink.CreateDocument();
        }

        void timeInterval_EndChanged(object sender, EventArgs e)
        {
            _weeklyPrintStyle.PrintTime.End = timeInterval.End;
            _printableComponentLink.CreateDocument();
        }

        void timeInterval_StartChanged(object sender, EventArgs e)
        {
            _weeklyPrintStyle.PrintTime.Start = timeInterval.Start;
            _printableComponentLink.CreateDocument();
        }

        /// <summary>
        /// This handles the Changing event, so it reads e.NewValue, the incoming value, rather than
        /// EditValue, which still holds the old one.
        /// </summary>
        private void layoutTypeImageComboBox_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Assumes the combo items carry boolean values: true stands for TwoPages and false for
            // OnePage, matching the mapping used when the editors are filled.
            if ((bool)e.NewValue)
                _weeklyPrintStyle.Layout = PageLayout.TwoPages;
            else
                _weeklyPrintStyle.Layout = PageLayout.OnePage;

            _printableComponentLink.CreateDocument();
        }

        private void PopulateWidgetsFromModel()
        {
            timeInterval.End = _weeklyPrintStyle.PrintTime.End;
            layoutTypeImageComboBox.EditValue = _weeklyPrintStyle.Layout == PageLayout.TwoPages;
            weekendsCheckEdit.Checked = _weeklyPrintStyle.PrintWeekends;
            timeInterval.Start = _weeklyPrintStyle.PrintTime.Start;
            PopulateArrangeDaysFromModel(_weeklyPrintStyle.ArrangeDays == ArrangeDaysKind.FixedDayCount);
        }

        private void PopulateArrangeDaysFromModel(bool model)
        {
            arrangeDaysCheckEdit.Checked = model;
            SetEnabledState();
        }

        /// <summary>
        /// Both editors are enabled only under FixedDayCount. For example, with DayOfWeek both
        /// become disabled, although the values already stored in the style are left unchanged.
        /// </summary>
        private void SetEnabledState()
        {
            timeInterval.Enabled = _weeklyPrintStyle.ArrangeDays == ArrangeDaysKind.FixedDayCount;
            weekendsCheckEdit.Enabled = _weeklyPrintStyle.ArrangeDays == ArrangeDaysKind.FixedDayCount;
        }

        protected override void Dispose(bool disposing)
        {
            // components is only created if the designer added container components, so it can be
            // null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Names and localized properties are looked up through string-table entries. The layout
        /// items stack vertically, so each Location.Y equals the previous item's Y plus its height:
        /// 0+24=24, 24+43=67, and 67+55=122.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WeeklyPrintOptionsControl));
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            printStyleControl = new Polenter.DesktopReminder.Design.Printing.Controls.PrintStyleControl();
            weekendsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            arrangeDaysCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            layoutTypeImageComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            timeInterval = new Polenter.DesktopReminder.Design.Printing.Controls.TimeIntervalControl();
            rootLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            optionsLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutTypeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            arrangeDaysLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            timeIntervalLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            weekendsLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            printStyleLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            printStyleLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)weekendsCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)arrangeDaysCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutTypeImageComboBox.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rootLayoutGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)optionsLayoutGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutTypeLayoutItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)arrangeDaysLayoutItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)timeIntervalLayoutItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)weekendsLayoutItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)printStyleLayoutGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)printStyleLayoutItem).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            resources.ApplyResources(layoutControl, Resources3.StringTable.DecodeString(88));
            layoutControl.Controls.Add(printStyleControl);
            layoutControl.Controls.Add(weekendsCheckEdit);
            layoutControl.Controls.Add(arrangeDaysCheckEdit);
            layoutControl.Controls.Add(layoutTypeImageComboBox);
            layoutControl.Controls.Add(timeInterval);
            layoutControl.Name = Resources3.StringTable.DecodeString(88);
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(703, 192, 250, 350);
            layoutControl.Root = rootLayoutGroup;
            // 
            // printStyleControl
            // 
            resources.ApplyResources(printStyleControl, Resources3.StringTable.DecodeString(7064));
            printStyleControl.Name = Resources3.StringTable.DecodeString(7064);
            // 
            // weekendsCheckEdit
            // 
            resources.ApplyResources(weekendsCheckEdit, Resources3.StringTable.DecodeString(7160));
            weekendsCheckEdit.Name = Resources3.StringTable.DecodeString(7160);
            weekendsCheckEdit.Properties.AccessibleDescription = resources.GetString(Resources3.StringTable.DecodeString(7164));
            weekendsCheckEdit.Properties.AccessibleName = resources.GetString(Resources3.StringTable.DecodeString(7168));
            weekendsCheckEdit.Properties.AutoHeight = (bool)resources.GetObject(Resources3.StringTable.DecodeString(7172));
            weekendsCheckEdit.Properties.Caption = resources.GetString(Resources3.StringTable.DecodeString(7176));
            weekendsCheckEdit.Properties.DisplayValueChecked = resources.GetString(Resources3.StringTable.DecodeString(7180));
            weekendsCheckEdit.Properties.DisplayValueGrayed = resources.GetString(Resources3.StringTable.DecodeString(7184));
            weekendsCheckEdit.Properties.DisplayValueUnchecked = resources.GetString(Resources3.StringTable.DecodeString(7188));
            weekendsCheckEdit.StyleController = layoutControl;
            // 
            // arrangeDaysCheckEdit
            // 
            resources.ApplyResources(arrangeDaysCheckEdit, Resources3.StringTable.DecodeString(7844));
            arrangeDaysCheckEdit.Name = Resources3.StringTable.DecodeString(7844);
            arrangeDaysCheckEdit.Properties.AccessibleDescription = resources.GetString(Resources3.StringTable.DecodeString(7848));
            arrangeDaysCheckEdit.Properties.AccessibleName = resources.GetString(Resources3.StringTable.DecodeString(7852));
            arrangeDaysCheckEdit.Properties.AutoHeight = (bool)resources.GetObject(Resources3.StringTable.DecodeString(7856));
            arrangeDaysCheckEdit.Properties.Caption = resources.GetString(Resources3.StringTable.DecodeString(7860));
            arrangeDaysCheckEdit.Properties.DisplayValueChecked = resources.GetString(Resources3.StringTable.DecodeString(7864));
            arrangeDaysCheckEdit.Properties.DisplayValueGrayed = resources.GetString(Resources3.StringTable.DecodeString(7868));
            arrangeDaysCheckEdit.Properties.DisplayValueUnchecked = resources.GetString(Resources3.StringTable.DecodeString(7872));
            arrangeDaysCheckEdit.StyleController = layoutControl;
            // 
            // layoutTypeImageComboBox
            // 
            resources.ApplyResources(layoutTypeImageComboBox, Resources3.StringTable.DecodeString(7192));
            layoutTypeImageComboBox.Name = Resources3.StringTable.DecodeString(7192);
            layoutTypeImageComboBox.Properties.AccessibleDescription = resources.GetString(Resources3.StringTable.DecodeString(7196));
            layoutTypeImageComboBox.Properties.AccessibleName = resources.GetString(Resources3.StringTable.DecodeString(7200));
            layoutTypeImageComboBox.Properties.AutoHeight = (bool)resources.GetObject(Resources3.StringTable.DecodeString(7204));
            layoutTypeImageComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject(Resources3.StringTable.DecodeString(7208)))
            });
            layoutTypeImageComboBox.Properties.GlyphAlignment = (DevExpress.Utils.HorzAlignment)resources.GetObject(Resources3.StringTable.DecodeString(7212));
            layoutTypeImageComboBox.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
            {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString(Resources3.StringTable.DecodeString(7216)), resources.GetObject(Resources3.StringTable.DecodeString(7220)), (int)resources.GetObject(Resources3.StringTable.DecodeString(7224))),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString(Resources3.StringTable.DecodeString(7228)), resources.GetObject(Resources3.StringTable.DecodeString(7232)), (int)resources.GetObject(Resources3.StringTable.DecodeString(7236)))
            });
            layoutTypeImageComboBox.Properties.NullValuePrompt = resources.GetString(Resources3.StringTable.DecodeString(7240));
            layoutTypeImageComboBox.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject(Resources3.StringTable.DecodeString(7244));
            layoutTypeImageComboBox.StyleController = layoutControl;
            // 
            // timeInterval
            // 
            resources.ApplyResources(timeInterval, Resources3.StringTable.DecodeString(7876));
            timeInterval.End = TimeSpan.Parse(Resources3.StringTable.DecodeString(7072));
            timeInterval.Name = Resources3.StringTable.DecodeString(7876);
            timeInterval.Start = TimeSpan.Parse(Resources3.StringTable.DecodeString(7072));
            // 
            // rootLayoutGroup
            // 
            resources.ApplyResources(rootLayoutGroup, Resources3.StringTable.DecodeString(96));
            rootLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            rootLayoutGroup.GroupBordersVisible = false;
            rootLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { optionsLayoutGroup, printStyleLayoutGroup });
            rootLayoutGroup.Location = new Point(0, 0);
            rootLayoutGroup.Name = Resources3.StringTable.DecodeString(348);
            rootLayoutGroup.Size = new Size(293, 378);
            rootLayoutGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            rootLayoutGroup.TextVisible = false;
            // 
            // optionsLayoutGroup
            // 
            resources.ApplyResources(optionsLayoutGroup, Resources3.StringTable.DecodeString(7476));
            optionsLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutTypeLayoutItem, arrangeDaysLayoutItem, timeIntervalLayoutItem, weekendsLayoutItem });
            optionsLayoutGroup.Location = new Point(0, 0);
            optionsLayoutGroup.Name = Resources3.StringTable.DecodeString(7476);
            optionsLayoutGroup.Size = new Size(273, 189);
            // 
            // layoutTypeLayoutItem
            // 
            layoutTypeLayoutItem.Control = layoutTypeImageComboBox;
            resources.ApplyResources(layoutTypeLayoutItem, Resources3.StringTable.DecodeString(7480));
            layoutTypeLayoutItem.Location = new Point(0, 0);
            layoutTypeLayoutItem.Name = Resources3.StringTable.DecodeString(7480);
            layoutTypeLayoutItem.Size = new Size(249, 24);
            layoutTypeLayoutItem.TextSize = new Size(0, 0);
            layoutTypeLayoutItem.TextToControlDistance = 0;
            layoutTypeLayoutItem.TextVisible = false;
            // 
            // arrangeDaysLayoutItem
            // 
            arrangeDaysLayoutItem.Control = arrangeDaysCheckEdit;
            resources.ApplyResources(arrangeDaysLayoutItem, Resources3.StringTable.DecodeString(7880));
            arrangeDaysLayoutItem.Location = new Point(0, 24);
            arrangeDaysLayoutItem.Name = Resources3.StringTable.DecodeString(7880);
            arrangeDaysLayoutItem.Size = new Size(249, 43);
            arrangeDaysLayoutItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 20, 0);
            arrangeDaysLayoutItem.TextSize = new Size(0, 0);
            arrangeDaysLayoutItem.TextToControlDistance = 0;
            arrangeDaysLayoutItem.TextVisible = false;
            // 
            // timeIntervalLayoutItem
            // 
            timeIntervalLayoutItem.Control = timeInterval;
            resources.ApplyResources(timeIntervalLayoutItem, Resources3.StringTable.DecodeString(7884));
            timeIntervalLayoutItem.Location = new Point(0, 67);
            timeIntervalLayoutItem.MaxSize = new Size(0, 55);
            timeIntervalLayoutItem.MinSize = new Size(104, 55);
            timeIntervalLayoutItem.Name = Resources3.StringTable.DecodeString(7884);
            timeIntervalLayoutItem.Size = new Size(249, 55);
            timeIntervalLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            timeIntervalLayoutItem.TextSize = new Size(0, 0);
            timeIntervalLayoutItem.TextToControlDistance = 0;
            timeIntervalLayoutItem.TextVisible = false;
            // 
            // weekendsLayoutItem
            // 
            weekendsLayoutItem.Control = weekendsCheckEdit;
            resources.ApplyResources(weekendsLayoutItem, Resources3.StringTable.DecodeString(7484));
            weekendsLayoutItem.Location = new Point(0, 122);
            weekendsLayoutItem.Name = Resources3.StringTable.DecodeString(7484);
            weekendsLayoutItem.Size = new Size(249, 23);
            weekendsLayoutItem.TextSize = new Size(0, 0);
            weekendsLayoutItem.TextToControlDistance = 0;
            weekendsLayoutItem.TextVisible = false;
            // 
            // printStyleLayoutGroup
            // 
            resources.ApplyResources(printStyleLayoutGroup, Resources3.StringTable.DecodeString(7084));
            printStyleLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { printStyleLayoutItem });
            printStyleLayoutGroup.Location = new Point(0, 189);
            printStyleLayoutGroup.Name = Resources3.StringTable.DecodeString(7084);
            printStyleLayoutGroup.Size = new Size(273, 169);
            // 
            // printStyleLayoutItem
            // 
            printStyleLayoutItem.Control = printStyleControl;
            resources.ApplyResources(printStyleLayoutItem, Resources3.StringTable.DecodeString(7088));
            printStyleLayoutItem.Location = new Point(0, 0);
            printStyleLayoutItem.Name = Resources3.StringTable.DecodeString(7088);
            printStyleLayoutItem.Size = new Size(249, 125);
            printStyleLayoutItem.TextSize = new Size(0, 0);
            printStyleLayoutItem.TextToControlDistance = 0;
            printStyleLayoutItem.TextVisible = false;
            // 
            // WeeklyPrintOptionsControl
            // 
            resources.ApplyResources(this, Resources3.StringTable.DecodeString(48));
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Name = Resources3.StringTable.DecodeString(7888);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)weekendsCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)arrangeDaysCheckEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutTypeImageComboBox.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)rootLayoutGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)optionsLayoutGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutTypeLayoutItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)arrangeDaysLayoutItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)timeIntervalLayoutItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)weekendsLayoutItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)printStyleLayoutGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)printStyleLayoutItem).EndInit();
            ResumeLayout(false);
        }
    }
}
