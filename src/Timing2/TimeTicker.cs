/*
 * Turns a one-second Windows Forms timer into three notifications. Each tick reads the time from
 * Clock and raises NewDayHasCome when the day of the year differs from the last one seen,
 * NewMinuteHasCome when the minute differs, and NewSecondHasCome on every tick. The last-seen day
 * and minute are the only state kept between ticks, and both start at zero. Event accessors update
 * the subscriber fields with compare-and-swap loops, and each raise helper reads its field once.
 * Clock must be set before Enabled is turned on, because the tick handler uses it without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Timing2
{
    internal class TimeTicker : TimeEvents.ITimeNotifier
    {
        /// <summary>
        /// Day of the year seen on the previous tick. It starts at 0, which DayOfYear (1 to 366)
        /// never returns, so the first tick always raises NewDayHasCome.
        /// </summary>
        private int lastDayOfYear;

        /// <summary>
        /// Minute seen on the previous tick. It starts at 0, so the first tick raises
        /// NewMinuteHasCome only when that tick falls outside minute 0 of an hour.
        /// </summary>
        private int lastMinute;

        private EventHandler<App.Events.TimeTickEventArgs> newDayHasCome;

        private EventHandler<App.Events.TimeTickEventArgs> newMinuteHasCome;

        private EventHandler<App.Events.TimeTickEventArgs> newSecondHasCome;

        /// <summary>
        /// Source of the current time, read on every tick; it stays null until the Clock setter
        /// runs.
        /// </summary>
        private DateProviders.IDateSource clock;

        [Polenter.Services.Service]
        public DateProviders.IDateSource Clock
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.clock; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.clock = value; }
        }

        public event EventHandler<App.Events.TimeTickEventArgs> NewDayHasCome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newDayHasCome;
                // Subscribes without a lock. The loop builds the combined list from the value it
                // last read and stores it only if the field still holds that value. Otherwise
                // CompareExchange returns the newer list and the loop retries with it, so a
                // concurrent subscriber is never dropped.
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Combine(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newDayHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newDayHasCome;
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    // Delegate.Remove returns the list unchanged when value was never subscribed,
                    // so removing an unknown handler does nothing; removing the last handler
                    // stores null.
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Remove(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newDayHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
        }

        public event EventHandler<App.Events.TimeTickEventArgs> NewMinuteHasCome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newMinuteHasCome;
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Combine(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newMinuteHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newMinuteHasCome;
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Remove(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newMinuteHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
        }

        public event EventHandler<App.Events.TimeTickEventArgs> NewSecondHasCome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newSecondHasCome;
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Combine(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newSecondHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler<App.Events.TimeTickEventArgs> comparand = this.newSecondHasCome;
                while (true)
                {
                    EventHandler<App.Events.TimeTickEventArgs> previous = comparand;
                    EventHandler<App.Events.TimeTickEventArgs> eventHandler = (EventHandler<App.Events.TimeTickEventArgs>)Delegate.Remove(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler<App.Events.TimeTickEventArgs>>(ref this.newSecondHasCome, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop of the thread that created
        /// it. OnTimerTick and every subscriber it calls therefore run on that UI thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer;

        /// <summary>
        /// Ticks once a second while enabled.
        /// </summary>
        public TimeTicker()
        {
            // A new Windows Forms timer starts disabled, so no event is raised until Enabled is
            // set to true.
            this.timer = new System.Windows.Forms.Timer { Interval = 1000 };
            this.timer.Tick += this.OnTimerTick;
        }

        /// <summary>
        /// Passes straight to the timer. The last day and minute survive a stop, so after a restart
        /// only changes from the values seen before stopping raise the day and minute events.
        /// </summary>
        public bool Enabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.timer.Enabled; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.timer.Enabled = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNewDayHasCome(App.Events.TimeTickEventArgs c)
        {
            // The field is read once into a local. An unsubscribe on another thread that clears
            // the field between the null check and the call therefore cannot cause a
            // NullReferenceException.
            EventHandler<App.Events.TimeTickEventArgs> eventHandler = this.newDayHasCome;
            if (eventHandler != null)
            {
                eventHandler(this, c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNewMinuteHasCome(App.Events.TimeTickEventArgs c)
        {
            EventHandler<App.Events.TimeTickEventArgs> eventHandler = this.newMinuteHasCome;
            if (eventHandler != null)
            {
                eventHandler(this, c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNewSecondHasCome(App.Events.TimeTickEventArgs c)
        {
            EventHandler<App.Events.TimeTickEventArgs> eventHandler = this.newSecondHasCome;
            if (eventHandler != null)
            {
                eventHandler(this, c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTimerTick(object c, EventArgs e)
        {
            // One timestamp is read and passed to all three events, so they agree even if the
            // clock moves while handlers run.
            DateTime time = this.Clock.GetCurrentTime();

            // Example: a tick at 23:59:59 on day 45 leaves lastDayOfYear at 45 and lastMinute at
            // 59. A tick at 00:00:00 on day 46 then raises the day event, then the minute event
            // (59 to 0), then the second event, in that order.
            int dayOfYear = time.DayOfYear;
            if (dayOfYear != this.lastDayOfYear)
            {
                this.lastDayOfYear = dayOfYear;
                this.OnNewDayHasCome(new App.Events.TimeTickEventArgs(time));
            }

            int minute = time.Minute;
            if (minute != this.lastMinute)
            {
                this.lastMinute = minute;
                this.OnNewMinuteHasCome(new App.Events.TimeTickEventArgs(time));
            }

            // Raised on every tick, after any day or minute event, with its own event-args object
            // that carries the same time.
            this.OnNewSecondHasCome(new App.Events.TimeTickEventArgs(time));
        }
    }
}
