/*
 * Imports an iCalendar file as tasks. The file is loaded into a temporary in-memory DevExpress
 * scheduler storage, separate from the XPO database. Each appointment is then mapped onto a new
 * Task in the caller's session by an AppointmentTaskMapper built from the application's scheduler
 * storage. Any failure during loading or mapping is rethrown as an ImportException whose message
 * names the file, with the original exception kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using DevExpress.Xpo;
using DevExpress.XtraScheduler;

using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;

using Polenter.DesktopReminder.Design.Calendar;
using ImportErrors;
using TaskQueries;

namespace Import
{
    internal class CalendarImporter : ITaskQuery
    {
        /// <summary>
        /// Created once per importer and reused for every appointment in every imported file.
        /// </summary>
        private readonly AppointmentTaskMapper converter;

        /// <summary>
        /// The calendar's storage maps the imported labels to categories.
        /// </summary>
        public CalendarImporter(CustomSchedulerStorage storage)
        {
            converter = new AppointmentTaskMapper(storage);
        }

        public List<Task> QueryTasks(string fileName, Session session)
        {
            List<Task> result = new List<Task>();
            try
            {
                // SchedulerStorage = in memory storage of calendar/appointments (independent from xpo database)
                using (SchedulerStorage storage = new SchedulerStorage())
                {
                    // Import the iCal file.
                    storage.ImportFromICalendar(fileName);

                    foreach (Appointment appointment in storage.Appointments.Items)
                    {
                        appointment.LabelId = 0; // to avoid exception if appointment label is not defined: https://www.devexpress.com/Support/Center/Question/Details/Q530899

                        Task task = GetCalendarItem(appointment, session);
                        if (task != null)
                        {
                            result.Add(task);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string s = string.Format(Resources.Errors_FileXIsInvalid, fileName);
                throw new ImportException(s, ex);
            }
        }

        private Task GetCalendarItem(Appointment source, Session session)
        {
            // The task is created in the caller's session, and this method does not commit it.
            Task result = new Task(session);
            converter.MapAppointmentToTask(source, result);
            return result;
        }
    }
}
