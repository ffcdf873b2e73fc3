/*
 * Builds 25 hourly time slots, each holding an offset from midnight and a short time label
 * computed from that offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler.UI;
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using Slots;

namespace Scheduling2
{
    class SlotBuilder
    {
        public TimeSlot[] BuildSlots()
        {
            List<TimeSlot> slots = new List<TimeSlot>();
            // Runs from hour 0 through hour 24, so the last slot marks the end of the day.
            for (int hour = 0; hour < 25; hour++)
            {
                TimeSlot slot = new TimeSlot();
                if (hour == 24)
                {
                    slot.SetOffset(new TimeSpan(1, 0, 0, 0));
                }
                else
                {
                    slot.SetOffset(new TimeSpan(0, hour, 0, 0));
                }
                // Adds the offset to midnight of the default DateTime. For the 24-hour slot the
                // date rolls over, so its label shows midnight, the same as slot 0.
                slot.Text = new DateTime().Add(slot.GetOffset()).ToShortTimeString();
                slots.Add(slot);
            }
            return slots.ToArray();
        }
    }
}
