/*
 * Draws a DateNavigator's day cells through its CustomDrawDayNumberCell event: the selected date
 * is drawn bold and underlined, and dates the appointment index reports as holding appointments
 * are drawn bold. The setters store state and call Refresh so the cells repaint with the new
 * values. With no index set, the navigator's own BoldAppointmentDates bolding takes over and the
 * handler leaves those cells alone.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraScheduler;

namespace CalendarHighlighting
{
    class CalendarDateHighlighter
    {
        private readonly DateNavigator dateNavigator;
        private readonly Skins.SkinSettings skinSettings;
        private Appointments.IAppointmentIndex appointments;
        private DateTime selectedDate;

        public CalendarDateHighlighter(DateNavigator dateNavigator, Skins.SkinSettings skinSettings)
        {
            this.dateNavigator = dateNavigator;
            this.skinSettings = skinSettings;
            // Subscribing here routes each day cell paint through OnCustomDrawDayNumberCell.
            this.dateNavigator.CustomDrawDayNumberCell += OnCustomDrawDayNumberCell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetSelectedDate()
        {
            return this.selectedDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSelectedDate(DateTime date)
        {
            this.selectedDate = date;
            this.dateNavigator.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Appointments.IAppointmentIndex GetAppointments()
        {
            return this.appointments;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAppointments(Appointments.IAppointmentIndex value)
        {
            // Reference comparison, so setting the same index again skips the flag change and the
            // repaint.
            if (this.appointments == value)
            {
                return;
            }

            this.appointments = value;
            // A null index hands bolding back to the navigator's built-in logic; a non-null index
            // turns it off so only the handler bolds dates.
            this.dateNavigator.BoldAppointmentDates = (this.appointments == null);
            this.dateNavigator.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            if (skinSettings.IsPresetSkin1())
            {
                return;
            }

            if (!this.dateNavigator.Enabled)
            {
                return;
            }

            // DateTime equality includes the time part, so a selected value carrying a time of day
            // matches only a cell whose Date has that same time.
            if (e.Date == this.GetSelectedDate())
            {
                e.Style.Font = e.Cache.GetFont(e.Style.Font, (FontStyle.Bold | FontStyle.Underline));
                return;
            }

            if (this.dateNavigator.BoldAppointmentDates)
            {
                return;
            }

            bool hasAppointments = this.GetAppointments() != null && this.GetAppointments().ContainsAppointmentsWithDate(e.Date);
            if (hasAppointments)
            {
                e.Style.Font = e.Cache.GetFont(e.Style.Font, FontStyle.Bold);
            }
        }
    }
}
