using System;

namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// The weekdays a weekly repeat falls on.
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        Nothing = 0,
        None = Nothing,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }
}
