/*
 * Carries one timestamp from a clock event to its handlers; the value given at construction can
 * later be read or replaced.
 */
using System;

namespace App.Events
{
    class TimeTickEventArgs : EventArgs
    {
        private DateTime _CurrentDateTime;

        public TimeTickEventArgs(DateTime time)
        {
            _CurrentDateTime = time;
        }

        public DateTime GetTime()
        {
            return _CurrentDateTime;
        }

        public void SetTime(DateTime value)
        {
            _CurrentDateTime = value;
        }
    }
}
