using System;
using Polenter.DesktopReminder.Model;
using DateUtilities;
using TaskScheduling;

namespace App.Reminders
{
    [Obsolete]
    class RecurrenceCalculator
    {
        /// <summary>
        /// Finds the next date that should be reminded about a task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        public DateTime ComputeNextOccurrence(Task task, DateTime currentDate)
        {
            // A task that does not repeat has no next occurrence; DateTime.MinValue is the "none"
            // value used by every helper below.
            if (!task.IsRepeated)
                return DateTime.MinValue;
            // Each helper returns DateTime.MinValue unless its interval and mode match the task,
            // so at most one produces a date and the order only decides which is tried first.
            DateTime result = GetDateForSimpleRepetitionByYear(task, currentDate);
            if (result == DateTime.MinValue)
                result = GetDateForSimpleRepetitionByMonth(task, currentDate);
            if (result == DateTime.MinValue)
                result = GetDateForRelativeRepetitionByYear(task, currentDate);
            if (result == DateTime.MinValue)
                result = GetDateForRelativeRepetitionByMonth(task, currentDate);
            if (result == DateTime.MinValue)
                result = GetDateForRepetitionByWeek(task, currentDate);
            if (result == DateTime.MinValue)
                result = GetDateForRepetitionByDay(task, currentDate);
            return result;
        }

        /// <summary>
        /// Gets the date for repetition by days.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForRepetitionByDay(Task task, DateTime currentDate)
        {
            // Every helper starts from StartTime and steps forward until the result is no longer
            // before currentDate, so the cost grows with the number of periods elapsed.
            if (task.RepeatInterval != TimeUnit.Day)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                // A RepeatFrequency of zero or less never moves the date forward and the loop does
                // not end once StartTime is before currentDate.
                result = result.AddDays(task.RepeatFrequency);
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Gets the date for repetition by day of week.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForRepetitionByWeek(Task task, DateTime currentDate)
        {
            if (task.RepeatInterval != TimeUnit.Week)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                // With days chosen, each pass advances to the next chosen weekday, so
                // RepeatFrequency is not used here.
                if (task.RepeatDaysOfWeek != 0)
                {
                    // looking for the next day of week that belongs to the repetition
                    int dayCount = 0;
                    do
                    {
                        result = result.AddDays(1);
                        dayCount++;
                    }
                    while (dayCount < 7 && !TaskScheduleHelpers.IsDayIncluded(result.DayOfWeek, task.RepeatDaysOfWeek));
                }
                else
                {
                    // With no days chosen the task repeats every RepeatFrequency weeks from StartTime.
                    result = result.AddDays(7 * task.RepeatFrequency);
                }
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Gets the date for relative repetition by month (same week of month and day of week).
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForRelativeRepetitionByMonth(Task task, DateTime currentDate)
        {
            if (task.RepeatInterval != TimeUnit.Month)
                return DateTime.MinValue;
            if (task.RepeatMode != RepeatMode.Relative)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                // The week index comes from the current result, not StartTime, so it is recomputed
                // on every step.
                int week = DateHelper.WeekOfMonth(result.Day);
                int month = result.Month + task.RepeatFrequency;
                int year = result.Year;
                // Rolls the month into range; e.g. month 11 plus frequency 3 gives 14, which
                // becomes month 2 of the next year.
                while (month > 12)
                {
                    month -= 12;
                    year++;
                }
                // The built date carries no time of day, so StartTime's time is added back on the
                // next line.
                result = DateHelper.BuildNthWeekdayOfMonth(week, result.DayOfWeek, month, year);
                result = result.Add(task.StartTime.TimeOfDay);
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Gets the date for relative repetition by year (same week of month and day of week).
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForRelativeRepetitionByYear(Task task, DateTime currentDate)
        {
            if (task.RepeatInterval != TimeUnit.Year)
                return DateTime.MinValue;
            if (task.RepeatMode != RepeatMode.Relative)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                int week = DateHelper.WeekOfMonth(result.Day);
                int year = result.Year + task.RepeatFrequency;
                // Keeps the same month and the same nth weekday, moving only the year by
                // RepeatFrequency.
                result = DateHelper.BuildNthWeekdayOfMonth(week, result.DayOfWeek, result.Month, year);
                result = result.Add(task.StartTime.TimeOfDay);
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Gets the date for simple repetition by month.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForSimpleRepetitionByMonth(Task task, DateTime currentDate)
        {
            if (task.RepeatInterval != TimeUnit.Month)
                return DateTime.MinValue;
            if (task.RepeatMode != RepeatMode.Absolute)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                // AddMonths clamps to the month's last day, and later steps start from the clamped
                // day: a start on the 31st gives the 28th or 29th after February and keeps that
                // day afterwards.
                result = result.AddMonths(task.RepeatFrequency);
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Gets the date for simple repetition by year.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="currentDate">The current date.</param>
        /// <returns></returns>
        private DateTime GetDateForSimpleRepetitionByYear(Task task, DateTime currentDate)
        {
            if (task.RepeatInterval != TimeUnit.Year)
                return DateTime.MinValue;
            if (task.RepeatMode != RepeatMode.Absolute)
                return DateTime.MinValue;
            DateTime result = task.StartTime;
            do
            {
                // AddYears turns 29 February into 28 February in a non-leap year, and later steps
                // keep the 28th.
                result = result.AddYears(task.RepeatFrequency);
            }
            while (IsDateBeforeCurrentDate(currentDate, result, task.IsTimeOfDayDefined));
            return result;
        }

        /// <summary>
        /// Checks if date lies before the current date.
        /// </summary>
        /// <param name="currentDate">The current date.</param>
        /// <param name="date">The date.</param>
        /// <param name="isTimeOfDayDefined">if set to <c>true</c> time is defined.</param>
        /// <returns></returns>
        private bool IsDateBeforeCurrentDate(DateTime currentDate, DateTime date, bool isTimeOfDayDefined)
        {
            // Tasks with a time compare to the minute and second, so a date equal to currentDate
            // is not before it; tasks without a time compare whole days, so an occurrence on the
            // current day still counts.
            if (isTimeOfDayDefined)
                return date < currentDate;
            else
                return date.Date < currentDate.Date;
        }
    }
}
