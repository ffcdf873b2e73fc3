using System;

namespace DateProviders
{
    /// <summary>
    /// The current time as the program sees it; SystemClock gives the real one.
    /// </summary>
    internal interface IDateSource
    {
        DateTime GetCurrentTime();

        DateTime GetCurrentTime(bool rounded);

        DateTime GetLastCheck();
    }
}
