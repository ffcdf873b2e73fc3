namespace Polenter.DesktopReminder.Design.Editing
{
    using System;
    using System.Windows.Forms;
    using CalendarSync;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Polenter.DesktopReminder.Design.Controls;
    using Polenter.DesktopReminder.Model;
    using Polenter.Services;
    using Synchronization2;
    using Tasks.Commands;

    public partial class TaskEditXtraForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private class UrgencyHandler
        {
            private const int InitialState = 0;
            private readonly DevExpress.XtraEditors.HyperLinkEdit urgencyLink;
            private readonly Task task;
            [Service]
            private DateProviders.IDateSource timeProvider;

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
                        this.presenter.CategoriesDeleted -= new EventHandler<CategoryEvents.CategoryListEventArgs>(this.OnCategoriesDeleted);
                    }
                    this.presenter = value;
                    if (this.presenter != null)
                    {
                        this.presenter.CategoriesDeleted += new EventHandler<CategoryEvents.CategoryListEventArgs>(this.OnCategoriesDeleted);
                    }
                }
            }
        }
    }
}
