/*
 * Culture-aware date and time helpers that compute day counts, spans and week numbers, turn
 * DayOfWeek values into localized names or the scheduler's own first-day-of-week enum, and build
 * the short texts that describe dates, durations and recurring dates. Every member is static and
 * keeps no state, but results depend on CultureInfo.CurrentCulture for patterns and week rules and
 * on CultureInfo.CurrentUICulture for day and month names, so they change with the thread's
 * cultures. The describing methods are built from the smaller ones: WeekOfMonth feeds
 * OrdinalOrLast, which is combined with day and genitive month names into relative recurrence
 * text, and DescribeDate pulls in DayName and WeekOfYear.
 */
using System.Runtime.CompilerServices;
using System;
using System.Globalization;
using System.Text;
using Polenter.DesktopReminder.Properties;
using SchedulerFirstDayOfWeek = DevExpress.XtraScheduler.FirstDayOfWeek;

namespace DateUtilities
{
    internal static class DateHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int DaysBetween(DateTime date1, DateTime date2)
        {
            // Both dates are cut to midnight, so the time of day never counts; the result is
            // negative when date2 falls before date1, and 5 March 23:00 to 6 March 01:00 gives 1.
            date2 = date2.Date;
            long delta = date2.Ticks - date1.Date.Ticks;
            Double totalDays = new TimeSpan(delta).TotalDays;
            // The tick difference between two midnights is always a whole number of days, so the
            // conversion does not change the value.
            return Convert.ToInt32(totalDays);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DayOfWeek FirstDayOfWeek()
        {
            // Uses CurrentCulture, not CurrentUICulture, so the first day follows the regional
            // format settings rather than the display language.
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            return currentCulture.DateTimeFormat.FirstDayOfWeek;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int DayOfWeekToInt(DayOfWeek dayOfWeek)
        {
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, the same numbering that
            // ToFirstDayOfWeek and DayNameByIndex expect.
            return (int)dayOfWeek;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ShortDayName(DayOfWeek dayOfWeek)
        {
            // Gives the shortest abbreviation the UI culture defines; the relative recurrence
            // texts use it for their abbreviated form.
            DateTimeFormatInfo formatInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
            return formatInfo.GetShortestDayName(dayOfWeek);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DayName(DayOfWeek dayOfWeek)
        {
            DateTimeFormatInfo formatInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
            return formatInfo.GetDayName(dayOfWeek);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DayNameByIndex(int number)
        {
            DateTimeFormatInfo formatInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
            // DayNames is indexed from Sunday = 0 to Saturday = 6; a number outside 0 to 6 throws
            // IndexOutOfRangeException.
            return formatInfo.DayNames[number];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SchedulerFirstDayOfWeek ToFirstDayOfWeek(int dayOfWeek)
        {
            // Takes the integer values of DayOfWeek, so a stored day index converts back to the
            // scheduler's enum; any other number throws InvalidOperationException instead of
            // falling back to a default.
            switch (dayOfWeek)
            {
                case (int)DayOfWeek.Sunday:
                    return SchedulerFirstDayOfWeek.Sunday;
                case (int)DayOfWeek.Monday:
                    return SchedulerFirstDayOfWeek.Monday;
                case (int)DayOfWeek.Tuesday:
                    return SchedulerFirstDayOfWeek.Tuesday;
                case (int)DayOfWeek.Wednesday:
                    return SchedulerFirstDayOfWeek.Wednesday;
                case (int)DayOfWeek.Thursday:
                    return SchedulerFirstDayOfWeek.Thursday;
                case (int)DayOfWeek.Friday:
                    return SchedulerFirstDayOfWeek.Friday;
                case (int)DayOfWeek.Saturday:
                    return SchedulerFirstDayOfWeek.Saturday;
                default:
                    throw new InvalidOperationException("Convert not handled for " + dayOfWeek);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DescribeDate(DateTime value, bool dayOfWeek, bool weekNumber)
        {
            StringBuilder builder = new StringBuilder();
            string longPattern = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

            // The day name goes on its own line only when the long date pattern does not already
            // print the full weekday (dddd), so the name never appears twice.
            if (dayOfWeek && !longPattern.Contains("dddd"))
            {
                builder.Append(string.Format("{0}\n", DayName(value.DayOfWeek)));
            }

            builder.Append(value.ToLongDateString());

            if (weekNumber)
            {
                // The week number comes from WeekOfYear and so follows the current culture's week
                // rule; the text is appended right after the long date and ends with a newline.
                string weekText = string.Format("{0} {1}", Resources.CalendarWeek_Short, WeekOfYear(value));
                builder.Append(string.Format("{0}\n", weekText));
            }

            return builder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MonthGenitiveName(int month)
        {
            // Month is 1-based while the array is 0-based, so January (1) reads index 0; the array
            // holds 13 entries, so a month outside 1 to 13 throws IndexOutOfRangeException.
            return CultureInfo.CurrentUICulture.DateTimeFormat.MonthGenitiveNames[(month - 1)];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AbbreviatedMonthGenitiveName(int month)
        {
            // Same 1-based to 0-based shift as MonthGenitiveName, applied to the abbreviated
            // genitive names.
            return CultureInfo.CurrentUICulture.DateTimeFormat.AbbreviatedMonthGenitiveNames[(month - 1)];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int WeekOfMonth(int day)
        {
            // Making the day zero-based puts days 1 to 7 in week 1, 8 to 14 in week 2 and so on:
            // day 15 becomes 14, 14 / 7 = 2, result 3; days 29 to 31 give 5.
            day = --day; // first day in month = 0
            int rest = day/7;
            return rest + 1;
        }

        /// <summary>
        /// Returns the date for the day of month
        /// </summary>
        /// <param name="type">number of day or last day</param>
        /// <param name="dayOfWeek">day of week</param>
        /// <param name="month">numer of month</param>
        /// <param name="year">year</param>
        /// <returns>Date</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime BuildNthWeekdayOfMonth(int type, DayOfWeek dayOfWeek, int month, int year)
        {
            // A type below 1 is treated as the first occurrence.
            if (type < 1)
            {
                type = 1;
            }

            int day = (int)dayOfWeek;
            DateTime firstDayInMonth = new DateTime(year, month, 1);
            int dayOfFirstDayInMonth = (int)firstDayInMonth.DayOfWeek;

            // If the wanted weekday comes earlier in the week than the 1st of the month, its first
            // occurrence falls in the following week, so 7 is added to keep the offset positive.
            if (day < dayOfFirstDayInMonth)
            {
                day += 7;
            }

            int offset = day - dayOfFirstDayInMonth;
            // Example: a month starting on Wednesday (3) and wanting Monday (1) gives day 8,
            // offset 5, so the second Monday (type 2) is 5 + 7 + 1 = the 13th.
            int dayOfTheMonth = offset + (type - 1) * 7 + 1;

            // A date past the month end is pulled back one week at a time, so a large type yields
            // the last such weekday: with type 5 and offset 5, 34 becomes 27.
            while (dayOfTheMonth > DateTime.DaysInMonth(year, month))
            {
                dayOfTheMonth -= 7;
            }

            return new DateTime(year, month, dayOfTheMonth);
        }

        /// <summary>
        /// Zeit als lesbare String ausgeben
        /// 12:00 (00 Sekunden)
        /// 12:00:01 (falls Sekunden)
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatTime(DateTime dateTime)
        {
            // Only the seconds component is checked, so a time whose only extra part is
            // milliseconds still takes the short form.
            if (dateTime.TimeOfDay.Seconds == 0)
            {
                return dateTime.ToShortTimeString();
            }
            return dateTime.ToLongTimeString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDuration(TimeSpan value)
        {
            // Passes minuteOnly as false, so a negative value gets the leading separator described
            // in FormatDurationWithOptions.
            return FormatDurationWithOptions(value, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDurationWithOptions(TimeSpan value, bool minuteOnly)
        {
            StringBuilder builder = new StringBuilder();

            // A negative span is made positive before formatting; when minuteOnly is false and
            // days, hours or minutes are nonzero, ", " is written in front first.
            if (value < TimeSpan.Zero)
            {
                value = value.Negate();
                if (!minuteOnly && (value.Days != 0 || value.Hours != 0 || value.Minutes != 0))
                {
                    builder.Append(", ");
                }
            }

            // Each unit is written only when above zero and seconds are dropped, so 1 day, 0 hours
            // and 30 minutes writes just the day and minute parts.
            if (value.Days > 0)
            {
                builder.AppendFormat("{0} {1}", value.Days, Resources.TimeSpan_Days);
            }

            if (value.Hours > 0)
            {
                builder.AppendFormat("{0} {1}", value.Hours, Resources.TimeSpan_Hours);
            }

            if (value.Minutes > 0)
            {
                builder.AppendFormat("{0} {1}", value.Minutes, Resources.TimeSpan_Minutes);
            }

            // Trim removes only whitespace at either end.
            string result = builder.ToString().Trim();
            if (result.Length != 0)
            {
                return result;
            }

            // When nothing was written, as for a span under one minute, the minutes label is
            // returned alone, with no number.
            return string.Format("{0}", Resources.TimeSpan_Minutes);
        }

        /// <summary>
        /// Berechnet den Zeitabstand
        /// </summary>
        /// <param name="dateTime1"></param>
        /// <param name="dateTime2"></param>
        /// <param name="includeTime">true: es wird auch die Zeit genutzt; false: es wird nur mit dem Datum gearbeitet</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetDaySpan(DateTime dateTime1, DateTime dateTime2, bool includeTime)
        {
            // den ganzen Zeitunterschied berechnen
            TimeSpan timeSpan = new TimeSpan(dateTime2.Ticks - dateTime1.Ticks);

            // Times are kept only when includeTime is set and the span is under one full day;
            // 10:00 to 09:00 the next day stays 23 hours, but 10:00 to 09:00 two days later has
            // Days 1, so both are cut to midnight and the result is 2 days.
            if (!includeTime || timeSpan.Days > 0)
            {
                // von einer Grenze beginnen
                dateTime1 = dateTime1.Date;
                dateTime2 = dateTime2.Date;
            }

            return new TimeSpan(dateTime2.Ticks - dateTime1.Ticks);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan GetSpan(DateTime dateTime1, DateTime dateTime2, bool includeTime)
        {
            if (includeTime)
            {
                return dateTime2 - dateTime1;
            }
            // Without time, both values are cut to midnight, so 23:00 to 01:00 the next day counts
            // as one full day.
            return dateTime2.Date - dateTime1.Date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int WeekOfYear(DateTime date)
        {
            // The week rule and first day both come from CurrentCulture, so the same date can get
            // different week numbers in different cultures.
            CalendarWeekRule weekRule = CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule;
            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, weekRule, firstDayOfWeek);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string OrdinalOrLast(int offset)
        {
            // Offsets below 5 print as numbers; 5, which WeekOfMonth returns for days 29 to 31,
            // prints the localized "last" text.
            if (offset < 5)
            {
                return offset.ToString();
            }
            return Resources.RepeatOptions_Last;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DayAndMonthName(DateTime value, bool abbreviatedMonth)
        {
            if (abbreviatedMonth)
            {
                // Both forms put the day number before the genitive month name and end with a
                // space.
                return string.Format("{0} {1} ", value.Day, AbbreviatedMonthGenitiveName(value.Month));
            }

            return string.Format("{0} {1} ", value.Day, MonthGenitiveName(value.Month));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DescribeYearlyRelative(DateTime value, bool abbreviatedMonth)
        {
            // The occurrence comes from the day number alone: day 15 is in week 3, so the text
            // starts with 3 before the weekday, the "of" text and the month, and a day from 29 on
            // reads as last.
            string typeDayOfMonth = OrdinalOrLast(WeekOfMonth(value.Day));

            if (abbreviatedMonth)
            {
                return string.Format("{0} {1} {2} {3} ", typeDayOfMonth, ShortDayName(value.DayOfWeek), Resources.RepeatOptions_of, AbbreviatedMonthGenitiveName(value.Month));
            }

            return string.Format("{0} {1} {2} {3} ", typeDayOfMonth, DayName(value.DayOfWeek), Resources.RepeatOptions_of, MonthGenitiveName(value.Month));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DayOfMonthText(DateTime value, bool abbreviatedMonth)
        {
            // Only the day number and the day-of-month label are written.
            return string.Format("{0} {1} ", value.Day, Resources.RepeatOptions_dayOfMonth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DescribeWeekdayOfMonth(DateTime value, bool abbreviatedMonth)
        {
            // Same occurrence text as DescribeYearlyRelative, followed only by the weekday name.
            string typeDayOfMonth = OrdinalOrLast(WeekOfMonth(value.Day));

            if (abbreviatedMonth)
            {
                return string.Format("{0} {1} ", typeDayOfMonth, ShortDayName(value.DayOfWeek));
            }

            return string.Format("{0} {1} ", typeDayOfMonth, DayName(value.DayOfWeek));
        }
    }
}
