/*
 * Builds and updates calendar appointments in the scheduler storage from reminder tasks.
 * CreateAppointmentFromTask asks the storage for a Pattern appointment when the task repeats and a
 * Normal one otherwise, then hands it to ApplyTaskToAppointment. That method checks the type, sets
 * the all-day flag, text, start, duration, label and task binding inside one update block, and
 * fills the recurrence info for repeated tasks. The private converters turn the task's repeat
 * interval, weekdays, week of month and text into scheduler values; ConvertWeekDays can also write
 * a default weekday back into the task.
 */
using System;
using DateUtilities;
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Model;
using TaskScheduling;

namespace AppointmentScheduling
{
    internal class TaskAppointmentMapper
    {
        private readonly TimeSpan minimumReminderTime;
        private readonly TimeSpan minimumDuration;
        /// <summary>
        /// Shared storage that creates the appointments and maps task label ids to scheduler label
        /// indexes.
        /// </summary>
        private readonly CustomSchedulerStorage schedulerStorage;

        /// <summary>
        /// A task with a time of day lasts half an hour in the calendar, one without a whole day.
        /// </summary>
        public TaskAppointmentMapper(CustomSchedulerStorage schedulerStorage)
        {
            this.schedulerStorage = schedulerStorage;
            this.minimumDuration = TimeSpan.FromMinutes(30);
            this.minimumReminderTime = TimeSpan.FromDays(1);
        }

        public CustomAppointment CreateAppointmentFromTask(Task task)
        {
            CustomAppointment appointment;
            // The type chosen here must match the task, because ApplyTaskToAppointment throws for
            // a repeated task on a non-Pattern appointment and for a one-off task on a non-Normal
            // appointment.
            if (task.IsRepeated)
            {                
                appointment = (CustomAppointment)this.schedulerStorage.CreateAppointment(AppointmentType.Pattern);
            }
            else
            {
                appointment = (CustomAppointment)this.schedulerStorage.CreateAppointment(AppointmentType.Normal);
            }

            this.ApplyTaskToAppointment(appointment, task);

            return appointment;
        }

        public void ApplyTaskToAppointment(CustomAppointment appointment, Task task)
        {           
            // Only Normal with a one-off task or Pattern with a repeated task passes; any other
            // type fails one of the two checks. The checks run before BeginUpdate, so a rejected
            // appointment is left unchanged.
            if (appointment.Type != AppointmentType.Normal && !task.IsRepeated)
            {
                throw new ArgumentException(string.Format(Polenter.DesktopReminder.Properties.Resources.ImpossibleTaskToAppointmentConversion, task.IsRepeated, appointment.Type, AppointmentType.Normal));
            }
            if (appointment.Type != AppointmentType.Pattern && task.IsRepeated)
            {
                throw new ArgumentException(string.Format(Polenter.DesktopReminder.Properties.Resources.ImpossibleTaskToAppointmentConversion, task.IsRepeated, appointment.Type, AppointmentType.Pattern));
            }

            // The try/finally makes sure EndUpdate is called even if a later step throws, so the
            // appointment never stays in update mode.
            appointment.BeginUpdate();
            try
            {
                appointment.AllDay = !task.IsTimeOfDayDefined;

                // scheduler doesn't work properly with invalid strings (empty , too long (> 255), empty lines between the text)
                Tuple<string, string> subjectDescription = ConvertToAppointmentSubjectDescription(task);
                // A null part leaves the existing value. This happens when the text is made only
                // of line breaks: splitting yields no lines, so subject and description stay as
                // they were.
                if (subjectDescription.Item1 != null)
                {
                    appointment.Subject = subjectDescription.Item1;
                }

                if (subjectDescription.Item2 != null)
                {
                    appointment.Description = subjectDescription.Item2;
                }

                // All-day tasks start at midnight; for example, a start of 14:30 on some date
                // becomes 00:00 of that date, and the duration becomes one day.
                appointment.Start = task.IsTimeOfDayDefined ? task.StartTime : task.StartTime.Date;
                appointment.Duration = task.IsTimeOfDayDefined ? this.minimumDuration : this.minimumReminderTime;

                if (task.IsRepeated)
                {
                    this.ApplyRecurenceInfo(appointment.RecurrenceInfo, task);
                }

                appointment.LabelId = this.schedulerStorage.GetLabelIndexForCategory(task.LabelId);

                // Binds the task's snapshot to the appointment so it can be traced back to its task
                // when saved.
                appointment.SetBinding(task.GetContext());
            } 
            finally
            {
                appointment.EndUpdate();
            }
        }        

        private void ApplyRecurenceInfo(RecurrenceInfo recurrenceInfo, Task task)
        {
            recurrenceInfo.BeginUpdate();
            try
            {
                recurrenceInfo.AllDay = !task.IsTimeOfDayDefined;
                // Day and month come from the start date; a start on 15 March gives DayNumber 15
                // and Month 3.
                recurrenceInfo.DayNumber = task.StartTime.Day;
                recurrenceInfo.Duration = task.IsTimeOfDayDefined ? this.minimumDuration : this.minimumReminderTime;
                recurrenceInfo.Month = task.StartTime.Month;
                recurrenceInfo.Periodicity = task.RepeatFrequency;
                // Tasks carry no end, so every repeated appointment recurs without limit.
                recurrenceInfo.Range = RecurrenceRange.NoEndDate;

                // scheduler designer requires recurrence infos without time
                recurrenceInfo.Start = task.IsTimeOfDayDefined ? task.StartTime : task.StartTime.Date;
                recurrenceInfo.Type = ConvertToRecurrenceType(task.RepeatInterval);
                recurrenceInfo.WeekDays = ConvertWeekDays(task);

                WeekOfMonth weekOfMonth = ConvertWeekOfMonth(task);                        
                // When the recurrence already says Last and the start date falls in the fourth
                // week, Last is kept and not replaced by Fourth; every other combination takes the
                // computed value.
                if (recurrenceInfo.WeekOfMonth != WeekOfMonth.Last || weekOfMonth != WeekOfMonth.Fourth)
                {
                    recurrenceInfo.WeekOfMonth = weekOfMonth;
                }
            }
            finally
            {
                recurrenceInfo.EndUpdate();
            }
        }

