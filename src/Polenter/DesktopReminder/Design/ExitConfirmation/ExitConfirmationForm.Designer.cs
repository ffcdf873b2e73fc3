namespace Polenter.DesktopReminder.Design.ExitConfirmation
{
    partial class ExitConfirmationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExitConfirmationForm));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnMinimize = new DevExpress.XtraEditors.SimpleButton();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceBottom = new DevExpress.XtraLayout.EmptySpaceItem();
            this.groupButtons = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemExit = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemMinimize = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblExitDescription = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblMinimizeDescription = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblCancelDescription = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblMessage = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceTop = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExitDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimizeDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCancelDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceTop)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.btnCancel);
            this.layoutControl.Controls.Add(this.btnMinimize);
            this.layoutControl.Controls.Add(this.btnExit);
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(970, 284, 362, 350);
            this.layoutControl.Root = this.layoutRoot;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.layoutControl;
            // 
            // btnMinimize
            // 
            resources.ApplyResources(this.btnMinimize, "btnMinimize");
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.StyleController = this.layoutControl;
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.StyleController = this.layoutControl;
            // 
            // layoutRoot
            // 
            resources.ApplyResources(this.layoutRoot, "layoutRoot");
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceBottom,
            this.groupButtons,
            this.lblMessage,
            this.emptySpaceTop});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(387, 333);
            this.layoutRoot.TextVisible = false;
            // 
            // emptySpaceBottom
            // 
            this.emptySpaceBottom.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceBottom, "emptySpaceBottom");
            this.emptySpaceBottom.Location = new System.Drawing.Point(0, 300);
            this.emptySpaceBottom.Name = "emptySpaceBottom";
            this.emptySpaceBottom.Size = new System.Drawing.Size(367, 13);
            this.emptySpaceBottom.TextSize = new System.Drawing.Size(0, 0);
            // 
            // groupButtons
            // 
            resources.ApplyResources(this.groupButtons, "groupButtons");
            this.groupButtons.GroupBordersVisible = false;
            this.groupButtons.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemExit,
            this.layoutItemMinimize,
            this.layoutItemCancel,
            this.lblExitDescription,
            this.lblMinimizeDescription,
            this.lblCancelDescription});
            this.groupButtons.Location = new System.Drawing.Point(0, 60);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new System.Drawing.Size(367, 240);
            // 
            // layoutItemExit
            // 
            this.layoutItemExit.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemExit.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutItemExit.Control = this.btnExit;
            this.layoutItemExit.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutItemExit, "layoutItemExit");
            this.layoutItemExit.Location = new System.Drawing.Point(0, 0);
            this.layoutItemExit.MaxSize = new System.Drawing.Size(120, 80);
            this.layoutItemExit.MinSize = new System.Drawing.Size(120, 80);
            this.layoutItemExit.Name = "layoutItemExit";
            this.layoutItemExit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 20, 20);
            this.layoutItemExit.Size = new System.Drawing.Size(120, 80);
            this.layoutItemExit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemExit.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemExit.TextToControlDistance = 0;
            this.layoutItemExit.TextVisible = false;
            // 
            // layoutItemMinimize
            // 
            this.layoutItemMinimize.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutItemMinimize.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.layoutItemMinimize.Control = this.btnMinimize;
            this.layoutItemMinimize.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutItemMinimize, "layoutItemMinimize");
            this.layoutItemMinimize.Location = new System.Drawing.Point(0, 80);
            this.layoutItemMinimize.MaxSize = new System.Drawing.Size(120, 80);
            this.layoutItemMinimize.MinSize = new System.Drawing.Size(120, 80);
            this.layoutItemMinimize.Name = "layoutItemMinimize";
            this.layoutItemMinimize.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 20, 20);
            this.layoutItemMinimize.Size = new System.Drawing.Size(120, 80);
            this.layoutItemMinimize.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemMinimize.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemMinimize.TextToControlDistance = 0;
            this.layoutItemMinimize.TextVisible = false;
            this.layoutItemMinimize.TrimClientAreaToControl = false;
            // 
            // layoutItemCancel
            // 
            this.layoutItemCancel.Control = this.btnCancel;
            this.layoutItemCancel.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.layoutItemCancel, "layoutItemCancel");
            this.layoutItemCancel.Location = new System.Drawing.Point(0, 160);
            this.layoutItemCancel.MaxSize = new System.Drawing.Size(120, 80);
            this.layoutItemCancel.MinSize = new System.Drawing.Size(120, 80);
            this.layoutItemCancel.Name = "layoutItemCancel";
            this.layoutItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 20, 20);
            this.layoutItemCancel.Size = new System.Drawing.Size(120, 80);
            this.layoutItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCancel.TextToControlDistance = 0;
            this.layoutItemCancel.TextVisible = false;
            this.layoutItemCancel.TrimClientAreaToControl = false;
            // 
            // lblExitDescription
            // 
            this.lblExitDescription.AllowHotTrack = false;
            this.lblExitDescription.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblExitDescription.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.lblExitDescription, "lblExitDescription");
            this.lblExitDescription.Location = new System.Drawing.Point(120, 0);
            this.lblExitDescription.MinSize = new System.Drawing.Size(1, 1);
            this.lblExitDescription.Name = "lblExitDescription";
            this.lblExitDescription.Size = new System.Drawing.Size(247, 80);
            this.lblExitDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblExitDescription.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblExitDescription.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblMinimizeDescription
            // 
            this.lblMinimizeDescription.AllowHotTrack = false;
            this.lblMinimizeDescription.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblMinimizeDescription.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.lblMinimizeDescription, "lblMinimizeDescription");
            this.lblMinimizeDescription.Location = new System.Drawing.Point(120, 80);
            this.lblMinimizeDescription.MinSize = new System.Drawing.Size(1, 1);
            this.lblMinimizeDescription.Name = "lblMinimizeDescription";
            this.lblMinimizeDescription.Size = new System.Drawing.Size(247, 80);
            this.lblMinimizeDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblMinimizeDescription.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblMinimizeDescription.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblCancelDescription
            // 
            this.lblCancelDescription.AllowHotTrack = false;
            this.lblCancelDescription.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblCancelDescription.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.lblCancelDescription, "lblCancelDescription");
            this.lblCancelDescription.Location = new System.Drawing.Point(120, 160);
            this.lblCancelDescription.MinSize = new System.Drawing.Size(1, 1);
            this.lblCancelDescription.Name = "lblCancelDescription";
            this.lblCancelDescription.Size = new System.Drawing.Size(247, 80);
            this.lblCancelDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblCancelDescription.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lblCancelDescription.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblMessage
            // 
            this.lblMessage.AllowHotTrack = false;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Location = new System.Drawing.Point(0, 0);
            this.lblMessage.MaxSize = new System.Drawing.Size(0, 44);
            this.lblMessage.MinSize = new System.Drawing.Size(46, 44);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(367, 44);
            this.lblMessage.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblMessage.TextSize = new System.Drawing.Size(42, 13);
            // 
            // emptySpaceTop
            // 
            this.emptySpaceTop.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceTop, "emptySpaceTop");
            this.emptySpaceTop.Location = new System.Drawing.Point(0, 44);
            this.emptySpaceTop.MaxSize = new System.Drawing.Size(367, 16);
            this.emptySpaceTop.MinSize = new System.Drawing.Size(367, 16);
            this.emptySpaceTop.Name = "emptySpaceTop";
            this.emptySpaceTop.Size = new System.Drawing.Size(367, 16);
            this.emptySpaceTop.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceTop.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ExitConfirmationForm
            // 
            this.AcceptButton = this.btnMinimize;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitConfirmationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMinimize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExitDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimizeDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCancelDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceTop)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemExit;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnMinimize;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceBottom;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMinimize;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCancel;
        private DevExpress.XtraLayout.LayoutControlGroup groupButtons;
        private DevExpress.XtraLayout.SimpleLabelItem lblExitDescription;
        private DevExpress.XtraLayout.SimpleLabelItem lblMinimizeDescription;
        private DevExpress.XtraLayout.SimpleLabelItem lblCancelDescription;
        private DevExpress.XtraLayout.SimpleLabelItem lblMessage;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceTop;
    }
}
