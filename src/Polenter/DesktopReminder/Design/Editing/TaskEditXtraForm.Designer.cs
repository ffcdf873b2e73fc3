namespace Polenter.DesktopReminder.Design.Editing
{
    using System;
    using System.Windows.Forms;
    using CalendarSync;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Polenter.DesktopReminder.Design.Controls;
    using Polenter.DesktopReminder.Model;
    using Polenter.DesktopReminder.Properties;
    using Polenter.Services;
    using Synchronization2;
    using Tasks.Commands;

    public partial class TaskEditXtraForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private MemoEdit notesMemo;
        private CategoryComboBoxEdit categoryComboBox;
        private NoteSearchLookUpEdit noteSearchLookUp;
        private DateEdit startDateEdit;
        private TimeEdit alarmTimeEdit;
        private TimeEdit startTimeEdit;
        private HyperLinkEdit urgencyLink;
        private HyperLinkEdit taskLink;
        private SimpleButton resetDateButton;
        private SimpleButton setTimeOfDayButton;
        private SimpleButton resetTimeButton;
        private SimpleButton resetAlarmButton;
        private SimpleButton ignoreButton;
        private SimpleButton closeButton;
        private DevExpress.XtraLayout.LayoutControlItem notesLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem categoryLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem noteLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem startDateLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem resetDateLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem startTimeLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem resetTimeLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem timeOfDayLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem alarmTimeLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem resetAlarmLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem urgencyLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem ignoreLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem taskLinkLayoutItem;
        private DevExpress.XtraLayout.LayoutControlItem closeLayoutItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;

        // alarmTimeEdit holds the start's time of day and startTimeEdit the alarm's: LoadAlarmTime
        // fills startTimeEdit, and TimeOffsetHandler resets it to alarmTimeEdit's time.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.notesMemo = new MemoEdit();
            this.categoryComboBox = new CategoryComboBoxEdit();
            this.noteSearchLookUp = new NoteSearchLookUpEdit();
            this.startDateEdit = new DateEdit();
            this.alarmTimeEdit = new TimeEdit();
            this.startTimeEdit = new TimeEdit();
            this.urgencyLink = new HyperLinkEdit();
            this.taskLink = new HyperLinkEdit();
            this.resetDateButton = new SimpleButton();
            this.setTimeOfDayButton = new SimpleButton();
            this.resetTimeButton = new SimpleButton();
            this.resetAlarmButton = new SimpleButton();
            this.ignoreButton = new SimpleButton();
            this.closeButton = new SimpleButton();
            this.notesLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.categoryLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.noteLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.startDateLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.resetDateLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.startTimeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.resetTimeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.timeOfDayLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.alarmTimeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.resetAlarmLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.urgencyLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ignoreLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.taskLinkLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.closeLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.notesMemo);
            this.layoutControl.Controls.Add(this.categoryComboBox);
            this.layoutControl.Controls.Add(this.noteSearchLookUp);
            this.layoutControl.Controls.Add(this.startDateEdit);
            this.layoutControl.Controls.Add(this.resetDateButton);
            this.layoutControl.Controls.Add(this.alarmTimeEdit);
            this.layoutControl.Controls.Add(this.resetTimeButton);
            this.layoutControl.Controls.Add(this.setTimeOfDayButton);
            this.layoutControl.Controls.Add(this.startTimeEdit);
            this.layoutControl.Controls.Add(this.resetAlarmButton);
            this.layoutControl.Controls.Add(this.urgencyLink);
            this.layoutControl.Controls.Add(this.ignoreButton);
            this.layoutControl.Controls.Add(this.taskLink);
            this.layoutControl.Controls.Add(this.closeButton);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.rootGroup;
            // 
            // editors; the button tags are the ones the handler classes above compare against
            // 
            this.notesMemo.Name = "notesMemo";
            this.notesMemo.StyleController = this.layoutControl;
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo),
            CreateEditorButton(ButtonPredefines.Plus, null, Resources3.StringTable.DecodeString(296))});
            this.categoryComboBox.StyleController = this.layoutControl;
            this.noteSearchLookUp.Name = "noteSearchLookUp";
            this.noteSearchLookUp.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.noteSearchLookUp.StyleController = this.layoutControl;
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo),
            CreateEditorButton(ButtonPredefines.Undo, null, Resources3.StringTable.MdSjGGxXpi(928)),
            CreateEditorButton(ButtonPredefines.Ellipsis, null, Resources3.StringTable.MdSjGGxXpi(2456))});
            this.startDateEdit.StyleController = this.layoutControl;
            this.alarmTimeEdit.Name = "alarmTimeEdit";
            this.alarmTimeEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(),
            CreateEditorButton(ButtonPredefines.Undo, null, Resources3.StringTable.MdSjGGxXpi(940)),
            CreateEditorButton(ButtonPredefines.Down, null, Resources3.StringTable.MdSjGGxXpi(2440))});
            this.alarmTimeEdit.StyleController = this.layoutControl;
            this.startTimeEdit.Name = "startTimeEdit";
            this.startTimeEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(),
            CreateEditorButton(ButtonPredefines.Undo, null, Resources3.StringTable.MdSjGGxXpi(944)),
            CreateEditorButton(ButtonPredefines.Down, null, Resources3.StringTable.MdSjGGxXpi(2440))});
            this.startTimeEdit.StyleController = this.layoutControl;
            this.urgencyLink.Name = "urgencyLink";
            this.urgencyLink.Properties.Buttons.AddRange(new EditorButton[] {
            CreateEditorButton(ButtonPredefines.Delete, null, Resources3.StringTable.MdSjGGxXpi(944)),
            CreateEditorButton(ButtonPredefines.Glyph, Resources.TimeUnit_Day, null),
            CreateEditorButton(ButtonPredefines.Glyph, Resources.TimeUnit_Week, Resources3.StringTable.MdSjGGxXpi(2432)),
            CreateEditorButton(ButtonPredefines.Glyph, Resources.TimeUnit_Month, Resources3.StringTable.MdSjGGxXpi(2436))});
            this.urgencyLink.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.urgencyLink.StyleController = this.layoutControl;
            this.taskLink.Name = "taskLink";
            this.taskLink.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.taskLink.StyleController = this.layoutControl;
            // 
            // buttons
            // 
            this.resetDateButton.Name = "resetDateButton";
            this.resetDateButton.Text = Resources.Captions_Today;
            this.resetDateButton.StyleController = this.layoutControl;
            this.resetTimeButton.Name = "resetTimeButton";
            this.resetTimeButton.Text = Resources.TaskEditor_SuperTip_Ignore_Title;
            this.resetTimeButton.StyleController = this.layoutControl;
            this.setTimeOfDayButton.Name = "setTimeOfDayButton";
            this.setTimeOfDayButton.Text = Resources.TaskEditor_SuperTip_Now_Title;
            this.setTimeOfDayButton.StyleController = this.layoutControl;
            this.resetAlarmButton.Name = "resetAlarmButton";
            this.resetAlarmButton.Text = Resources.TaskEditor_SuperTip_Now_Title;
            this.resetAlarmButton.StyleController = this.layoutControl;
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Text = Resources.TaskEditor_SuperTip_Urgency_Title;
            this.ignoreButton.StyleController = this.layoutControl;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Name = "closeButton";
            this.closeButton.Text = Resources.Captions_Ok;
            this.closeButton.StyleController = this.layoutControl;
            // 
            // rootGroup
            // 
            this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.rootGroup.GroupBordersVisible = false;
            this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.notesLayoutItem,
            this.categoryLayoutItem,
            this.noteLayoutItem,
            this.startDateLayoutItem,
            this.resetDateLayoutItem,
            this.startTimeLayoutItem,
            this.resetTimeLayoutItem,
            this.timeOfDayLayoutItem,
            this.alarmTimeLayoutItem,
            this.resetAlarmLayoutItem,
            this.urgencyLayoutItem,
            this.ignoreLayoutItem,
            this.taskLinkLayoutItem,
            this.emptySpaceItem,
            this.closeLayoutItem});
            this.rootGroup.Location = new System.Drawing.Point(0, 0);
            this.rootGroup.Name = "rootGroup";
            this.rootGroup.Size = new System.Drawing.Size(420, 400);
            this.rootGroup.TextVisible = false;
            // 
            // layout items: one row per editor, its button to the right
            // 
            SetLayoutItem(this.notesLayoutItem, this.notesMemo, null, 0, 0, 400, 120);
            SetLayoutItem(this.categoryLayoutItem, this.categoryComboBox, Resources.Captions_Category, 0, 120, 400, 24);
            SetLayoutItem(this.noteLayoutItem, this.noteSearchLookUp, Resources.Captions_Notes, 0, 144, 400, 24);
            SetLayoutItem(this.startDateLayoutItem, this.startDateEdit, Resources.Captions_StartDate, 0, 168, 300, 24);
            SetLayoutItem(this.resetDateLayoutItem, this.resetDateButton, null, 300, 168, 100, 24);
            SetLayoutItem(this.startTimeLayoutItem, this.alarmTimeEdit, Resources.Captions_StartTime, 0, 192, 300, 24);
            SetLayoutItem(this.resetTimeLayoutItem, this.resetTimeButton, null, 300, 192, 100, 24);
            SetLayoutItem(this.timeOfDayLayoutItem, this.setTimeOfDayButton, null, 0, 216, 400, 24);
            SetLayoutItem(this.alarmTimeLayoutItem, this.startTimeEdit, Resources.Captions_AlarmTime, 0, 240, 300, 24);
            SetLayoutItem(this.resetAlarmLayoutItem, this.resetAlarmButton, null, 300, 240, 100, 24);
            SetLayoutItem(this.urgencyLayoutItem, this.urgencyLink, Resources.Captions_Urgency, 0, 264, 300, 24);
            SetLayoutItem(this.ignoreLayoutItem, this.ignoreButton, null, 300, 264, 100, 24);
            SetLayoutItem(this.taskLinkLayoutItem, this.taskLink, Resources.Captions_Repeat, 0, 288, 400, 24);
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 312);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new System.Drawing.Size(300, 68);
            SetLayoutItem(this.closeLayoutItem, this.closeButton, null, 300, 312, 100, 68);
            // 
            // TaskEditXtraForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 400);
            this.Controls.Add(this.layoutControl);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "TaskEditXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static EditorButton CreateEditorButton(ButtonPredefines kind, string caption, object tag)
        {
            return new EditorButton(kind, caption, -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null,
                                    new DevExpress.Utils.KeyShortcut(Keys.None), null, null, tag, null, true);
        }

        private static void SetLayoutItem(DevExpress.XtraLayout.LayoutControlItem item, Control control, string caption, int x, int y, int width, int height)
        {
            item.Control = control;
            item.Name = control.Name + "LayoutItem";
            item.Location = new System.Drawing.Point(x, y);
            item.Size = new System.Drawing.Size(width, height);
            item.Text = caption;
            item.TextVisible = caption != null;
        }

        private class UrgencyHandler
        {
            private const int InitialState = 0;
            private readonly DevExpress.XtraEditors.HyperLinkEdit urgencyLink;
            private readonly Task task;
            [Service]
            private DateProviders.IDateSource timeProvider;

            public UrgencyHandler(DevExpress.XtraEditors.HyperLinkEdit urgencyLink, Task task)
            {
                AppServices.Instance.InjectServices(this);
                this.urgencyLink = urgencyLink;
                this.task = task;
                this.urgencyLink.ButtonClick += new ButtonPressedEventHandler(this.OnUrgencyButtonPressed);
            }

            public event EventHandler Changed;

            private void OnChanged(EventArgs e)
            {
                EventHandler infoEvent = this.Changed;
                if (infoEvent != null)
                {
                    infoEvent(this, e);
                }
            }

            private void OnUrgencyButtonPressed(object sender, ButtonPressedEventArgs e)
            {
                string tag = (string) e.Button.Tag;
                if (tag == Resources3.StringTable.MdSjGGxXpi(944))
                {
                    this.task.UrgencyCount = 0;
                    this.UpdateButtonState();
                    this.OnChanged(EventArgs.Empty);
                    return;
                }

                Polenter.DesktopReminder.Model.TimeUnit unit = Polenter.DesktopReminder.Model.TimeUnit.Day;
                if (tag == Resources3.StringTable.MdSjGGxXpi(2432))
                {
                    unit = Polenter.DesktopReminder.Model.TimeUnit.Week;
                }
                else if (tag == Resources3.StringTable.MdSjGGxXpi(2436))
                {
                    unit = Polenter.DesktopReminder.Model.TimeUnit.Month;
                }

                if (unit != this.task.UrgencyUnit)
                {
                    this.task.UrgencyCount = 0;
                }
                this.task.UrgencyUnit = unit;
                this.task.UrgencyCount += 1;
                this.UpdateButtonState();
                this.OnChanged(EventArgs.Empty);
            }

            public void UpdateButtonState()
            {
                this.urgencyLink.Properties.Buttons[0].Enabled = this.task.UrgencyCount != 0;
            }
        }

        private class TimeOffsetHandler
        {
            private const int MinuteStepSmall = 1;
            private const int MinuteStepLarge = 2;
            private readonly TimeEdit timeEdit;
            private readonly TimeEdit endEdit;
            [Service]
            private DateProviders.IDateSource timeProvider;

            public TimeOffsetHandler(TimeEdit timeEdit, TimeEdit endEdit)
            {
                AppServices.Instance.InjectServices(this);
                this.timeEdit = timeEdit;
                this.endEdit = endEdit;
                this.timeEdit.ButtonClick += new ButtonPressedEventHandler(this.OnButtonPressed);
            }

            private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
            {
                string tag = (string) e.Button.Tag;
                this.ApplyTimeCommand(tag);
            }

            public void ApplyTimeCommand(string shortcut)
            {
                if (shortcut == Resources3.StringTable.MdSjGGxXpi(944))
                {
                    this.timeEdit.Time = this.endEdit.Time;
                }
                else if (shortcut == Resources3.StringTable.MdSjGGxXpi(940))
                {
                    this.timeEdit.Time = this.timeProvider.GetCurrentTime(true);
                }
                else if (shortcut == Resources3.StringTable.MdSjGGxXpi(2440))
                {
                    this.timeEdit.Time = this.timeEdit.Time.AddMinutes((double) -this.timeEdit.Time.Minute);
                }

                if (shortcut.StartsWith(Resources3.StringTable.MdSjGGxXpi(932)) || shortcut.StartsWith(Resources3.StringTable.MdSjGGxXpi(544)))
                {
                    this.timeEdit.Time = this.timeEdit.Time.AddMinutes((double) int.Parse(shortcut));
                }
                this.UpdateButtonStates();
            }

            public void UpdateButtonStates()
            {
                TimeSpan endTime = this.endEdit.Time.TimeOfDay;
                TimeSpan timeSpan = this.timeEdit.Time.TimeOfDay;
                bool enabled = endTime != timeSpan;
                this.timeEdit.Properties.Buttons[1].Enabled = enabled;
                this.timeEdit.Properties.Buttons[2].Enabled = timeSpan.Minutes != 0;
            }

            public void SetEditorEnabled(bool value)
            {
                this.timeEdit.Enabled = value;
                if (value)
                {
                    this.UpdateButtonStates();
                }
            }
        }

        private class DateOffsetHandler
        {
            private const int DefaultStep = 1;
            private readonly DateEdit dateEdit;
            [Service]
            private DateProviders.IDateSource timeProvider;

            public DateOffsetHandler(DateEdit dateEdit)
            {
                AppServices.Instance.InjectServices(this);
                this.dateEdit = dateEdit;
                this.dateEdit.ButtonClick += new ButtonPressedEventHandler(this.OnDateButtonPressed);
            }

            private void OnDateButtonPressed(object sender, ButtonPressedEventArgs e)
            {
                string tag = e.Button.Tag != null ? e.Button.Tag.ToString() : string.Empty;
                if (tag == Resources3.StringTable.MdSjGGxXpi(928))
                {
                    this.dateEdit.DateTime = this.timeProvider.GetCurrentTime(true).Date;
                }
                else if (tag == Resources3.StringTable.MdSjGGxXpi(2444))
                {
                    this.dateEdit.DateTime = this.dateEdit.DateTime.AddDays(1.0);
                }
                else if (tag == Resources3.StringTable.MdSjGGxXpi(2448))
                {
                    this.dateEdit.DateTime = this.dateEdit.DateTime.AddDays(7.0);
                }
                else if (tag == Resources3.StringTable.MdSjGGxXpi(2452))
                {
                    this.dateEdit.DateTime = this.dateEdit.DateTime.AddMonths(1);
                }
                else if (tag == Resources3.StringTable.MdSjGGxXpi(2456))
                {
                    DateTime selected = PickDate(this.dateEdit.DateTime);
                    if (selected != DateTime.MinValue)
                    {
                        this.dateEdit.DateTime = selected;
                    }
                }
                this.UpdateButtonStates();
            }

            private static DateTime PickDate(DateTime current)
            {
                DateTime result;
                using (CalendarForm form = new CalendarForm())
                {
                    DateTime definedDate = new DateTime(current.Year, 1, 1);
                    form.SetStartDate(definedDate);
                    form.SetSelectedDate(current);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        result = form.GetSelectedDate();
                    }
                    else
                    {
                        result = DateTime.MinValue;
                    }
                }
                return result;
            }

            public void UpdateButtonStates()
            {
                DateTime today = this.timeProvider.GetCurrentTime().Date;
                bool enabled = !this.dateEdit.DateTime.Date.Equals(today);
                this.dateEdit.Properties.Buttons[1].Enabled = enabled;
            }
        }

        private class TimeSelectionHandler
        {
            private const int FirstStep = 1;
            private const int SecondStep = 2;
            private readonly TimeEdit timeEdit;
            [Service]
            private DateProviders.IDateSource timeProvider;

            public TimeSelectionHandler(TimeEdit timeEdit)
            {
                AppServices.Instance.InjectServices(this);
                this.timeEdit = timeEdit;
                this.timeEdit.ButtonClick += new ButtonPressedEventHandler(this.OnButtonPressed);
            }

            public void SetEditorEnabled(bool value)
            {
                this.timeEdit.Enabled = value;
                if (value)
                {
                    this.UpdateButtonStates();
                }
            }

            private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
            {
                string tag = (string) e.Button.Tag;
                this.ApplyPresetTime(tag);
            }

            public void ApplyPresetTime(string key)
            {
                if (key == Resources3.StringTable.MdSjGGxXpi(940))
                {
                    DateTime now = this.timeProvider.GetCurrentTime(true);
                    DateTime date = this.timeEdit.Time.Date;
                    this.timeEdit.Time = new DateTime(date.Year, date.Month, date.Day, now.Hour, now.Minute, now.Second);
                }

                if (key == Resources3.StringTable.MdSjGGxXpi(2440))
                {
                    if (this.timeEdit.Time.Minute == 0)
                    {
                        return;
                    }
                    this.timeEdit.Time = this.timeEdit.Time.AddHours(1.0).AddMinutes((double) -this.timeEdit.Time.Minute);
                }

                if (key.StartsWith(Resources3.StringTable.MdSjGGxXpi(932)) || key.StartsWith(Resources3.StringTable.MdSjGGxXpi(544)))
                {
                    this.timeEdit.Time = this.timeEdit.Time.AddMinutes((double) int.Parse(key));
                }
                this.UpdateButtonStates();
            }

            public void UpdateButtonStates()
            {
                TimeSpan timeSpan = this.timeEdit.Time.TimeOfDay;
                bool enabled = timeSpan != this.timeProvider.GetCurrentTime(true).TimeOfDay;
                this.timeEdit.Properties.Buttons[1].Enabled = enabled;
                this.timeEdit.Properties.Buttons[2].Enabled = timeSpan.Minutes != 0;
            }
        }

        internal partial class CategoryEditBinder
        {
            private const int DefaultIndex = 0;
            private readonly CategoryComboBoxEdit categoryEdit;
            [Service]
            private CalendarSyncController categoryService;
            [Service]
            private SyncManager taskService;
            private TaskCommandHandler presenter;

            public CategoryEditBinder(CategoryComboBoxEdit categoryEdit)
            {
                this.categoryEdit = categoryEdit;
                // Injection sets Presenter, which subscribes LoadCategories to the handler.
                AppServices.Instance.InjectServices(this);
                this.categoryEdit.ButtonClick += new ButtonPressedEventHandler(this.HandleButtonPressed);
                // Items change only through LoadCategories, which selects each category it adds,
                // so the selection change stands for the item change.
                this.categoryEdit.SelectedIndexChanged += new EventHandler(this.HandleItemsChanged);
                this.UpdateButtonState();
            }

            [Service]
            public TaskCommandHandler Presenter
            {
                get
                {
                    return this.presenter;
                }
                set
                {
                    if (this.presenter != null)
                    {
                        this.presenter.CategoriesAdded -= new EventHandler<CategoryEvents.CategoryListEventArgs>(this.LoadCategories);
                    }
                    this.presenter = value;
                    if (this.presenter != null)
                    {
                        this.presenter.CategoriesAdded += new EventHandler<CategoryEvents.CategoryListEventArgs>(this.LoadCategories);
                    }
                }
            }
        }
    }
}
