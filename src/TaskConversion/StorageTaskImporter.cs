/*
 * Imports tasks from a file saved by the disk task storage. Loading produces data-layer tasks, and
 * each one is converted into a new model Task in the caller's session. The conversion moves the
 * time of day into the start time and maps the reminder offset to urgency. It copies the repeat
 * settings, filling in a weekday when none is set, and derives the alarm time from the alarm's
 * pre-trigger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using DevExpress.Xpo;

using Polenter.DesktopReminder.Data;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.DesktopReminder.Services.Core;

using ImportErrors;
using Synchronization2;
using TaskQueries;
using TaskScheduling;

using Task = Polenter.DesktopReminder.Model.Task;
using DataTask = Polenter.DesktopReminder.Data.Task;

namespace TaskConversion
{
    internal class StorageTaskImporter : ITaskQuery
    {
        public StorageTaskImporter(SyncManager syncManager)
        {
        }

        /// <summary>
        /// Only a SerializationException is turned into an ImportException; every other exception
        /// from loading or conversion propagates unchanged.
        /// </summary>
        public List<Task> QueryTasks(string fileName, Session session)
        {
            try
            {
                DiskTaskStorage storage = new DiskTaskStorage();
                TaskCollection list = storage.LoadTasks(fileName);
                List<Task> result = ConvertTasks(list, session);
                return result;
            }
            catch (SerializationException ex)
            {
                string s = string.Format(Resources.Errors_FileXIsInvalid, fileName);
                throw new ImportException(s, ex);
            }
        }

        public Task ConvertTask(DataTask source, Session session)
        {
            Task result;
            // unique persistence -> db changes even if we reload application
            Guid guid = Guid.NewGuid();
            result = new Task(session) 
            { 
                Id = guid.ToString(),
                StartTime = source.StartDate
            };
            result.IsTimeOfDayDefined = source.IsDayTimeDefined;
            // When a time of day is defined, its TimeSpan is added to the start date; a time of
            // 08:30 gives StartDate plus 8 h 30 min.
            if (source.IsDayTimeDefined)
            {
                result.StartTime = result.StartTime.Add(source.DayTimeOptions.Time);
            }

            result.UrgencyCount = source.RemindOffset.Count;
            result.UrgencyUnit = source.RemindOffset.Unit;
            result.Text = source.Text;
            result.IsRepeated = source.IsTaskRepeated;

            result.RepeatDaysOfWeek = source.RepeatOptions.DayOfWeek;
            // When the source has no repeat weekdays, the weekday of StartTime is used instead, as
            // adjusted by the time of day above.
            if ((result.RepeatDaysOfWeek == DaysOfWeek.None))
            {
                result.RepeatDaysOfWeek = TaskScheduleHelpers.ToDaysOfWeekFlag(result.StartTime.DayOfWeek);
            }
            result.RepeatFrequency = source.RepeatOptions.DayCount;
            result.RepeatInterval = source.RepeatOptions.Interval;
            result.RepeatMode = source.RepeatOptions.Mode;

            // The pre-trigger count is negated so the alarm comes before the start. For example, a
            // pre-trigger of 15 minutes on a 09:00 start gives 08:45.
            if (source.DayTimeOptions.Alarm != null)
            {
                result.AlarmMode = AlarmMode.Default;
                result.AlarmTime = TaskScheduleHelpers.AddTimeUnits(result.StartTime,
                    -source.DayTimeOptions.Alarm.AlarmPreTrigger.Count,
                    source.DayTimeOptions.Alarm.AlarmPreTrigger.Unit);
            }
            else
            {
                // Without an alarm the mode is set to NoSound and AlarmTime is not assigned.
                result.AlarmMode = AlarmMode.NoSound;
            }

            return result;
        }

        /// <summary>
        /// Produces one task per source item, in source order and with no filtering. Each converted
        /// task gets a fresh Guid, so importing the same file twice yields two sets of tasks.
        /// </summary>
        public List<Task> ConvertTasks(IEnumerable<DataTask> source, Session session)
        {
            List<Task> result = new List<Task>();
            foreach (var task in source)
            {
                var newTask = ConvertTask(task, session);
                result.Add(newTask);
            }
            return result;
        }
    }
}
