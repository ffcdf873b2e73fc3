/*
 * Holds one slot's offset from midnight and its display label. The label is set separately and is
 * not updated when the offset changes.
 */
using Slots;
using System;

namespace Slots
{
    class TimeSlot
    {
        private TimeSpan offset;
        private string text;

        public TimeSpan GetOffset()
        {
            return offset;
        }

        public void SetOffset(TimeSpan value)
        {
            offset = value;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
