using System;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Data
{
    /// <summary>
    /// A task as the older version stored it in its task file; read only for import. Every task
    /// has its day-time and repeat options, as the importer reads them.
    /// </summary>
    [Serializable]
    public class Task
    {
        public DateTime StartDate { get; set; }

        public bool IsDayTimeDefined { get; set; }

        public DayTimeOptions DayTimeOptions { get; set; } = new DayTimeOptions();

        public TimeOffset RemindOffset { get; set; }

        public string Text { get; set; }

        public bool IsTaskRepeated { get; set; }

        public RepeatOptions RepeatOptions { get; set; } = new RepeatOptions();
    }

    /// <summary>
    /// The time of day and the alarm of an older task; no alarm means a silent task.
    /// </summary>
    [Serializable]
    public class DayTimeOptions
    {
        public TimeSpan Time { get; set; }

        public AlarmOptions Alarm { get; set; }
    }

    /// <summary>
    /// How long before the start the older task's alarm goes off.
    /// </summary>
    [Serializable]
    public class AlarmOptions
    {
        public TimeOffset AlarmPreTrigger { get; set; }
    }

    /// <summary>
    /// The repeat rule of an older task.
    /// </summary>
    [Serializable]
    public class RepeatOptions
    {
        public DaysOfWeek DayOfWeek { get; set; }

        public int DayCount { get; set; }

        public TimeUnit Interval { get; set; }

        public RepeatMode Mode { get; set; }
    }
}
