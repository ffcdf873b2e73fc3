/*
 * Watches a minute-tick source and, once every configured number of enabled minutes, opens a data
 * session to ask the store's refresher whether the data has changed. Setting Clock subscribes the
 * tick handler, and Store must be set before a check runs. When a change is found, ChangeDetected
 * subscribers are notified first, and then the refresher loads the data through the same session.
 * The minute counter is shared state, and changes to Enabled and MinuteCountBetweenChecking reset
 * it.
 */
using System;
using System.Threading;

using App.Events;
using DevExpress.Xpo;
using Synchronization2;
using DateProviders;
using TimeEvents;

namespace Reminders2
{
    internal class MinuteChangeWatcher : ChangeMonitoring.IChangeMonitor
    {
        bool enabled = false;
        /// <summary>
        /// Counts enabled ticks since the last check or reset, and goes back to 0 when a check
        /// fires.
        /// </summary>
        int elapsedMinutes = 0;
        int minuteCountBetweenChecking = 0;

        #region [#]Clock
        ITimeNotifier clock = null;
        [Polenter.Services.ServiceAttribute]
        public ITimeNotifier Clock
        {
            get { return clock; }
            // Detaches the handler from the previous notifier before replacing it, so an old clock
            // no longer drives checks; a new delegate over the same method compares equal, which
            // lets the removal match.
            set
            {
                if (clock != null)
                    clock.NewMinuteHasCome -= new EventHandler<TimeTickEventArgs>(DoRemindMonitor);
                clock = value;
                if (clock != null)
                    clock.NewMinuteHasCome += new EventHandler<TimeTickEventArgs>(DoRemindMonitor);
            }
        }
        #endregion
        #region [#]Config
        IDateSource config = null;
        [Polenter.Services.ServiceAttribute]
        public IDateSource Config
        {
            get { return config; }
            set { config = value; }
        }
        #endregion
        #region [#]Store
        SyncManager store = null;
        [Polenter.Services.ServiceAttribute]
        public SyncManager Store
        {
            get { return store; }
            set { store = value; }
        }
        #endregion
        #region [#]MinuteCountBetweenChecking
        public int MinuteCountBetweenChecking
        {
            get { return minuteCountBetweenChecking; }
            set 
            {
                minuteCountBetweenChecking = value;
                // Restarting the count makes the new interval run in full from now instead of
                // continuing from the old count.
                elapsedMinutes = 0;
            }
        }
        #endregion
        #region [#]ChangeDetected
        private EventHandler changeDetected;
        public event EventHandler ChangeDetected
        {
            add
            {
                EventHandler comparand;
                EventHandler value2;

                // Lock-free add: delegates are immutable, so a combined copy is built and swapped
                // in only if no other thread replaced the field in between; otherwise the loop
                // retries.
                do
                {
                    comparand = changeDetected;
                    value2 = comparand + value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref changeDetected, value2, comparand) != comparand);
            }
            remove
            {
                EventHandler comparand;
                EventHandler value2;

                do
                {
                    comparand = changeDetected;
                    value2 = comparand - value;
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref changeDetected, value2, comparand) != comparand);
            }
        }
        #endregion
        #region [#]Enabled
        public bool Enabled
        {
            get { return enabled; }
            set 
            {
                if (enabled != value)
                {
                    enabled = value;
                    // Resets only on an actual change, so re-enabling starts a fresh interval
                    // instead of resuming a stale count.
                    elapsedMinutes = 0;
                }
            }
        }
        #endregion
        #region [#]RaiseChangeDetected()
        protected virtual void RaiseChangeDetected()
        {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // handler is removed on another thread.
            EventHandler eventHandler = changeDetected;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }
        #endregion
        #region [#]DoRemindMonitor()
        private void DoRemindMonitor(Object sender, TimeTickEventArgs e)
        {
            Session session = default(Session);
            if (!Enabled)
                return;

            elapsedMinutes++;

            // With an interval of 5, ticks 1 to 4 leave early, and tick 5 gives 5 % 5 == 0, resets
            // the count and runs the check.
            if (elapsedMinutes % MinuteCountBetweenChecking != 0)
                return;
            else elapsedMinutes = 0;

            session = new Session(Store.GetDataLayer());
            // Any exception from the change check or the load is caught and dropped, so the tick
            // handler returns normally and the next interval checks again; the session is disposed
            // either way.
            try
            {
                if (Store.GetRefresher().HasChanged(session) == true)
                {
                    // Subscribers are notified before the refresher loads the changed data.
                    RaiseChangeDetected();
                    Store.GetRefresher().Load(session);
                }
            }
            catch (Exception) { }
            finally 
            { 
                if (null != session)
                    session.Dispose(); 
            }            
        }
        #endregion
    }
}
