/*
 * Turns dates, times and weekday lists into display text. DateTime's own methods follow the
 * thread's current culture, while day names and the time separator come from the current UI
 * culture. The 12- or 24-hour choice in GetTimePattern comes from TimeFormats, so it follows the
 * same UI culture.
 */
using System;
using System.Text;
using System.Threading;
using Polenter.DesktopReminder.Tools;
using Localization;
using System.Runtime.CompilerServices;

namespace DateTimeText
{
    static class DateTimeFormatter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDayName(DateTime day)
        {
            // Day names come from CurrentUICulture, so they follow the interface language rather
            // than the formatting culture.
            System.Globalization.DateTimeFormatInfo dateInfoX = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat;
            return dateInfoX.GetDayName(day.DayOfWeek);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLongDate(DateTime day)
        {
            return day.ToLongDateString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLongDateTime(DateTime full)
        {
            string prefix = full.ToLongDateString();
            string suffix = full.ToLongTimeString();
            // The resource pattern decides the order and the joining text; the long date is passed
            // as {0} and the long time as {1}.
            return String.Format(Polenter.DesktopReminder.Properties.Resources.FullDateString, prefix, suffix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTimePattern()
        {
            System.Globalization.DateTimeFormatInfo dateInfoX = Thread.CurrentThread.CurrentUICulture.DateTimeFormat;
            string timeSeparator = dateInfoX.TimeSeparator;

            string formatString;
            TimeFormat timeFormat = Localization.TimeFormats.GetTimeFormat();
            if (timeFormat == TimeFormat.H12)
            {
                // The culture's time separator is substituted for {0}; with ':' this yields "h'
                // EEE dd/MM':'mm tt".
                formatString = String.Format("h' EEE dd/MM'{0}'mm tt", timeSeparator);
            }
            else
            {
                formatString = String.Format("HH' EEE dd/MM'{0}'mm", timeSeparator);
            }
            return formatString;
        }

        //return abbreviataed form
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDateTime(DateTime full)
        {
            return full.ToString("ddd, dd MMM");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string JoinShortDayNames(Int32[] dayOfWeekItems, string separator)
        {
            var buffer = new StringBuilder();

            for (int i = 0; i < dayOfWeekItems.Length; i++)
            {
                // Each item is an index into ShortestDayNames, which runs from Sunday at 0 to
                // Saturday at 6; a value outside 0 to 6 throws.
                var shortDayName = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortestDayNames[dayOfWeekItems[i]];
                buffer.Append(shortDayName);
                // The separator goes only between names, so [1, 3] with ", " gives two names and
                // one separator, and an empty array returns an empty string.
                if (i < dayOfWeekItems.Length - 1)
                {
                    buffer.Append(separator);
                }
            }
            return buffer.ToString();
        }
    }
}
