/*
 * Reacts to each minute tick from the clock by counting tasks by status from the repository, then
 * either releases the tray icon once or shows a balloon. The first qualifying tick uses up the
 * one-time release through _EventAlreadyCame, and every later tick falls through to the balloon
 * path. Ticks are throttled by the configured minute span, measured from the last recorded send
 * time.
 */
using System;
using Polenter.Services;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Services
{
    /// <summary>
    /// Behandelt das Timer Ereignis für die dringenden Aufgaben
    /// </summary>
    public class UrgentTaskMessagePresenter
    {
        private const int StartModeWhenTasksExist = 1;
        private const int StartModeAlways = 2;

        private readonly TimeSpan _OnNewMinuteThresholdMessageTimeSpan;
        private DateTime _OnNewMinuteThresholdMessageSentAt;
        public UrgentTaskMessagePresenter()
        {
            _OnNewMinuteThresholdMessageSentAt = DateTime.MinValue;
            // The setting is read once here, so a later change to it only affects new instances.
            _OnNewMinuteThresholdMessageTimeSpan = TimeSpan.FromMinutes(Properties.Settings.Default.MinuteCountBetweenSysTrayPopupMessage);
        }

        [Service]
        private TaskRepository _DataSourceProvider;

        [Service]
        private PopupService _PopupService;

        private MinuteTimer _Clock;
        [Service]
        private MinuteTimer MinuteClock
        {
            get { return _Clock; }
            // The handler is detached from the old clock before it is attached to the new one, so
            // reassigning the clock, even to the same instance, leaves exactly one subscription.
            set
            {
                if (_Clock != null)
                    _Clock.NewMinuteHasCome -= OnNewMinuteHasCome;

                _Clock = value;

                if (_Clock != null)
                    _Clock.NewMinuteHasCome += OnNewMinuteHasCome;
                
            }
        }

        private bool _EventAlreadyCame;
        [Service]
        private TrayIconNotifier _TrayIconNotifier;

        private bool IsPopupAllowed(TrayMessage message)
        {
            if (_EventAlreadyCame)
                return false;

            // Mode 1 needs a non-null, non-empty message, mode 2 allows the release
            // unconditionally, and any other mode never allows it.
            if (Properties.Settings.Default.StartMode == StartModeWhenTasksExist)
            {
                if (message == null)
                    return false;

                return !message.IsEmpty();                             
            }

            return Properties.Settings.Default.StartMode == StartModeAlways;
        }

        private void OnNewMinuteHasCome(object sender, MinuteEventArgs e)
        {
            // Because the send time starts at MinValue, the first tick always passes; with a
            // 5-minute setting and a send recorded at 10:00, every tick before 10:05 returns here.
            bool doShowPopup = _OnNewMinuteThresholdMessageSentAt.Add(_OnNewMinuteThresholdMessageTimeSpan) <= e.GetEventTime();

            if (!doShowPopup)
            {
                return;
            }

            var message = CreateDistinctLists();
            
            if (IsPopupAllowed(message))
            {
                // Clearing message skips the balloon for this tick, but the send time below is
                // still recorded, which starts a new throttle span.
                _EventAlreadyCame = true;
                message = null;
                _TrayIconNotifier.ReleaseTrayIcon();
            }

            if (message != null)
            {
                // A failed balloon returns before the send time is recorded, so the next tick
                // tries again without waiting for the span.
                if (!_TrayIconNotifier.ShowBalloon(message, 30000))
                    return;
            }

            _OnNewMinuteThresholdMessageSentAt = e.GetEventTime();
        }

        public TrayMessage CreateMessage()
        {
            var trayMessage = CreateDistinctLists();
            return trayMessage ?? new TrayMessage(0, 0, 0);
        }

        /// <summary>
        /// Statuses other than Missed, Today and Urgent are ignored, and all-zero counts return
        /// null rather than an empty message.
        /// </summary>
        private TrayMessage CreateDistinctLists()
        {
            int missedTaks = 0;
            int todayTasks = 0;
            int urgentTasks = 0;
            foreach (Task task in _DataSourceProvider.GetTasks())
            {
                switch(task.Context_Status)
                {
                    case TaskStatus.Missed:
                        missedTaks++;
                        break;
                    case TaskStatus.Today:
                        todayTasks++;
                        break;
                    case TaskStatus.Urgent:
                        urgentTasks++;
                        break;
                }
            }
            if (missedTaks <= 0 && urgentTasks <= 0 && todayTasks <= 0)
                return null;
            return new TrayMessage(missedTaks, todayTasks, urgentTasks);
        }
    }
}
