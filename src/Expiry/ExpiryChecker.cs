#pragma warning disable 1591

namespace Expiry
{
    using System;

    /// <summary>
    /// The suspend time since last wake up and now.
    /// </summary>
    internal class ExpiryChecker
    {
        /// <summary>
        /// The last wake up time.
        /// </summary>
        private readonly DateTime lastWakeUp;

        /// <summary>
        /// Zero minutes means no tolerance. A negative tolerance counts by its size, so -5 with 7
        /// minutes elapsed is expired.
        /// </summary>
        public bool IsExpired(int minutes, DateTime time)
        {
            var elapsed = lastWakeUp - time;
            if (minutes == 0)
            {
                return time < lastWakeUp;
            }

            if (minutes > 0 && elapsed <= TimeSpan.Zero)
            {
                return true;
            }

            if (minutes > 0)
            {
                return elapsed.TotalMinutes > minutes;
            }

            return elapsed.TotalMinutes > Math.Abs(minutes);
        }
    }
}
