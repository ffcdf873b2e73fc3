/*
 * Event data that carries an array of CustomAppointment instances.
 */
using System;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Design.Calendar
{
    public class CustomAppointmentEventArgs:EventArgs
    {
        #region Members
        private CustomAppointment[] appointments;
        #endregion Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentEventArgs(CustomAppointment[] appointments)
        {
            // The array is stored by reference without a null check, and the private setter means
            // it is only set here.
            Appointments = appointments;
        }

        #region Properties
        public CustomAppointment[] Appointments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return appointments;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                appointments = value;
            }
        }
        #endregion Properties
    }
}