        private static WeekOfMonth ConvertWeekOfMonth(Task task)
        {
            // Tasks with the default repeat mode get no week of month.
            if (task.RepeatMode == default(RepeatMode))
            {
                return WeekOfMonth.None;
            }

            // Weeks 1 to 4 map to First to Fourth and week 5 to Last; any other number falls back
            // to First.
            int weekNo = DateHelper.WeekOfMonth(task.StartTime.Day);

            switch (weekNo)
            {
                case 1:
                    return WeekOfMonth.First;
                case 2:
                    return WeekOfMonth.Second;
                case 3:
                    return WeekOfMonth.Third;
                case 4:
                    return WeekOfMonth.Fourth;
                case 5:
                    return WeekOfMonth.Last;
                default:
                    return WeekOfMonth.First;
            }
        }

        private static WeekDays ConvertWeekDays(Task task)
        {
            // The default WeekDays is empty, and each flag is toggled at most once below, so the
            // XOR acts as adding that day.
            WeekDays weekDays = new WeekDays();
            if (task.RepeatInterval == TimeUnit.Week)
            {
                DaysOfWeek taskDaysOfWeek;
                if (task.RepeatDaysOfWeek == default(DaysOfWeek))
                {
                    // Side effect: a weekly task with no days picked gets its start weekday stored
                    // back into the task. For example, a Wednesday start yields the Wednesday flag
                    // both in the task and in the result.
                    task.RepeatDaysOfWeek = TaskScheduleHelpers.ToDaysOfWeekFlag(task.StartTime.DayOfWeek);
                }

                taskDaysOfWeek = task.RepeatDaysOfWeek;

                if ((taskDaysOfWeek & DaysOfWeek.Monday) == DaysOfWeek.Monday)
                {
                    weekDays ^= WeekDays.Monday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday)
                {
                    weekDays ^= WeekDays.Tuesday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday)
                {
                    weekDays ^= WeekDays.Wednesday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Thursday) == DaysOfWeek.Thursday)
                {
                    weekDays ^= WeekDays.Thursday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Friday) == DaysOfWeek.Friday)
                {
                    weekDays ^= WeekDays.Friday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Saturday) == DaysOfWeek.Saturday)
                {
                    weekDays ^= WeekDays.Saturday;
                }
                if ((taskDaysOfWeek & DaysOfWeek.Sunday) == DaysOfWeek.Sunday)
                {
                    weekDays ^= WeekDays.Sunday;
                }
                return weekDays;
            }

            // Daily tasks repeat on every day. For other intervals, relative mode uses the start
            // date's weekday, and any other mode uses every day.
            if (task.RepeatInterval == TimeUnit.Day)
            {
                return WeekDays.EveryDay;
            }

            if (task.RepeatMode == RepeatMode.Relative)
            {
                return TaskScheduleHelpers.ToSchedulerWeekDay(task.StartTime.DayOfWeek);
            }
            return WeekDays.EveryDay;
        }

        /// <summary>
        /// Any unit other than Day, Week or Month maps to Yearly.
        /// </summary>
        private static RecurrenceType ConvertToRecurrenceType(TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Day:
                    return RecurrenceType.Daily;
                case TimeUnit.Week:
                    return RecurrenceType.Weekly;
                case TimeUnit.Month:
                    return RecurrenceType.Monthly;
                default:
                    return RecurrenceType.Yearly;
            }
        }

        private static Tuple<string, string> ConvertToAppointmentSubjectDescription(Task task)
        {
            // Null or empty text gives an empty subject and leaves the description unchanged.
            if (string.IsNullOrEmpty(task.Text))
            {
                return new Tuple<string, string>("", null);
            }

            // scheduler doesn't match the text into subject and description correctly
            string text = TaskScheduleHelpers.GetTaskText(task);

            // Text shorter than 255 characters on one line is used whole as the subject; a
            // 254-character line passes, a 255-character one goes on to the split.
            if (text.Length < 255 && !text.Contains(System.Environment.NewLine))
            {                
                return new Tuple<string, string>(text, null);
            }

            string subjectDescriptionSeperator = System.Environment.NewLine;
            // RemoveEmptyEntries drops blank lines, so the subject is the first non-empty line and
            // the description holds every later one.
            string[] splittedText = text.Split(new string[] { subjectDescriptionSeperator }, StringSplitOptions.RemoveEmptyEntries);

            string subject = splittedText.Length > 0 ? splittedText[0] : null;
            string overflow = null;
            // The subject is cut to 254 characters. For a 300-character first line, the first 254
            // stay in the subject, and the other 46 are put before the description with a line
            // break between them. A line of exactly 255 characters moves its last character.
            if (subject != null && subject.Length >= 255)
            {
                overflow = subject.Substring(254);
                subject = subject.Substring(0, 254);
            }

            // The remaining non-empty lines are rejoined with line breaks; with only one line the
            // description is null unless overflow fills it.
            string description = splittedText.Length > 1 ? string.Join(subjectDescriptionSeperator, splittedText, 1, splittedText.Length - 1) : null;
            if (overflow != null)
            {
                description = description == null ? overflow : overflow + subjectDescriptionSeperator + description;
            }

            return new Tuple<string, string>(subject, description);
        }
    }
}
