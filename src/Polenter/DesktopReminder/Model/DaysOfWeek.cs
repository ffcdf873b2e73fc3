using System;

namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// The weekdays a weekly repeat falls on; day index i (0 = Sunday) is the bit 2^(i+1), as the
    /// day picker lists them.
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        Nothing = 0,
        None = Nothing,
        Sunday = 2,
        Monday = 4,
        Tuesday = 8,
        Wednesday = 16,
        Thursday = 32,
        Friday = 64,
        Saturday = 128
    }
}
