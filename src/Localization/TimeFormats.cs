/*
 * Decides whether times are shown in 12- or 24-hour form and supplies AM and PM designators, all
 * taken from the current UI culture. The class carries the Obsolete attribute.
 */
using System;
using System.Threading;
using Polenter.DesktopReminder.Tools;
using Polenter.DesktopReminder.Properties;
using System.Runtime.CompilerServices;

namespace Localization
{
    [Obsolete]
    static class TimeFormats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeFormat GetTimeFormat()
        {
            return DetermineTimeFormat();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TimeFormat DetermineTimeFormat()
        {
            // A culture that defines an AM designator is treated as 12-hour, and one with a null
            // or empty designator as 24-hour. The time pattern itself is never examined.
            bool hasAMTimeDesignator = HasAmDesignator();
            if (!hasAMTimeDesignator)
                return TimeFormat.H24;
            else
                return TimeFormat.H12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasAmDesignator()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            return !String.IsNullOrEmpty(culture.DateTimeFormat.AMDesignator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetAmDesignator()
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string designator = culture.DateTimeFormat.AMDesignator;
            if (!String.IsNullOrEmpty(designator))
                return designator;
            // A culture without a designator gets the resource fallback text instead of an empty
            // string, so callers always receive text to display; GetPmDesignator follows the same
            // rule.
            return Polenter.DesktopReminder.Properties.Resources.InvalidTimeFormatDesignator;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetPmDesignator()
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string designator = culture.DateTimeFormat.PMDesignator;
            if (!String.IsNullOrEmpty(designator))
                return designator;
            return Polenter.DesktopReminder.Properties.Resources.InvalidTimeFormatDesignator;
        }
    }
}
