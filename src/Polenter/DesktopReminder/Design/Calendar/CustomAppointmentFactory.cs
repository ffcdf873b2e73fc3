/*
 * Makes the scheduler build a CustomAppointment for every appointment type it requests.
 */
using DevExpress.XtraScheduler;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Design.Calendar
{
    public class CustomAppointmentFactory:IAppointmentFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Appointment CreateAppointment(AppointmentType type)
        {
            return new CustomAppointment((type));
        }
    }
}
