using System;
using bb;
using App.Core.State;

namespace Polenter.DesktopReminder.Design.Categories
{
    public partial class DeleteCategoryConfirmationXtraForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly Polenter.DesktopReminder.Model.Category category;
        private readonly DevExpress.Xpo.Session session;
        private readonly int itemCount;
        private StatusHolder result;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton changeButton;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
        private DevExpress.XtraLayout.SimpleLabelItem messageLabelItem;
        private DevExpress.XtraLayout.LayoutControlItem deleteButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem changeButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private Polenter.DesktopReminder.Design.Controls.CategoryComboBoxEdit categoryComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControlItem categoryItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal StatusHolder GetResult()
        {
            if (result == null)
            {
                result = new StatusHolder(DeleteAction.None);
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetResult(StatusHolder value)
        {
            result = value;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Polenter.Services.AppServices.Instance.InjectServices(this);
            InitializeCategories();
            SubscribeEvents();
            InitializeDefaults();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeDefaults()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SubscribeEvents()
        {
            deleteButton.Click += DeleteButton_Click;
            changeButton.Click += ChangeButton_Click;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChangeButton_Click(object sender, EventArgs e)
        {
            SetResult(new StatusHolder(DeleteAction.ChangeCategory, categoryComboBoxEdit.SelectedCategoryId));
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            SetResult(new StatusHolder(DeleteAction.Delete));
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeCategories()
        {
            DevExpress.Xpo.XPCollection<Polenter.DesktopReminder.Model.Category> categories = null;

            messageLabelItem.Text = string.Format(messageLabelItem.Text, itemCount, category.DisplayName);
            categoryComboBoxEdit.CategoryIdsToSuppress = new int[]{ category.Id };
            categories = new DevExpress.Xpo.XPCollection<Polenter.DesktopReminder.Model.Category>(session);
            categoryComboBoxEdit.Initialize(categories);
            categoryComboBoxEdit.SelectedIndex = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;

            resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteCategoryConfirmationXtraForm));
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.categoryComboBoxEdit = new Polenter.DesktopReminder.Design.Controls.CategoryComboBoxEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.changeButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.messageLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
            this.deleteButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.changeButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.categoryItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.messageLabelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteButtonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeButtonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryItem)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(852, 204, 250, 350);
            this.layoutControl.Controls.Add(this.categoryComboBoxEdit);
            this.layoutControl.Controls.Add(this.cancelButton);
            this.layoutControl.Controls.Add(this.changeButton);
            this.layoutControl.Controls.Add(this.deleteButton);
            resources.ApplyResources(this.layoutControl, "layoutControl1");
            this.layoutControl.Name = "layoutControl1";
            this.layoutControl.Root = this.rootGroup;
            categoryComboBoxEdit.CategoryIdsToSuppress = new int[]{};
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.StyleController = this.layoutControl;
            this.cancelButton.Name = "cancelButton";
            // 
            // changeButton
            // 
            resources.ApplyResources(this.changeButton, "deleteButton");
            this.changeButton.StyleController = this.layoutControl;
            this.changeButton.Name = "deleteButton";
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "changeButton");
            this.deleteButton.StyleController = this.layoutControl;
            this.deleteButton.Name = "changeButton";
            // 
            // categoryComboBoxEdit
            // 
            resources.ApplyResources(this.categoryComboBoxEdit, "CategoryComboBoxEdit");
            this.categoryComboBoxEdit.Name = "CategoryComboBoxEdit";
            this.categoryComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CategoryComboBoxEdit.Properties.Buttons"))))});
            this.categoryComboBoxEdit.Properties.DropDownRows = 13;
            this.categoryComboBoxEdit.SelectedCategoryId = -1;
            this.categoryComboBoxEdit.StyleController = this.layoutControl;
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.messageLabelItem,
            this.deleteButtonItem,
            this.changeButtonItem,
            this.cancelButtonItem,
            this.emptySpaceItem,
            this.categoryItem});
            resources.ApplyResources(this.rootGroup, "Root");
            this.rootGroup.Location = new System.Drawing.Point(0, 0);
            this.rootGroup.Name = "Root";
            this.rootGroup.Size = new System.Drawing.Size(292, 272);
            this.rootGroup.TextVisible = false;
            // 
            // messageLabelItem
            // 
            this.messageLabelItem.AllowHotTrack = false;
            this.messageLabelItem.AppearanceItemCaption.Options.UseTextOptions = true;
            this.messageLabelItem.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.messageLabelItem, "lblDivI");
            this.messageLabelItem.Location = new System.Drawing.Point(0, 0);
            this.messageLabelItem.MinSize = new System.Drawing.Size(205, 17);
            this.messageLabelItem.Name = "lblDivI";
            this.messageLabelItem.Size = new System.Drawing.Size(272, 56);
            this.messageLabelItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.messageLabelItem.TextSize = new System.Drawing.Size(209, 13);
            // 
            // deleteButtonItem
            // 
            resources.ApplyResources(this.deleteButtonItem, "deleteButtonItem");
            this.deleteButtonItem.Control = this.deleteButton;
            this.deleteButtonItem.Location = new System.Drawing.Point(0, 56);
            this.deleteButtonItem.Name = "deleteButtonItem";
            this.deleteButtonItem.Size = new System.Drawing.Size(272, 26);
            this.deleteButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.deleteButtonItem.TextToControlDistance = 0;
            this.deleteButtonItem.TextVisible = false;
            // 
            // changeButtonItem
            // 
            resources.ApplyResources(this.changeButtonItem, "changeButtonItem");
            this.changeButtonItem.Control = this.changeButton;
            this.changeButtonItem.Location = new System.Drawing.Point(0, 82);
            this.changeButtonItem.Name = "changeButtonItem";
            this.changeButtonItem.Size = new System.Drawing.Size(272, 56);
            this.changeButtonItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 30, 0);
            this.changeButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.changeButtonItem.TextToControlDistance = 0;
            this.changeButtonItem.TextVisible = false;
            // 
            // cancelButtonItem
            // 
            resources.ApplyResources(this.cancelButtonItem, "lblDivII");
            this.cancelButtonItem.Control = this.cancelButton;
            this.cancelButtonItem.Location = new System.Drawing.Point(0, 162);
            this.cancelButtonItem.Name = "lblDivII";
            this.cancelButtonItem.Size = new System.Drawing.Size(272, 56);
            this.cancelButtonItem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 30, 0);
            this.cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
            this.cancelButtonItem.TextToControlDistance = 0;
            this.cancelButtonItem.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem, "emptySpaceItem1");
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 218);
            this.emptySpaceItem.Name = "emptySpaceItem1";
            this.emptySpaceItem.Size = new System.Drawing.Size(272, 34);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // categoryItem
            // 
            resources.ApplyResources(this.categoryItem, "layoutControlItem1");
            this.categoryItem.Control = this.categoryComboBoxEdit;
            this.categoryItem.Location = new System.Drawing.Point(0, 138);
            this.categoryItem.Name = "layoutControlItem1";
            this.categoryItem.Size = new System.Drawing.Size(272, 24);
            this.categoryItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.categoryItem.TextSize = new System.Drawing.Size(49, 13);
            this.categoryItem.TextToControlDistance = 5;
            // 
            // DeleteCategoryConfirmationXtraForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteCategoryConfirmationXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.messageLabelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteButtonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeButtonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButtonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryItem)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
