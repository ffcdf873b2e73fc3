namespace Polenter.DesktopReminder.Design.Importing
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using Polenter.DesktopReminder.Design.Controls;
    using Polenter.DesktopReminder.Design.Editing;
    using Polenter.DesktopReminder.Model;
    using Polenter.DesktopReminder.Properties;
    using Polenter.Services;

    public class TaskSelectionForm : XtraForm
    {
        private readonly Task[] tasks;
        private TaskEditXtraForm.CategoryEditBinder categoryEditBinder;
        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private LayoutControlItem okButtonLayoutItem;
        private LayoutControlItem cancelButtonLayoutItem;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private TaskSelectionGridControl tasksControl;
        private LayoutControlItem tasksLayoutItem;
        private CategoryComboBoxEdit categoryEdit;
        private LayoutControlItem categoryLayoutItem;
        private EmptySpaceItem emptySpaceItem3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskSelectionForm(IEnumerable<Task> tasks)
        {
            this.tasks = tasks.ToArray<Task>();
            this.InitializeComponent();
            this.InitializeCategory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeCategory()
        {
            Synchronization2.SyncManager service = AppServices.Instance.GetService<Synchronization2.SyncManager>();
            this.categoryEdit.Initialize(service.GetCategories());
            this.categoryEditBinder = new TaskEditXtraForm.CategoryEditBinder(this.categoryEdit);
            this.categoryEdit.SelectedCategoryId = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateOkButton()
        {
            this.okButton.Enabled = this.tasksControl.TaskCount > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Task> GetSelectedTasks()
        {
            List<Task> selectedTasks = this.tasksControl.GetCheckedTasks();
            selectedTasks.ForEach(new Action<Task>(this.ApplyCategory));
            return selectedTasks;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.AttachEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.tasksControl.LoadTasks(this.tasks);
            this.UpdateOkButton();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AttachEvents()
        {
            this.okButton.Click += new EventHandler(this.OnOkButtonClick);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            List<Task> selectedTasks = this.GetSelectedTasks();
            if (selectedTasks.Count > 0)
            {
                base.DialogResult = DialogResult.OK;
                return;
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(Resources.NoTaskIsSelectedForImport);
            builder.Append(Resources.SelectAtLeastOneTask);
            XtraMessageBox.Show(builder.ToString(), Resources.ActionRequired, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.categoryEditBinder.Presenter = null;
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(TaskSelectionForm));
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            this.layoutControl = new LayoutControl();
            this.cancelButton = new SimpleButton();
            this.okButton = new SimpleButton();
            this.layoutControlGroup = new LayoutControlGroup();
            this.okButtonLayoutItem = new LayoutControlItem();
            this.cancelButtonLayoutItem = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.categoryEdit = new CategoryComboBoxEdit();
            this.tasksControl = new TaskSelectionGridControl();
            this.tasksLayoutItem = new LayoutControlItem();
            this.categoryLayoutItem = new LayoutControlItem();
            ((ISupportInitialize) this.layoutControl).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize) this.layoutControlGroup).BeginInit();
            ((ISupportInitialize) this.okButtonLayoutItem).BeginInit();
            ((ISupportInitialize) this.cancelButtonLayoutItem).BeginInit();
            ((ISupportInitialize) this.emptySpaceItem1).BeginInit();
            ((ISupportInitialize) this.emptySpaceItem2).BeginInit();
            ((ISupportInitialize) this.emptySpaceItem3).BeginInit();
            ((ISupportInitialize) this.categoryEdit.Properties).BeginInit();
            ((ISupportInitialize) this.tasksLayoutItem).BeginInit();
            ((ISupportInitialize) this.categoryLayoutItem).BeginInit();
            this.SuspendLayout();
            this.layoutControl.Controls.Add(this.categoryEdit);
            this.layoutControl.Controls.Add(this.cancelButton);
            this.layoutControl.Controls.Add(this.okButton);
            this.layoutControl.Controls.Add(this.tasksControl);
            manager.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle?(new Rectangle(865, 271, 250, 350));
            this.layoutControl.Root = this.layoutControlGroup;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            manager.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.MaximumSize = new Size(80, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.StyleController = this.layoutControl;
            manager.ApplyResources(this.okButton, "okButton");
            this.okButton.MaximumSize = new Size(80, 0);
            this.okButton.Name = "okButton";
            this.okButton.StyleController = this.layoutControl;
            manager.ApplyResources(this.layoutControlGroup, "appLayoutControlGroup");
            this.layoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new BaseLayoutItem[] { this.tasksLayoutItem, this.okButtonLayoutItem, this.cancelButtonLayoutItem, this.emptySpaceItem1, this.emptySpaceItem2, this.categoryLayoutItem, this.emptySpaceItem3 });
            this.layoutControlGroup.Location = new Point(0, 0);
            this.layoutControlGroup.Name = "appLayoutControlGroup";
            this.layoutControlGroup.Size = new Size(565, 465);
            this.layoutControlGroup.TextVisible = false;
            this.okButtonLayoutItem.Control = this.okButton;
            manager.ApplyResources(this.okButtonLayoutItem, "layoutControlItem2");
            this.okButtonLayoutItem.Location = new Point(377, 419);
            this.okButtonLayoutItem.Name = "layoutControlItem2";
            this.okButtonLayoutItem.Size = new Size(84, 26);
            this.okButtonLayoutItem.TextSize = new Size(0, 0);
            this.okButtonLayoutItem.TextToControlDistance = 0;
            this.okButtonLayoutItem.TextVisible = false;
            this.cancelButtonLayoutItem.Control = this.cancelButton;
            manager.ApplyResources(this.cancelButtonLayoutItem, "layoutControlItem7");
            this.cancelButtonLayoutItem.Location = new Point(461, 419);
            this.cancelButtonLayoutItem.Name = "layoutControlItem7";
            this.cancelButtonLayoutItem.Size = new Size(84, 26);
            this.cancelButtonLayoutItem.TextSize = new Size(0, 0);
            this.cancelButtonLayoutItem.TextToControlDistance = 0;
            this.cancelButtonLayoutItem.TextVisible = false;
            this.emptySpaceItem1.AllowHotTrack = false;
            manager.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(0, 419);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(377, 26);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.emptySpaceItem2.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Top;
            this.emptySpaceItem2.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.NoWrap;
            manager.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new Point(0, 354);
            this.emptySpaceItem2.MaxSize = new Size(0, 65);
            this.emptySpaceItem2.MinSize = new Size(10, 65);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(545, 65);
            this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new Size(49, 0);
            this.emptySpaceItem2.TextVisible = true;
            this.emptySpaceItem3.AllowHotTrack = false;
            manager.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new Point(343, 312);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new Size(202, 42);
            this.emptySpaceItem3.TextSize = new Size(0, 0);
            this.categoryEdit.CategoryIdsToSuppress = new int[0];
            manager.ApplyResources(this.categoryEdit, "appEditLabel");
            this.categoryEdit.Name = "appEditLabel";
            this.categoryEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) manager.GetObject("$this.Properties.Buttons")), new EditorButton((ButtonPredefines) manager.GetObject("$this.Properties.Buttons1"), manager.GetString("$this.Properties.Buttons2"), (int) manager.GetObject("$this.Properties.Buttons3"), (bool) manager.GetObject("$this.Properties.Buttons4"), (bool) manager.GetObject("$this.Properties.Buttons5"), (bool) manager.GetObject("$this.Properties.Buttons6"), (DevExpress.XtraEditors.ImageLocation) manager.GetObject("$this.Properties.Buttons7"), (Image) manager.GetObject("$this.Properties.Buttons8"), new KeyShortcut(Keys.None), serializableAppearanceObject1, manager.GetString("$this.Properties.Buttons9"), manager.GetString("$this.Properties.Buttons10"), (SuperToolTip) manager.GetObject("$this.Properties.Buttons11"), (bool) manager.GetObject("$this.Properties.Buttons12")) });
            this.categoryEdit.Properties.DropDownRows = 15;
            this.categoryEdit.SelectedCategoryId = -1;
            this.categoryEdit.StyleController = this.layoutControl;
            manager.ApplyResources(this.tasksControl, "TasksControl");
            this.tasksControl.Name = "TasksControl";
            this.tasksLayoutItem.Control = this.tasksControl;
            manager.ApplyResources(this.tasksLayoutItem, "layoutControlItem1");
            this.tasksLayoutItem.Location = new Point(0, 0);
            this.tasksLayoutItem.Name = "layoutControlItem1";
            this.tasksLayoutItem.Size = new Size(545, 312);
            this.tasksLayoutItem.TextLocation = Locations.Left;
            this.tasksLayoutItem.TextSize = new Size(0, 0);
            this.tasksLayoutItem.TextToControlDistance = 0;
            this.tasksLayoutItem.TextVisible = false;
            this.categoryLayoutItem.Control = this.categoryEdit;
            manager.ApplyResources(this.categoryLayoutItem, "layoutControlItem5");
            this.categoryLayoutItem.Location = new Point(0, 312);
            this.categoryLayoutItem.MaxSize = new Size(343, 42);
            this.categoryLayoutItem.MinSize = new Size(343, 42);
            this.categoryLayoutItem.Name = "layoutControlItem5";
            this.categoryLayoutItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 20, 2);
            this.categoryLayoutItem.Size = new Size(343, 42);
            this.categoryLayoutItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.categoryLayoutItem.TextSize = new Size(49, 13);
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.layoutControl);
            this.MinimizeBox = false;
            this.Name = "TaskSelectionForm";
            this.ShowIcon = false;
            ((ISupportInitialize) this.layoutControl).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize) this.layoutControlGroup).EndInit();
            ((ISupportInitialize) this.okButtonLayoutItem).EndInit();
            ((ISupportInitialize) this.cancelButtonLayoutItem).EndInit();
            ((ISupportInitialize) this.emptySpaceItem1).EndInit();
            ((ISupportInitialize) this.emptySpaceItem2).EndInit();
            ((ISupportInitialize) this.emptySpaceItem3).EndInit();
            ((ISupportInitialize) this.categoryEdit.Properties).EndInit();
            ((ISupportInitialize) this.tasksLayoutItem).EndInit();
            ((ISupportInitialize) this.categoryLayoutItem).EndInit();
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCategory(Task task)
        {
            task.LabelId = this.categoryEdit.SelectedCategoryId;
        }
    }
}
