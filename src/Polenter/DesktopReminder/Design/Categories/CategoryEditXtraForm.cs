/*
 * Shows a category's name and colour in a small dialog, with the colour button's back colour
 * holding the working value. The constructor copies the category into the controls, and the colour
 * button opens a ColorDialog seeded with the current colour. OnClosing copies the controls back
 * only when the result is OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Design.Categories
{
    /// <summary>
    /// Edits a category's name and colour. The values reach the category only when the dialog is
    /// confirmed; the caller saves or drops the unit of work the category belongs to.
    /// </summary>
    public class CategoryEditXtraForm : XtraForm
    {
        private readonly Category category;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup rootGroup;
        private TextEdit nameEdit;
        private SimpleButton colorButton;
        private SimpleButton okButton;
        private SimpleButton cancelButton;
        private LayoutControlItem nameItem;
        private LayoutControlItem colorItem;
        private LayoutControlItem okButtonItem;
        private LayoutControlItem cancelButtonItem;
        private EmptySpaceItem emptySpaceItem;

        public CategoryEditXtraForm(Category category)
        {
            this.category = category;
            InitializeComponent();
            nameEdit.Text = category.DisplayName;
            // Category.Color holds a packed ARGB integer, and FromArgb and ToArgb convert both
            // ways, so -65536 shows as opaque red and is written back as -65536 if left alone.
            colorButton.BackColor = Color.FromArgb(category.Color);
            colorButton.Click += OnColorButtonClick;
        }

        private void OnColorButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog())
            {
                dialog.Color = colorButton.BackColor;
                // Cancelling the colour dialog keeps the previous colour.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    colorButton.BackColor = dialog.Color;
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing with the window button or Cancel leaves a result other than OK, so the
            // category stays untouched; the name is written exactly as typed, an empty one
            // included.
            if (DialogResult == DialogResult.OK)
            {
                category.DisplayName = nameEdit.Text;
                category.Color = colorButton.BackColor.ToArgb();
            }
            base.OnClosing(e);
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
            this.nameEdit = new TextEdit();
            this.colorButton = new SimpleButton();
            this.okButton = new SimpleButton();
            this.cancelButton = new SimpleButton();
            this.nameItem = new LayoutControlItem();
            this.colorItem = new LayoutControlItem();
            this.okButtonItem = new LayoutControlItem();
            this.cancelButtonItem = new LayoutControlItem();
            this.emptySpaceItem = new EmptySpaceItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.nameEdit);
            this.layoutControl.Controls.Add(this.colorButton);
            this.layoutControl.Controls.Add(this.okButton);
            this.layoutControl.Controls.Add(this.cancelButton);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.rootGroup;
            // 
            // nameEdit, colorButton, okButton, cancelButton
            // 
            this.nameEdit.Name = "nameEdit";
            this.nameEdit.StyleController = this.layoutControl;
            this.colorButton.Name = "colorButton";
            this.colorButton.StyleController = this.layoutControl;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Text = Resources.Captions_Ok;
            this.okButton.StyleController = this.layoutControl;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = Resources.Captions_Cancel;
            this.cancelButton.StyleController = this.layoutControl;
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new BaseLayoutItem[] {
            this.nameItem,
            this.colorItem,
            this.emptySpaceItem,
            this.okButtonItem,
            this.cancelButtonItem});
            this.rootGroup.Location = new Point(0, 0);
            this.rootGroup.Name = "rootGroup";
            this.rootGroup.Size = new Size(300, 110);
            this.rootGroup.TextVisible = false;
            // 
            // layout items
            // 
            this.nameItem.Control = this.nameEdit;
            this.nameItem.Location = new Point(0, 0);
            this.nameItem.Name = "nameItem";
            this.nameItem.Size = new Size(280, 24);
            this.nameItem.Text = Resources.Captions_Name;
            this.colorItem.Control = this.colorButton;
            this.colorItem.Location = new Point(0, 24);
            this.colorItem.Name = "colorItem";
            this.colorItem.Size = new Size(280, 26);
            this.colorItem.Text = Resources.Captions_Color;
            this.emptySpaceItem.Location = new Point(0, 50);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new Size(120, 40);
            this.okButtonItem.Control = this.okButton;
            this.okButtonItem.Location = new Point(120, 50);
            this.okButtonItem.Name = "okButtonItem";
            this.okButtonItem.Size = new Size(80, 40);
            this.okButtonItem.TextVisible = false;
            this.cancelButtonItem.Control = this.cancelButton;
            this.cancelButtonItem.Location = new Point(200, 50);
            this.cancelButtonItem.Name = "cancelButtonItem";
            this.cancelButtonItem.Size = new Size(80, 40);
            this.cancelButtonItem.TextVisible = false;
            // 
            // CategoryEditXtraForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(300, 110);
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategoryEditXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_Category;
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
