/*
 * Static helpers for reminder tasks that convert weekday selections between the DaysOfWeek flags,
 * Sunday-based numbers 0 to 6 and the scheduler's WeekDays, and that move a task's start and alarm
 * times using the DevExpress recurrence calculator. They also classify a task as missed, today,
 * urgent or future, build localized schedule and task text, and load or delete tasks through an
 * XPO Session. FindNextOccurrence feeds both UpdateAlarmTime and GetNotificationMessage.
 * GetDayNumbers and GetRepeatIntervalText feed the summary builders, and BuildTaskDescription
 * feeds the formatted task text. Only the time-shifting and deleting methods change a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.XtraScheduler;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using DateUtilities;
using DateTimeText;
using TaskSnapshots;

namespace TaskScheduling
{
    internal static class TaskScheduleHelpers
    {
        /// <summary>
        /// Builds the day numbers in ascending order, Sunday as 0 through Saturday as 6, by testing
        /// each flag in turn. For example, Monday|Friday gives [1, 5], and DaysOfWeek.Nothing gives
        /// an empty array. The output is the inverse of ToDaysOfWeek.
        /// </summary>
        public static int[] GetDayNumbers(DaysOfWeek daysOfWeek)
        {
            List<int> result = new List<int>();
            if ((daysOfWeek & DaysOfWeek.Sunday) > 0)
            {
                result.Add(0);
            }
            if ((daysOfWeek & DaysOfWeek.Monday) > 0)
            {
                result.Add(1);
            }
            if ((daysOfWeek & DaysOfWeek.Tuesday) > 0)
            {
                result.Add(2);
            }
            if ((daysOfWeek & DaysOfWeek.Wednesday) > 0)
            {
                result.Add(3);
            }
            if ((daysOfWeek & DaysOfWeek.Thursday) > 0)
            {
                result.Add(4);
            }
            if ((daysOfWeek & DaysOfWeek.Friday) > 0)
            {
                result.Add(5);
            }
            if ((daysOfWeek & DaysOfWeek.Saturday) > 0)
            {
                result.Add(6);
            }
            return result.ToArray();
        }

        /// <summary>
        /// ORs one flag into the result for each number. Numbers outside 0 to 6 are skipped without
        /// error, and a repeated number only sets its flag again, so [1, 1, 9] gives Monday. An
        /// empty array gives DaysOfWeek.Nothing.
        /// </summary>
        public static DaysOfWeek ToDaysOfWeek(int[] daysOfWeek)
        {
            DaysOfWeek selectedDowsOfWeek = DaysOfWeek.Nothing;
            int[] values = daysOfWeek;
            for (int i = 0; i < values.Length; i++)
            {
                var day = values[i];

                switch (day)
                {
                    case 0:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Sunday;
                        break;
                    case 1:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Monday;
                        break;
                    case 2:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Tuesday;
                        break;
                    case 3:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Wednesday;
                        break;
                    case 4:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Thursday;
                        break;
                    case 5:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Friday;
                        break;
                    case 6:
                        selectedDowsOfWeek = selectedDowsOfWeek | DaysOfWeek.Saturday;
                        break;
                }
            }
            return selectedDowsOfWeek;
        }

        /// <summary>
        /// Rotates the day list so that days at or after startDayOfWeek come first and the earlier
        /// days follow, each group keeping its input order. For example, [0, 1, 3, 5] with start 1
        /// gives [1, 3, 5, 0].
        /// </summary>
        public static int[] GetValuesBelow(int[] checkedDaysOfWeek, int startDayOfWeek)
        {
            // An empty list, or a list that already begins with the start day, is returned as the
            // same array instance rather than a copy.
            if (checkedDaysOfWeek.Length == 0)
            {
                return checkedDaysOfWeek;
            }
            if (checkedDaysOfWeek[0] == startDayOfWeek)
            {
                return checkedDaysOfWeek;
            }
            // An out-of-range start day falls back to the culture's first day of week, as a
            // number. This check runs only after the first-element test above, so that test still
            // compares against the raw value.
            if (startDayOfWeek < 0 || startDayOfWeek > 6)
            {
                startDayOfWeek = DateHelper.DayOfWeekToInt(DateHelper.FirstDayOfWeek());
            }
            List<int> valuesBelow = new List<int>();
            List<int> dowsOfWeekTemp = new List<int>();
            int[] sortedValues = checkedDaysOfWeek;
            foreach (var value in sortedValues)
            {
                if (value >= startDayOfWeek)
                {
                    dowsOfWeekTemp.Add(value);
                }
                else
                {
                    valuesBelow.Add(value);
                }
            }
            dowsOfWeekTemp.AddRange(valuesBelow);
            return dowsOfWeekTemp.ToArray();
        }

        /// <summary>
        /// Moves a repeated task to its next occurrence on or after the given date and shifts the
        /// alarm by the same amount, so the gap between alarm and start is kept. Non-repeated
        /// tasks, and tasks with no occurrence found, are left untouched.
        /// </summary>
        public static void UpdateAlarmTime(Task task, DateTime fromTheDateOnward)
        {
            DateTime newStartTime = FindNextOccurrence(task, fromTheDateOnward);
            if (newStartTime == DateTime.MinValue)
            {
                return;
            }
            // The difference must be taken before StartTime is overwritten on the next line,
            // because it is measured from the old start.
            TimeSpan difference = newStartTime - task.StartTime;
            task.StartTime = newStartTime;
            // An alarm stored as DateTime.MinValue is replaced outright by the new start time, not
            // shifted, since adding the difference to MinValue would not give a usable time.
            if (task.AlarmTime.HasValue && task.AlarmTime.Value == DateTime.MinValue)
            {
                task.AlarmTime = new DateTime?(newStartTime);
            }
            else
            {
                // With no alarm, StartTime is already the new start, so new start minus the
                // difference equals the old start. Adding the difference back on the next line
                // then sets the alarm equal to the new start time.
                if (!task.AlarmTime.HasValue)
                {
                    task.AlarmTime = new DateTime?(task.StartTime.Subtract(difference));
                }
                task.AlarmTime = new DateTime?(task.AlarmTime.Value.Add(difference));
            }
            // The cached context alarm is cleared before UpdateContext so that it is recomputed
            // from the new times.
            task.Context_AlarmTime = null;
            task.UpdateContext(fromTheDateOnward);
        }

        /// <summary>
        /// A delta of 0 returns the input unchanged before the unit is checked, so even an unknown
        /// unit does not throw in that case. Week is turned into days, so 2 weeks becomes
        /// AddDays(14). Month and year additions follow DateTime rules, which clamp the day to the
        /// end of a shorter month. Results beyond the DateTime range throw
        /// ArgumentOutOfRangeException from the DateTime methods.
        /// </summary>
        public static DateTime AddTimeUnits(DateTime dateTime, int delta, TimeUnit timeUnit)
        {
            if (delta == 0)
            {
                return dateTime;
            }
            switch (timeUnit)
            {
                case TimeUnit.Minute: return dateTime.AddMinutes(delta);
                case TimeUnit.Hour: return dateTime.AddHours(delta);
                case TimeUnit.Day: return dateTime.AddDays(delta);
                case TimeUnit.Week: return dateTime.AddDays(delta*7);
                case TimeUnit.Month: return dateTime.AddMonths(delta);
                case TimeUnit.Year: return dateTime.AddYears(delta);
                default:
                    throw new InvalidOperationException(String.Format("Unexpected TimeUnit: {0}", timeUnit));
            }
        }

        /// <summary>
        /// Tests whether the flag that matches the given System.DayOfWeek is set in the mask. A
        /// DayOfWeek value outside the seven named days returns false.
        /// </summary>
        public static bool IsDayIncluded(DayOfWeek dayOfWeek, DaysOfWeek daysOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return ((daysOfWeek & DaysOfWeek.Sunday) == DaysOfWeek.Sunday);
                case DayOfWeek.Monday:
                    return ((daysOfWeek & DaysOfWeek.Monday) == DaysOfWeek.Monday);
                case DayOfWeek.Tuesday:
                    return ((daysOfWeek & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday);
                case DayOfWeek.Wednesday:
                    return ((daysOfWeek & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday);
                case DayOfWeek.Thursday:
                    return ((daysOfWeek & DaysOfWeek.Thursday) == DaysOfWeek.Thursday);
                case DayOfWeek.Friday:
                    return ((daysOfWeek & DaysOfWeek.Friday) == DaysOfWeek.Friday);
                case DayOfWeek.Saturday:
                    return ((daysOfWeek & DaysOfWeek.Saturday) == DaysOfWeek.Saturday);
            }
            return false;
        }

        /// <summary>
        /// DateTime.MinValue is the "no occurrence" value returned when the task is not repeated,
        /// has no appointment, or has no recurrence info. Callers such as UpdateAlarmTime check for
        /// it.
        /// </summary>
        public static DateTime FindNextOccurrence(Task task, DateTime fromTheDateOnward)
        {
            if (!task.IsRepeated)
            {
                return DateTime.MinValue;
            }
            if (task.Appointment == null)
            {
                return DateTime.MinValue;
            }
            if (task.Appointment.RecurrenceInfo == null)
            {
                return DateTime.MinValue;
            }

            var calculator = OccurrenceCalculator.CreateInstance(task.Appointment.RecurrenceInfo);
            // The search starts at the later of the requested date and the task's current start,
            // so the result never falls before the existing start time.
            DateTime fromDate = fromTheDateOnward > task.StartTime ? fromTheDateOnward : task.StartTime;
            var occurrencesTime = calculator.FindNextOccurrenceTimeAfter(fromDate, task.Appointment);
            
            return occurrencesTime;
        }

        /// <summary>
        /// Maps one System.DayOfWeek to its single DaysOfWeek flag. Any other value maps to
        /// Nothing.
        /// </summary>
        public static DaysOfWeek ToDaysOfWeekFlag(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return DaysOfWeek.Monday;
                case DayOfWeek.Tuesday:
                    return DaysOfWeek.Tuesday;
                case DayOfWeek.Wednesday:
                    return DaysOfWeek.Wednesday;
                case DayOfWeek.Thursday:
                    return DaysOfWeek.Thursday;
                case DayOfWeek.Friday:
                    return DaysOfWeek.Friday;
                case DayOfWeek.Saturday:
                    return DaysOfWeek.Saturday;
                case DayOfWeek.Sunday:
                    return DaysOfWeek.Sunday;
                default:
                    return DaysOfWeek.Nothing;
            }
        }

        /// <summary>
        /// Maps one System.DayOfWeek to the matching DevExpress WeekDays value.
        /// </summary>
        public static WeekDays ToSchedulerWeekDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return WeekDays.Monday;
                case DayOfWeek.Tuesday:
                    return WeekDays.Tuesday;
                case DayOfWeek.Wednesday:
                    return WeekDays.Wednesday;
                case DayOfWeek.Thursday:
                    return WeekDays.Thursday;
                case DayOfWeek.Friday:
                    return WeekDays.Friday;
                case DayOfWeek.Saturday:
                    return WeekDays.Saturday;
                case DayOfWeek.Sunday:
                    return WeekDays.Sunday;
                default:
                    return WeekDays.EveryDay; //use all days as default
            }
        }

        /// <summary>
        /// Builds the short recurrence label: the localized interval word, the frequency when it is
        /// above 1, and for weekly tasks the selected short day names. For example, a weekly task
        /// with frequency 2 on Monday and Wednesday gives the weekly text, then " (2x)", then " on
        /// " followed by the names for days 1 and 3 joined with "_". Minute, hour or any other
        /// interval falls back to the "once" text.
        /// </summary>
        public static string GetRecurrenceDescription(Task task)
        {
            if (!task.IsRepeated)
            {
                return Resources.Scheduled_Once;
            }

            StringBuilder sb = new StringBuilder();
            switch (task.RepeatInterval)
            {
                case TimeUnit.Day:
                    sb.Append(Resources.Scheduled_Daily);
                    break;

                case TimeUnit.Week:
                    sb.Append(Resources.Scheduled_Weekly);
                    break;

                case TimeUnit.Month:
                    sb.Append(Resources.Scheduled_Monthly);
                    break;

                case TimeUnit.Year:
                    sb.Append(Resources.Scheduled_Yearly);
                    break;

                default:
                    return Resources.Scheduled_Once;
            }

            if (task.RepeatFrequency > 1)
            {
                sb.Append(string.Format(" ({0}x)", task.RepeatFrequency));
            }
            if (task.RepeatInterval == TimeUnit.Week && task.RepeatDaysOfWeek != DaysOfWeek.Nothing)
            {
                var days = GetDayNumbers(task.RepeatDaysOfWeek);
                var daysString = DateTimeFormatter.JoinShortDayNames(days, "_");
                sb.Append(String.Format(" on {0}", daysString));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the day-in-year or day-in-month phrase for yearly and monthly tasks, chosen by
        /// RepeatMode: Absolute gives a fixed date and Relative gives a weekday position. Every
        /// other interval or mode, and any non-repeated task, gives an empty string. The
        /// skipStartDate flag is passed to DateHelper unchanged.
        /// </summary>
        public static string GetRepeatIntervalText(Task task, bool skipStartDate)
        {
            DateTime startTime = task.StartTime;
            if (!task.IsRepeated)
                return string.Empty;
            if (task.RepeatInterval == TimeUnit.Year)
            {
                if (task.RepeatMode == RepeatMode.Absolute)
                {
                    return DateHelper.DayAndMonthName(startTime, skipStartDate);
                }
                if (task.RepeatMode == RepeatMode.Relative)
                {
                    return DateHelper.DescribeYearlyRelative(startTime, skipStartDate);
                }
            }

            if (task.RepeatInterval == TimeUnit.Month)
            {
                if (task.RepeatMode == RepeatMode.Absolute)
                {
                    return DateHelper.DayOfMonthText(startTime, skipStartDate);
                }
                if (task.RepeatMode == RepeatMode.Relative)
                {
                    return DateHelper.DescribeWeekdayOfMonth(startTime, skipStartDate);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a longer form of GetRecurrenceDescription. It appends the interval phrase from
        /// GetRepeatIntervalText and, for yearly tasks, the first-occurrence value in parentheses.
        /// </summary>
        public static string GetScheduleSummary(Task task)
        {
            if (!task.IsRepeated)
            {
                return Resources.Scheduled_Once;
            }

            StringBuilder sb = new StringBuilder();
            switch (task.RepeatInterval)
            {
                case TimeUnit.Day:
                    sb.Append(Resources.Scheduled_Daily);
                    break;

                case TimeUnit.Week:
                    sb.Append(Resources.Scheduled_Weekly);
                    break;

                case TimeUnit.Month:
                    sb.Append(Resources.Scheduled_Monthly);
                    break;

                case TimeUnit.Year:
                    sb.Append(Resources.Scheduled_Yearly);
                    break;

                default:
                    return Resources.Scheduled_Once;
            }

            if (task.RepeatFrequency > 1)
            {
                sb.Append(string.Format(" ({0}x)", task.RepeatFrequency));
            }

            // Only yearly and monthly tasks produce text here. Weekly tasks get their " on" part
            // from the day-name block below instead, so a task gains at most one " on" phrase.
            var description = GetRepeatIntervalText(task, false);
            if (!string.IsNullOrEmpty(description))
            {
                sb.Append(string.Format(" on {0}", description));
            }

            if (task.RepeatInterval == TimeUnit.Week && task.RepeatDaysOfWeek != DaysOfWeek.Nothing)
            {
                var days = GetDayNumbers(task.RepeatDaysOfWeek);
                var daysString = DateTimeFormatter.JoinShortDayNames(days, "_");
                sb.Append(string.Format(" on {0}", daysString));
            }

            if (task.RepeatInterval == TimeUnit.Year && task.FirstOccurence.HasValue)
            {
                sb.Append(string.Format(" ({0})", task.FirstOccurence.Value));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Classifies a task time against the current time, using the day spans that
        /// DateHelper.GetDaySpan returns. The order of the checks matters: a task whose day has
        /// passed is Missed and a task due today is Today, even when it is also inside the warning
        /// window.
        /// </summary>
        public static TaskStatus GetTaskStatus(DateTime currentDateTime, DateTime taskDateTime, int timeAmount, TimeUnit timeUnit)
        {
            // The warning window opens timeAmount units before the task. For example, 2 with
            // TimeUnit.Day moves the start back two days. A zero or negative amount makes the
            // window start at the task time itself.
            DateTime dateTimeBegin = timeAmount <= 0 ? taskDateTime : AddTimeUnits(taskDateTime, -timeAmount, timeUnit);

            var tsRange = DateHelper.GetDaySpan(currentDateTime, dateTimeBegin, false);
            var tsDayDiff = DateHelper.GetDaySpan(currentDateTime, taskDateTime, false);

            if (tsDayDiff < TimeSpan.Zero)
            {
                return TaskStatus.Missed;
            }
            if (tsDayDiff == TimeSpan.Zero)
            {
                return TaskStatus.Today;
            }
            // Once the warning start has been reached but the task day has not, the status is
            // Urgent. Otherwise it is Future.
            if (tsRange <= TimeSpan.Zero)
            {
                return TaskStatus.Urgent;
            }
            return TaskStatus.Future;
        }

        /// <summary>
        /// Maps each status to its localized text. Future uses the "not urgent" resource. Any other
        /// enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetTaskStatusText(TaskStatus taskStats)
        {
            switch (taskStats)
            {
                case TaskStatus.Missed:
                    return Resources.TaskStatus_Missed;
                case TaskStatus.Today:
                    return Resources.TaskStatus_Today;
                case TaskStatus.Urgent:
                    return Resources.TaskStatus_Urgent;
                case TaskStatus.Future:
                    return Resources.TaskStatus_NotUrgent;
                default:
                    throw new ArgumentOutOfRangeException("taskStats", taskStats, "Unknown TaskStatus");
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any appointment that is not a
        /// CustomAppointment. The task is then resolved through the appointment's snapshot binding.
        /// </summary>
        public static Task GetTaskFromAppointment(Appointment apEvent)
        {
            CustomAppointment cusAp = (CustomAppointment)apEvent;
            return GetAppointmentTask(cusAp);
        }

        /// <summary>
        /// Valid indexes run from 1 to Count - 1, so index 0 gives an empty name here even though
        /// GetLabelAt accepts 0. Out-of-range indexes give an empty string instead of throwing.
        /// </summary>
        public static string GetLabelDisplayName(int index, AppointmentLabelCollection labels)
        {
            if (index < 1)
            {
                return string.Empty;
            }
            if (index > labels.Count - 1)
            {
                return string.Empty;
            }
            return labels[index].DisplayName;
        }

        /// <summary>
        /// Returns null for an index below 0 or at or above Count, instead of letting the
        /// collection indexer throw.
        /// </summary>
        public static AppointmentLabel GetLabelAt(int index, AppointmentLabelCollection labels)
        {
            if (index < 0)
            {
                return null;
            }
            if (index > labels.Count - 1)
            {
                return null;
            }
            return labels[index];
        }

        /// <summary>
        /// Null or empty input is returned as is. Text without Environment.NewLine is returned
        /// whole. Otherwise empty lines are dropped and the first non-empty line is returned, so
        /// text made only of newlines gives an empty string.
        /// </summary>
        public static string GetFirstLine(string text)
        {
            if (String.IsNullOrEmpty(text))
                return text;
            if(!text.Contains(Environment.NewLine))
                return text;
            var array = text.Split(new string[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length == 0)
                return string.Empty;
            return array[0];
        }

        /// <summary>
        /// Non-repeated tasks get the "will be removed" message. Repeated tasks get the next
        /// occurrence date, with the time added only when the task defines a time of day.
        /// </summary>
        public static string GetNotificationMessage(Task task, DateTime fromTheDateOnward)
        {
            StringBuilder sb = new StringBuilder();
            if (!task.IsRepeated)
            {
                sb.Append(Resources.Notification_TaskWillBeRemovedFromTheTaskList);
                return sb.ToString();
            }

            DateTime occurrenceDateTime = FindNextOccurrence(task, fromTheDateOnward);
            if(task.IsTimeOfDayDefined)
            {
                sb.Append(string.Format(Resources.Notification_TaskWillBeRepeatedOnXAtY, occurrenceDateTime.ToLongDateString(), occurrenceDateTime.ToShortTimeString()));
            }
            else
            {
                sb.Append(string.Format(Resources.Notification_TaskWillBeRepeatedOnX, occurrenceDateTime.ToLongDateString()));
            }
            return sb.ToString();
        }

        public static string GetTaskText(Task task)
        {
            return GetFormattedTaskText(task, false);
        }

        /// <summary>
        /// Returns empty for a null task or empty text. When removeUnboldedHtmlSection is true,
        /// only the first non-empty line of the description is kept.
        /// </summary>
        public static string GetFormattedTaskText(Task task, bool removeUnboldedHtmlSection)
        {
            string strRt;
            if (task == null)
                return string.Empty;
            if (string.IsNullOrEmpty(task.Text))
                return string.Empty;
            strRt = BuildTaskDescription(task);
            if (removeUnboldedHtmlSection)
                strRt = GetFirstLine(strRt);
            return strRt;
        }

        /// <summary>
        /// Yearly tasks with a first-occurrence value get a count appended to their first non-empty
        /// line: the start year minus that value. For example, if the two years are 40 apart,
        /// "Birthday" becomes "Birthday (40)". Empty lines are dropped and each kept line ends with
        /// a newline. Every other task returns its text unchanged.
        /// </summary>
        public static string BuildTaskDescription(Task task)
        {
            StringBuilder sb;
            string[] contentlines;
            int years;

            if (task == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(task.Text))
            {
                return string.Empty;
            }
            if (task.RepeatInterval != TimeUnit.Year)
            {
                return task.Text;
            }
            if (!task.FirstOccurence.HasValue)
            {
                return task.Text;
            }

            sb = new StringBuilder();
            contentlines = task.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            bool lf = false;

            foreach (var text in contentlines)
            {
                if (lf)
                {
                    sb.AppendLine(text);
                }
                else
                {
                    years = task.StartTime.Year - task.FirstOccurence.Value;
                    sb.AppendLine(string.Format("{0} ({1})", text, years));
                    lf = true;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Moves the start time while keeping the alarm the same distance before it. For example,
        /// start 10:00 with alarm 9:45 is a 15-minute gap, so moving the start to 14:00 sets the
        /// alarm to 13:45. Tasks without an alarm, or calls that do not change the start, leave the
        /// alarm as it is.
        /// </summary>
        public static void SyncAlarmWithStart(Task task, DateTime newStartTime)
        {
            TimeSpan difference = TimeSpan.Zero;
            if (task.AlarmTime.HasValue)
            {
                difference = task.StartTime - task.AlarmTime.Value;
            }
            DateTime oldStartTime = task.StartTime;
            task.StartTime = newStartTime;
            if (task.AlarmTime.HasValue && oldStartTime != task.StartTime)
            {
                task.AlarmTime = new DateTime?(task.StartTime.Add(-difference));
            }
        }

        #region XPO Additions
        /// <summary>
        /// Returns all the tasks that meet the condition.
        /// </summary>
        /// <param name="allTasks"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static Task[] WhereMatching(IEnumerable<Task> allTasks, Predicate<Task> condition)
        {
            // Tests tasks in enumeration order and copies the matches into a new array, so the
            // result keeps the source order.
            List<Task> result = new List<Task>();
            foreach (var task in allTasks)
            {
                if (condition(task))
                {
                    result.Add(task);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Loads all tasks whose LabelId (category id) equals the value. The collection is copied
        /// into an array, so later changes to the session are not reflected in it.
        /// </summary>
        public static Task[] LoadTasksWithValue(int labelId, Session session)
        {
            // Builds an equality criterion on the LabelId property. The XPCollection loads the
            // matching tasks from the session when it is enumerated by the List constructor.
            var cs = new BinaryOperator("LabelId", labelId);
            var result = new XPCollection<Task>(session, cs);
            return new List<Task>(result).ToArray();
        }
        #endregion

        /// <summary>
        /// Returns null when the appointment has no snapshot bound. Otherwise it returns the
        /// snapshot's current task.
        /// </summary>
        public static Task GetAppointmentTask(CustomAppointment apEvent)
        {
            TaskSnapshot snapshot = apEvent.GetBinding();
            if (snapshot == null)
            {
                return null;
            }
            return snapshot.GetCurrentTask();
        }

        /// <summary>
        /// Returns the tasks for the given task ids.
        /// If useOnlyCurrentTaskList is true only the tasks are returned that are not deleted.
        /// </summary>
        /// <param name="taskIds">The keys of the tasks to find</param>
        /// <param name="session"></param>
        /// <param name="useOnlyCurrentTaskList">if true tasks that are deleted are filtered out</param>
        /// <returns></returns>
        public static Task[] LoadTasksByIds(IEnumerable<string> taskIds, Session session, bool useOnlyCurrentTaskList = false)
        {

            // Each id is looked up by key in the session. Ids with no stored object give null and
            // are dropped below, and a repeated id gives a repeated entry. The query is deferred
            // and runs when ToArray is called.
            var tasks = from t in taskIds 
                        select session.GetObjectByKey<Task>(t);
            var foundAppointments = tasks
                  .Where(t => t != null)
                  .ToArray();
            if (useOnlyCurrentTaskList)
            {
                var notDeletedTasks = foundAppointments
                                             .Where(t => !t.IsDeleted)
                                             .ToArray();
                return notDeletedTasks;
            }
            return foundAppointments;
        }

        /// <summary>
        /// Returns a task for the given key or task id
        /// If useOnlyCurrentTaskList is true only the tasks are returned that are not deleted.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="session"></param>
        /// <param name="useOnlyCurrentTaskList"></param>
        /// <returns></returns>
        public static Task LoadTaskById(string taskId, Session session, bool useOnlyCurrentTaskList = false)
        {
            // Reuses the batch loader with a one-element key list, and returns null when nothing
            // is found or when the task is filtered out as deleted.
            var keyArray = new[] {taskId};
            var foundAppointments = LoadTasksByIds(keyArray, session, useOnlyCurrentTaskList);
            return  foundAppointments.FirstOrDefault();
        }
        
        /// <summary>
        /// Deletes the tasks of the given task ids and enumerates them.
        /// </summary>
        /// <param name="taskIds">The task ids.</param>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public static IEnumerable<Task> EnumerateTasksByIds(IEnumerable<string> taskIds, Session session)
        {
            // Loads tasks without the deleted filter, so tasks already marked deleted are included
            // and deleted again. Because this is an iterator, both loading and each Delete call
            // happen only as the caller enumerates. A sequence that is never enumerated deletes
            // nothing, and stopping early leaves the remaining tasks undeleted.
            var allRelatedTasksWhichMightBeAlreadyDeleted = TaskScheduleHelpers.LoadTasksByIds(taskIds, session);
            foreach (var taskWhichMightBeStale in allRelatedTasksWhichMightBeAlreadyDeleted)
            {
                taskWhichMightBeStale.Delete();
                yield return taskWhichMightBeStale;
            }
        }
    }
}
