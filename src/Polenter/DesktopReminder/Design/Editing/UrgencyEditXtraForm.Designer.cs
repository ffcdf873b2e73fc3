namespace Polenter.DesktopReminder.Design.Editing
{
    partial class UrgencyEditXtraForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UrgencyEditXtraForm));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.urgencyUnitComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.timeEditCount = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.okButtonLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelButtonLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.timeEditCountLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.urgencyUnitLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.descriptionLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
            this.errorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.urgencyUnitComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButtonLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditCountLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.urgencyUnitLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomizationMenu = false;
            this.layoutControl.Controls.Add(this.urgencyUnitComboBox);
            this.layoutControl.Controls.Add(this.timeEditCount);
            this.layoutControl.Controls.Add(this.cancelButton);
            this.layoutControl.Controls.Add(this.okButton);
            resources.ApplyResources(this.layoutControl, Resources3.StringTable.DecodeString(88));
            this.layoutControl.Name = Resources3.StringTable.DecodeString(88);
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(841, 108, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup;
            // 
            // urgencyUnitComboBox
            // 
            resources.ApplyResources(this.urgencyUnitComboBox, Resources3.StringTable.DecodeString(2460));
            this.urgencyUnitComboBox.Name = Resources3.StringTable.DecodeString(2460);
            this.urgencyUnitComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(Resources3.StringTable.DecodeString(2464)))))});
            this.urgencyUnitComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString(Resources3.StringTable.DecodeString(2468)),
            resources.GetString(Resources3.StringTable.DecodeString(2472)),
            resources.GetString(Resources3.StringTable.DecodeString(2476))});
            this.urgencyUnitComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.urgencyUnitComboBox.StyleController = this.layoutControl;
            // 
            // timeEditCount
            // 
            resources.ApplyResources(this.timeEditCount, Resources3.StringTable.DecodeString(2480));
            this.timeEditCount.Name = Resources3.StringTable.DecodeString(2480);
            this.timeEditCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject(Resources3.StringTable.DecodeString(2484)))))});
            this.timeEditCount.Properties.Items.AddRange(new object[] {
            resources.GetString(Resources3.StringTable.DecodeString(2488)),
            resources.GetString(Resources3.StringTable.DecodeString(2492)),
            resources.GetString(Resources3.StringTable.DecodeString(2496)),
            resources.GetString(Resources3.StringTable.DecodeString(2500)),
            resources.GetString(Resources3.StringTable.DecodeString(2504)),
            resources.GetString(Resources3.StringTable.DecodeString(2508)),
            resources.GetString(Resources3.StringTable.DecodeString(2512))});
            this.timeEditCount.Properties.MaxLength = 3;
            this.timeEditCount.StyleController = this.layoutControl;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, Resources3.StringTable.DecodeString(108));
            this.cancelButton.Name = Resources3.StringTable.DecodeString(108);
            this.cancelButton.StyleController = this.layoutControl;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, Resources3.StringTable.DecodeString(104));
            this.okButton.Name = Resources3.StringTable.DecodeString(104);
            this.okButton.StyleController = this.layoutControl;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // layoutControlGroup
            // 
            resources.ApplyResources(this.layoutControlGroup, Resources3.StringTable.DecodeString(96));
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.okButtonLayoutItem,
            this.cancelButtonLayoutItem,
            this.timeEditCountLayoutItem,
            this.urgencyUnitLayoutItem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.descriptionLabelItem});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = Resources3.StringTable.DecodeString(348);
            this.layoutControlGroup.Size = new System.Drawing.Size(424, 197);
            this.layoutControlGroup.TextVisible = false;
            // 
            // okButtonLayoutItem
            // 
            this.okButtonLayoutItem.Control = this.okButton;
            resources.ApplyResources(this.okButtonLayoutItem, Resources3.StringTable.DecodeString(352));
            this.okButtonLayoutItem.Location = new System.Drawing.Point(164, 151);
            this.okButtonLayoutItem.MaxSize = new System.Drawing.Size(120, 26);
            this.okButtonLayoutItem.MinSize = new System.Drawing.Size(120, 26);
            this.okButtonLayoutItem.Name = Resources3.StringTable.DecodeString(352);
            this.okButtonLayoutItem.Size = new System.Drawing.Size(120, 26);
            this.okButtonLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.okButtonLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.okButtonLayoutItem.TextToControlDistance = 0;
            this.okButtonLayoutItem.TextVisible = false;
            // 
            // cancelButtonLayoutItem
            // 
            this.cancelButtonLayoutItem.Control = this.cancelButton;
            resources.ApplyResources(this.cancelButtonLayoutItem, Resources3.StringTable.DecodeString(356));
            this.cancelButtonLayoutItem.Location = new System.Drawing.Point(284, 151);
            this.cancelButtonLayoutItem.MaxSize = new System.Drawing.Size(120, 26);
            this.cancelButtonLayoutItem.MinSize = new System.Drawing.Size(120, 26);
            this.cancelButtonLayoutItem.Name = Resources3.StringTable.DecodeString(356);
            this.cancelButtonLayoutItem.Size = new System.Drawing.Size(120, 26);
            this.cancelButtonLayoutItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.cancelButtonLayoutItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelButtonLayoutItem.TextToControlDistance = 0;
            this.cancelButtonLayoutItem.TextVisible = false;
            // 
            // timeEditCountLayoutItem
            // 
            this.timeEditCountLayoutItem.Control = this.timeEditCount;
            resources.ApplyResources(this.timeEditCountLayoutItem, Resources3.StringTable.DecodeString(2516));
            this.timeEditCountLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.timeEditCountLayoutItem.Name = Resources3.StringTable.DecodeString(2516);
            this.timeEditCountLayoutItem.Size = new System.Drawing.Size(171, 24);
            this.timeEditCountLayoutItem.TextSize = new System.Drawing.Size(72, 13);
            // 
            // urgencyUnitLayoutItem
            // 
            this.urgencyUnitLayoutItem.Control = this.urgencyUnitComboBox;
            resources.ApplyResources(this.urgencyUnitLayoutItem, Resources3.StringTable.DecodeString(2520));
            this.urgencyUnitLayoutItem.Location = new System.Drawing.Point(171, 0);
            this.urgencyUnitLayoutItem.Name = Resources3.StringTable.DecodeString(2520);
            this.urgencyUnitLayoutItem.Size = new System.Drawing.Size(233, 24);
            this.urgencyUnitLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.urgencyUnitLayoutItem.TextSize = new System.Drawing.Size(72, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, Resources3.StringTable.DecodeString(360));
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 109);
            this.emptySpaceItem1.Name = Resources3.StringTable.DecodeString(360);
            this.emptySpaceItem1.Size = new System.Drawing.Size(404, 42);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, Resources3.StringTable.DecodeString(364));
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 151);
            this.emptySpaceItem2.Name = Resources3.StringTable.DecodeString(364);
            this.emptySpaceItem2.Size = new System.Drawing.Size(164, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // descriptionLabelItem
            // 
            this.descriptionLabelItem.AllowHotTrack = false;
            this.descriptionLabelItem.AppearanceItemCaption.Options.UseTextOptions = true;
            this.descriptionLabelItem.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.descriptionLabelItem, Resources3.StringTable.DecodeString(2524));
            this.descriptionLabelItem.Location = new System.Drawing.Point(0, 24);
            this.descriptionLabelItem.MaxSize = new System.Drawing.Size(0, 85);
            this.descriptionLabelItem.MinSize = new System.Drawing.Size(285, 55);
            this.descriptionLabelItem.Name = Resources3.StringTable.DecodeString(2524);
            this.descriptionLabelItem.Size = new System.Drawing.Size(404, 85);
            this.descriptionLabelItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.descriptionLabelItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.descriptionLabelItem.TextSize = new System.Drawing.Size(925, 13);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // UrgencyEditXtraForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, Resources3.StringTable.DecodeString(48));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources3.StringTable.DecodeString(2528);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.urgencyUnitComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButtonLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditCountLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.urgencyUnitLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraLayout.LayoutControlItem okButtonLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelButtonLayoutItem;
        private DevExpress.XtraEditors.ComboBoxEdit urgencyUnitComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit timeEditCount;
        private DevExpress.XtraLayout.LayoutControlItem timeEditCountLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem urgencyUnitLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.SimpleLabelItem descriptionLabelItem;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider errorProvider;
    }
}
