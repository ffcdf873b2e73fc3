/*
 * Shows all categories in a CategoryListBox next to New, Edit, Delete and Close buttons. Services
 * are injected in OnLoad before the list is filled and the button handlers are attached, so no
 * handler can run before its services exist. Each handler passes the id to select after reloading,
 * with -1 meaning no selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Polenter.DesktopReminder.Design.Controls;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Synchronization2;
using Tasks.Commands;

namespace Polenter.DesktopReminder.Design.Categories
{
    /// <summary>
    /// Lists the categories. New, edit and delete go through TaskCommandHandler, and the list is
    /// read again from the repository after each of them.
    /// </summary>
    public class CategoryBrowserXtraForm : XtraForm
    {
        /// <summary>
        /// Null until InjectServices runs in OnLoad, and the handlers rely on that having happened.
        /// </summary>
        [Service]
        private TaskCommandHandler taskCommands;
        [Service]
        private SyncManager repository;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup rootGroup;
        private CategoryListBox categoryListBox;
        private SimpleButton newButton;
        private SimpleButton editButton;
        private SimpleButton deleteButton;
        private SimpleButton closeButton;
        private LayoutControlItem categoryListItem;
        private LayoutControlItem newButtonItem;
        private LayoutControlItem editButtonItem;
        private LayoutControlItem deleteButtonItem;
        private LayoutControlItem closeButtonItem;
        private EmptySpaceItem emptySpaceItem;

        public CategoryBrowserXtraForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // At design time no services exist, so injection and loading are skipped.
            if (DesignMode)
            {
                return;
            }
            AppServices.Instance.InjectServices(this);
            LoadCategories(-1);
            newButton.Click += OnNewButtonClick;
            editButton.Click += OnEditButtonClick;
            deleteButton.Click += OnDeleteButtonClick;
        }

        /// <summary>
        /// Rebuilds the whole list from the repository rather than patching it, then restores the
        /// selection; for example, an edit of category 7 reloads the list and reselects 7.
        /// </summary>
        private void LoadCategories(int selectedCategoryId)
        {
            categoryListBox.Initialize(repository.GetCategories());
            categoryListBox.SelectedCategoryId = selectedCategoryId;
        }

        private void OnNewButtonClick(object sender, EventArgs e)
        {
            var category = taskCommands.CreateCategory();
            // A null result adds nothing, so the list is not reloaded.
            if (category != null)
            {
                LoadCategories(category.Id);
            }
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            int categoryId = categoryListBox.SelectedCategoryId;
            // -1 means nothing is selected, and the short-circuit then keeps EditCategory from
            // being called; the list is reloaded only when the command reports success.
            if (categoryId != -1 && taskCommands.EditCategory(categoryId))
            {
                LoadCategories(categoryId);
            }
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            int categoryId = categoryListBox.SelectedCategoryId;
            if (categoryId != -1 && taskCommands.DeleteCategory(categoryId))
            {
                // The deleted id no longer exists, so the reloaded list starts with no selection.
                LoadCategories(-1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.layoutControl = new LayoutControl();
            this.rootGroup = new LayoutControlGroup();
            this.categoryListBox = new CategoryListBox();
            this.newButton = new SimpleButton();
            this.editButton = new SimpleButton();
            this.deleteButton = new SimpleButton();
            this.closeButton = new SimpleButton();
            this.categoryListItem = new LayoutControlItem();
            this.newButtonItem = new LayoutControlItem();
            this.editButtonItem = new LayoutControlItem();
            this.deleteButtonItem = new LayoutControlItem();
            this.closeButtonItem = new LayoutControlItem();
            this.emptySpaceItem = new EmptySpaceItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.categoryListBox);
            this.layoutControl.Controls.Add(this.newButton);
            this.layoutControl.Controls.Add(this.editButton);
            this.layoutControl.Controls.Add(this.deleteButton);
            this.layoutControl.Controls.Add(this.closeButton);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.rootGroup;
            // 
            // categoryListBox and buttons
            // 
            this.categoryListBox.Name = "categoryListBox";
            this.newButton.Name = "newButton";
            this.newButton.Text = Resources.Captions_NewCategory;
            this.newButton.StyleController = this.layoutControl;
            this.editButton.Name = "editButton";
            this.editButton.Text = Resources.Captions_EditCategory;
            this.editButton.StyleController = this.layoutControl;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Text = Resources.Captions_DeleteCategory;
            this.deleteButton.StyleController = this.layoutControl;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.Text = Resources.Captions_Close;
            this.closeButton.StyleController = this.layoutControl;
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new BaseLayoutItem[] {
            this.categoryListItem,
            this.newButtonItem,
            this.editButtonItem,
            this.deleteButtonItem,
            this.emptySpaceItem,
            this.closeButtonItem});
            this.rootGroup.Location = new Point(0, 0);
            this.rootGroup.Name = "rootGroup";
            this.rootGroup.Size = new Size(360, 300);
            this.rootGroup.TextVisible = false;
            // 
            // layout items: the list on the left, the buttons in a column on the right
            // 
            this.categoryListItem.Control = this.categoryListBox;
            this.categoryListItem.Location = new Point(0, 0);
            this.categoryListItem.Name = "categoryListItem";
            this.categoryListItem.Size = new Size(230, 280);
            this.categoryListItem.TextVisible = false;
            this.newButtonItem.Control = this.newButton;
            this.newButtonItem.Location = new Point(230, 0);
            this.newButtonItem.Name = "newButtonItem";
            this.newButtonItem.Size = new Size(110, 26);
            this.newButtonItem.TextVisible = false;
            this.editButtonItem.Control = this.editButton;
            this.editButtonItem.Location = new Point(230, 26);
            this.editButtonItem.Name = "editButtonItem";
            this.editButtonItem.Size = new Size(110, 26);
            this.editButtonItem.TextVisible = false;
            this.deleteButtonItem.Control = this.deleteButton;
            this.deleteButtonItem.Location = new Point(230, 52);
            this.deleteButtonItem.Name = "deleteButtonItem";
            this.deleteButtonItem.Size = new Size(110, 26);
            this.deleteButtonItem.TextVisible = false;
            this.emptySpaceItem.Location = new Point(230, 78);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new Size(110, 176);
            this.closeButtonItem.Control = this.closeButton;
            this.closeButtonItem.Location = new Point(230, 254);
            this.closeButtonItem.Name = "closeButtonItem";
            this.closeButtonItem.Size = new Size(110, 26);
            this.closeButtonItem.TextVisible = false;
            // 
            // CategoryBrowserXtraForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(360, 300);
            this.Controls.Add(this.layoutControl);
            this.MinimizeBox = false;
            this.Name = "CategoryBrowserXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_Categories;
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
