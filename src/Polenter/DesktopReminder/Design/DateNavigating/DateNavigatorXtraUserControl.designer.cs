namespace Polenter.DesktopReminder.Design.DateNavigating
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Calendar;
    using DevExpress.XtraScheduler;

    using Polenter.Services;

    using App.Events;
    using Appointments;
    using CalendarHighlighting;
    using DateProviders;
    using DateUtilities;
    using Resources3;
    using Skins;
    using TimeEvents;

    public class DateNavigatorXtraUserControl : XtraUserControl
    {
        private CalendarHighlighting.CalendarDateHighlighter highlighter;

        [Service]
        private SkinSettings skinSettings;

        [Service]
        private IDateSource dateSource;

        [Service]
        private ITimeNotifier timeNotifier;

        private IContainer components;

        private CustomDateNavigator dateNavigator;

        public DateNavigatorXtraUserControl()
        {
            InitializeComponent();
        }

        internal IAppointmentIndex GetSelection()
        {
            return highlighter.GetAppointments();
        }

        internal void SetSelection(IAppointmentIndex value)
        {
            highlighter.SetAppointments(value);
        }

        internal SchedulerControl GetSchedulerControl()
        {
            return dateNavigator.SchedulerControl;
        }

        internal void SetSchedulerControl(SchedulerControl value)
        {
            dateNavigator.SchedulerControl = value;
        }

        internal string GetFormattedDate()
        {
            string formattedDate = DateHelper.DescribeDate(dateNavigator.DateTime, false, false);
            return formattedDate;
        }

        internal CustomDateNavigator GetCalendar()
        {
            return dateNavigator;
        }

        private void EnableBoldAppointmentDates()
        {
            dateNavigator.BoldAppointmentDates = true;
        }

        public void Initialize()
        {
            AppServices.Instance.InjectServices(this);
            highlighter = new CalendarHighlighting.CalendarDateHighlighter(dateNavigator, skinSettings);
            UpdateSelectedDate();
            SubscribeControlHandlers();
            OnCaptionChanged(EventArgs.Empty);
        }

        private void SubscribeControlHandlers()
        {
            timeNotifier.NewDayHasCome += new EventHandler<TimeTickEventArgs>(onNewDayHasCome);
            dateNavigator.DoubleClick += new EventHandler(OnNavigatorDoubleClick);
            dateNavigator.EditDateModified += new EventHandler(OnEditDateModified);
        }

        private void OnEditDateModified(object sender, EventArgs e)
        {
            OnCaptionChanged(e);
        }

        public event EventHandler CaptionChanged;

        private void OnCaptionChanged(EventArgs e)
        {
            EventHandler handler = CaptionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnNavigatorDoubleClick(object sender, EventArgs e)
        {
            Point mousePosition = Cursor.Position;
            mousePosition = dateNavigator.PointToClient(mousePosition);
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 2, mousePosition.X, mousePosition.Y, 0);
            CalendarHitInfo hitInfo = dateNavigator.GetHitInfo(args);

            if (hitInfo == null)
            {
                return;
            }

            if (hitInfo.HitDate == DateTime.MinValue)
            {
                return;
            }

            OnDateDoubleClick(e);
        }

        private void onNewDayHasCome(object sender, TimeTickEventArgs e)
        {
            UpdateSelectedDate();
        }

        private void UpdateSelectedDate()
        {
            if (highlighter != null)
            {
                highlighter.SetSelectedDate(dateSource.GetCurrentTime().Date);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            dateNavigator.Enabled = this.Enabled;
        }

        public event EventHandler DateDoubleClick;

        private void OnDateDoubleClick(EventArgs e)
        {
            EventHandler handler = DateDoubleClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void RefreshBoldDates()
        {
            dateNavigator.Refresh();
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
            dateNavigator = new CustomDateNavigator();
            ((ISupportInitialize)(dateNavigator)).BeginInit();
            this.SuspendLayout();
            dateNavigator.DateTime = new DateTime(2011, 11, 24, 0, 0, 0, 0);
            dateNavigator.Dock = DockStyle.Fill;
            dateNavigator.HotDate = null;
            dateNavigator.Location = new Point(0, 0);
            dateNavigator.Name = StringTable.DecodeString(336);
            dateNavigator.ShowTodayButton = false;
            dateNavigator.Size = new Size(821, 156);
            dateNavigator.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(dateNavigator);
            this.Name = StringTable.DecodeString(340);
            this.Size = new Size(821, 156);
            ((ISupportInitialize)(dateNavigator)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
