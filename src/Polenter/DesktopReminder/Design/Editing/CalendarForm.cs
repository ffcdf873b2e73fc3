/*
 * Shows a calendar dialog that marks today's date and puts a description of the calendar's current
 * date in the title bar. On load, outside the designer, it injects its services, hooks calendar
 * and day-change events, then creates the highlighter. A day change from the time notifier moves
 * the highlight to the new today. Double-clicking a date or pressing Enter closes the form with
 * OK, and Escape closes it with Cancel. Callers set dates before showing the form and read the
 * chosen one with GetSelectedDate.
 */
namespace Polenter.DesktopReminder.Design.Editing
{
    using Polenter.Services; using System; using System.Collections; using System.Collections.Generic; using System.ComponentModel; using System.Diagnostics; using System.Diagnostics.CodeAnalysis; using System.Drawing; using System.Text; using System.Windows.Forms; using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Calendar;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using DateProviders;
    using StatusColors;
    using TimeEvents;
    using App.Events;
    using Skins;
    using CalendarHighlighting;
    using DateUtilities;

    public partial class CalendarForm : XtraForm
    {
        /// <summary>
        /// The service fields stay null until InjectServices runs in OnLoad, and they are never set
        /// in design mode.
        /// </summary>
        [Service]
        private ITimeNotifier timeNotifier;
        [Service]
        private IDateSource dateSource;
        [Service]
        private StatusColorProvider statusColorProvider;
        [Service]
        private SkinSettings skinSettings;
        private CalendarDateHighlighter dateHighlighter;
        public CalendarForm()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            // Injection must come first, because subscribing and the highlighter dereference
            // timeNotifier and skinSettings.
            AppServices.Instance.InjectServices(this);
            SubscribeEvents();
            dateHighlighter = new CalendarDateHighlighter(calendar, skinSettings);
            HighlightToday();
            UpdateCaption();
        }
        private void HighlightToday()
        {
            // Guards against a call before OnLoad has created the highlighter.
            if (dateHighlighter != null)
            {
                // Date drops the time of day, so 14:30 on a given day marks only that calendar
                // day.
                dateHighlighter.SetSelectedDate(dateSource.GetCurrentTime().Date);
            }
        }
        private void SubscribeEvents()
        {
            calendar.DoubleClick += new System.EventHandler(OnCalendarDoubleClick);
            calendar.EditDateModified += new System.EventHandler(OnCalendarEditDateModified);
            timeNotifier.NewDayHasCome += new EventHandler<TimeTickEventArgs>(OnNewDayHasCome);
        }
        private void OnNewDayHasCome(object sender, TimeTickEventArgs e)
        {
            HighlightToday();
        }
        private void OnCalendarDoubleClick(object sender, EventArgs e)
        {
            CalendarHitInfo hitInfo = GetHitInfoAtCursor();
            // A double-click on empty space or headers is ignored, because a HitDate of
            // DateTime.MinValue counts as no date.
            if (hitInfo == null || hitInfo.HitDate == DateTime.MinValue)
                return;
            DialogResult = DialogResult.OK;
        }
        private void OnCalendarEditDateModified(object sender, EventArgs e)
        {
            UpdateCaption();
        }
        private void UpdateCaption()
        {
            Text = DateHelper.DescribeDate(calendar.DateTime, true, true);
        }
        private CalendarHitInfo GetHitInfoAtCursor()
        {
            Point point = Cursor.Position;
            // Cursor.Position is in screen coordinates, but GetHitInfo needs coordinates relative
            // to the calendar.
            point = calendar.PointToClient(point);
            MouseEventArgs location = new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0);
            CalendarHitInfo hitInfo = calendar.GetHitInfo(location);
            return hitInfo;
        }
        public void SetStartDate(DateTime date)
        {
            calendar.SetStartDate(date);
        }
        public void SetSelectedDate(DateTime dateTime)
        {
            // Clearing first leaves exactly one selected date.
            calendar.Selection.Clear();
            calendar.Selection.Add(dateTime);
            calendar.DateTime = dateTime;
        }
        public DateTime GetSelectedDate()
        {
            // Only the first day of a multi-day selection is returned.
            return calendar.SelectionStart;
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Character 27 is Escape.
            if (e.KeyChar == 27)
            {
                DialogResult = DialogResult.Cancel;
                e.Handled = true;
            }
            else if (e.KeyChar == '\r')
            {
                DialogResult = DialogResult.OK;
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && timeNotifier != null)
            {
                // A new delegate for the same method removes the earlier handler, so the notifier
                // no longer holds a reference to this form.
                timeNotifier.NewDayHasCome -= new EventHandler<TimeTickEventArgs>(OnNewDayHasCome);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
