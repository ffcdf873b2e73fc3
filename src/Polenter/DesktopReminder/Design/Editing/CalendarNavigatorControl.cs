/*
 * A DevExpress date navigator that keeps its view starting on January 1. After a click on a scroll
 * arrow or the Today button, it moves the start date back to the first day of whatever year the
 * view then starts in. The click position comes from the current cursor, not from the event
 * arguments.
 */
namespace Polenter.DesktopReminder.Design.Editing
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors.Calendar;
    using DevExpress.XtraScheduler;

    public class CalendarNavigatorControl : DateNavigator
    {
        public void SetStartDate(DateTime date)
        {
            ChangeStartDate(date);
        }

        protected override void OnClick(EventArgs e)
        {
            // The base handling runs first, so StartDate is read only after the base click has had
            // its effect.
            base.OnClick(e);

            CalendarHitInfo hitInfo = GetHitInfo();

            if (hitInfo == null)
            {
                return;
            }

            if (hitInfo.InfoType == CalendarHitInfoType.LeftArrow || hitInfo.InfoType == CalendarHitInfoType.RightArrow)
            {
                HandleStartDateChange();
            }
        }

        private void HandleStartDateChange()
        {
            DateTime startDate = StartDate;
            // For example, a start date of 15 May becomes 1 January of that same year.
            DateTime yearStart = new DateTime(startDate.Year, 1, 1);
            SetStartDate(yearStart);
        }

        protected override void OnTodayButtonClick(object sender, EventArgs e)
        {
            base.OnTodayButtonClick(sender, e);

            HandleStartDateChange();
        }

        private CalendarHitInfo GetHitInfo()
        {
            Point point = Cursor.Position;
            point = PointToClient(point);
            // The button and the click count of 2 are fixed values used only for hit testing. The
            // cursor's screen position is first converted to client coordinates.
            MouseEventArgs mouseEventArgs = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 2, point.X, point.Y, 0);
            CalendarHitInfo hitInfo = GetHitInfo(mouseEventArgs);
            return hitInfo;
        }
    }
}
