/*
 * Holds three task tallies, missed, today and urgent, as plain settable numbers, and reports
 * whether all three are zero.
 */
namespace Counting
{
    using System.Xml.Serialization;

    using Polenter.DesktopReminder.Model;


    internal class TaskCounts
    {
        private int missed;
        private int today;
        private int urgent;        
        
        
        public int MissedCount
        {
            get { return missed; }
            set { missed = value; }
        }                        


        public int TodayCount
        {
            get { return today; }
            set { today = value; }
        }
        
        
        public int UrgentCount
        {
            get { return urgent; }
            set { urgent = value; }
        }


        /// <summary>
        /// True only when every tally is zero; a count of 1 in any one of them makes it false.
        /// </summary>
        public bool IsEmpty()
        {
            return ((MissedCount == 0) && (TodayCount == 0) && (UrgentCount == 0));
        }
    }
}
