/*
 * Holds the three task counts (missed, today, urgent) that a tray balloon reports, as plain
 * get/set properties that the constructor fills.
 */
namespace Polenter.DesktopReminder.Services
{
    public class TrayMessage
    {
        private int _TodayTasks;
        public int TodayTasks { get {return _TodayTasks;} set {_TodayTasks = value;} }

        private int _MissedTasks;
        public int MissedTasks { get { return _MissedTasks; } set { _MissedTasks = value; } }

        private int _UrgentTasks;
        public int UrgentTasks { get { return _UrgentTasks; } set { _UrgentTasks = value; } }

        public TrayMessage(int missedTasks, int todayTasks, int urgentTasks)
        {
            this.MissedTasks = missedTasks;
            this.TodayTasks = todayTasks;
            this.UrgentTasks = urgentTasks;
        }
        /// <summary>
        /// True only when all three counts are exactly zero, so a negative count also makes it
        /// false.
        /// </summary>
        public bool IsEmpty()
        {
            return TodayTasks == 0 && MissedTasks == 0 && UrgentTasks == 0;
        }
    }
}
