namespace dl
{
    /// <summary>
    /// State of the program's licence. The files name one state in several ways; the names of
    /// one state share one value.
    /// </summary>
    internal enum LicenseStatus
    {
        /// <summary>Not computed yet (LicenseBase's cached value).</summary>
        None = 0,

        /// <summary>The free version: no activation.</summary>
        Free = 1,
        DesktopReminder2 = Free,

        /// <summary>A valid Pro key.</summary>
        Pro = 2,
        Licensed = Pro,
        Commercial = Pro,
        DesktopReminder2Pro = Pro,

        /// <summary>The time-limited trial, with days left.</summary>
        Timelimited = 3,
        Trial = Timelimited,
        DesktopReminder2Trial = Timelimited,

        /// <summary>The trial is over ("you have tested ... Pro"); the program runs as the free
        /// version, so LicenseFormatter names it Free.</summary>
        TrialExpired = 4,
        Tested = TrialExpired,
        Registered = TrialExpired,
    }
}
