using System;
using App.Events;

namespace TimeEvents
{
    /// <summary>
    /// Raises an event on each new second, minute and day while enabled.
    /// </summary>
    internal interface ITimeNotifier
    {
        event EventHandler<TimeTickEventArgs> NewSecondHasCome;

        event EventHandler<TimeTickEventArgs> NewMinuteHasCome;

        event EventHandler<TimeTickEventArgs> NewDayHasCome;

        bool Enabled { get; set; }
    }
}
