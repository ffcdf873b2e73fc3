using System;
using System.Runtime.CompilerServices;
using DateUtilities;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Tools
{
    /// <summary>
    /// The first day of the week as the settings keep it, and the text of a short time span.
    /// </summary>
    public static class DateTimeTools
    {
        /// <summary>
        /// 0..6 stand for Sunday..Saturday.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DayOfWeek GetFirstDayOfWeekFromInt(int dayOfWeek)
        {
            return (DayOfWeek) dayOfWeek;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetFirstDayOfWeekFromCurrentCulture()
        {
            return DateHelper.DayOfWeekToInt(DateHelper.FirstDayOfWeek());
        }

        /// <summary>
        /// The hours and minutes of the span: {0} and {1} are the hours and their unit, {2} and {3}
        /// the minutes and theirs. The hours template is left out while there are no whole hours.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TimeSpanToString(TimeSpan value, string hoursTemplate, string minutesTemplate)
        {
            string template = value.Hours != 0 ? hoursTemplate + " " + minutesTemplate : minutesTemplate;
            return string.Format(template, value.Hours, Resources.TimeSpan_Hours, value.Minutes, Resources.TimeSpan_Minutes);
        }
    }
}
