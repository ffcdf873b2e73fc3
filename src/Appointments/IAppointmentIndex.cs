using System;

namespace Appointments
{
    /// <summary>
    /// Tells the date navigator which days have tasks.
    /// </summary>
    public interface IAppointmentIndex
    {
        bool ContainsAppointmentsWithDate(DateTime date);
    }
}
