using System;
using System.Globalization;
using DevExpress.Xpo;
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Tools;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// A task.
    /// </summary>
    public class Task : XPCustomObject
    {
        private string _Id;
        private DateTime _StartTime;
        private string _Text;
        private bool _IsTimeOfDayDefined;
        private AlarmMode _AlarmMode;
        private DateTime? _AlarmTime;
        private string _AlarmSound;
        private TimeUnit _RepeatInterval;
        private int _RepeatFrequency;
        private RepeatMode _RepeatMode;
        private DaysOfWeek _RepeatDaysOfWeek;
        private bool _IsRepeated;
        private int _UrgencyCount;
        private TimeUnit _UrgencyUnit;
        private int _LabelId;
        private int? _FirstOccurence;
        private DateTime _LastModifiedUtc;
        private Appointment _Appointment;
        private DateTime? _Context_AlarmTime;
        private TaskStatus _Context_Status;
        private TimeSpan? _Context_TimeToStartTask;

        #region Readonly
        /// <summary>
        /// Gets the day of week.
        /// </summary>
        /// <value>The day of week.</value>
        public DayOfWeek DayOfWeek { get { return StartTime.DayOfWeek; } }

        /// <summary>
        /// Gets the day of week as text.
        /// </summary>
        /// <value>The day of week as text.</value>
        public string DayOfWeekAsText
        {
            get
            {
                // Day names follow the current culture, using its shortest form.
                CultureInfo cinfo = CultureInfo.CurrentCulture;
                var dtfi = cinfo.DateTimeFormat;
                return dtfi.GetShortestDayName(StartTime.DayOfWeek);
            }
        }

        /// <summary>
        /// Gets the start date as text.
        /// </summary>
        /// <value>The start date as text.</value>
        public string StartDateAsText { get { return StartTime.ToShortDateString(); } }

        /// <summary>
        /// Gets the time of day.
        /// </summary>
        /// <value>The time of day.</value>
        public TimeSpan TimeOfDay
        {
            get 
            {
                // TimeSpan.MinValue sorts before any real time of day, so on the same date a task
                // without a time comes before timed tasks.
                if (!IsTimeOfDayDefined)
                {
                    // Important to keep the right sorting!
                    return TimeSpan.MinValue;
                }
                return StartTime.TimeOfDay; 
            }
        }

        /// <summary>
        /// Gets the time of day as text.
        /// </summary>
        /// <value>The time of day as text.</value>
        public string TimeOfDayAsText { get { return IsTimeOfDayDefined ? StartTime.ToShortTimeString() : String.Empty; } }

        /// <summary>
        /// Gets the week of year.
        /// </summary>
        /// <value>The week of year.</value>
        public int WeekOfYear
        {
            get
            {
                return ScheduleCalculator.flf(StartTime);
            }
        }

        /// <summary>
        /// Gets the year of start.
        /// </summary>
        /// <value>The year.</value>
        public int Year { get { return StartTime.Year; } }

        /// <summary>
        /// Gets the month of start.
        /// </summary>
        /// <value>The month.</value>
        public int Month { get { return StartTime.Month; } }
        #endregion

        #region Edit
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [Key]
        public string Id
        {
            get { return _Id; }
            set { SetPropertyValue("Id", ref _Id, value); }
        }

        /// <summary>
        /// When should this task appear. (Do not read it. I have to make this value public due to XPCollection sorting tasks!)
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            get { return _StartTime; }
            set
            {
                // OnChange of Status at the end due to PopupForm
                if (SetPropertyValue("StartTime", ref _StartTime, value))
                {
                    OnChanged("DayOfWeek");
                    OnChanged("DayOfWeekAsText");
                    OnChanged("StartDateAsText");
                    OnChanged("TimeOfDay");
                    OnChanged("Status");
                }
            }
        }

        /// <summary>
        /// What are we going to do.
        /// </summary>
        /// <value>The text.</value>
        [Size(SizeAttribute.Unlimited)]
        public string Text
        {
            get { return _Text; }
            set { SetPropertyValue("Text", ref _Text, value); }
        }

        /// <summary>
        /// Is a time of day set? (Do not read it. I have to make this value public due to XPCollection sorting tasks!)
        /// </summary>
        /// <value><c>true</c> if this instance is time of day defined; otherwise, <c>false</c>.</value>
        public bool IsTimeOfDayDefined
        {
            get { return _IsTimeOfDayDefined; }
            set { SetPropertyValue("IsTimeOfDayDefined", ref _IsTimeOfDayDefined, value); }
        }
        
        /// <summary>
        /// Gets or sets the alarm mode.
        /// </summary>
        /// <value>The type of the alarm.</value>
        public AlarmMode AlarmMode
        {
            get { return _AlarmMode; }
            set { SetPropertyValue("AlarmMode", ref _AlarmMode, value); }
        }

        /// <summary>
        /// When should the alarm appear?
        /// </summary>
        /// <value>The alarm time.</value>
        public DateTime? AlarmTime
        {
            get
            {
                if (!_AlarmTime.HasValue)
                {
                    return _AlarmTime;
                }
                // An alarm later than the start is read back as the start. The field is
                // overwritten directly, without SetPropertyValue, so no change notification is
                // raised for that correction.
                if (_AlarmTime.Value.Ticks > _StartTime.Ticks)
                {
                    _AlarmTime = _StartTime;
                }
                return _AlarmTime;
            }
            set { SetPropertyValue("AlarmTime", ref _AlarmTime, value); }
        }

        /// <summary>
        /// Sound which shall be played when this task is shown to us.
        /// </summary>
        /// <value>The alarm sound.</value>
        public string AlarmSound
        {
            get { return _AlarmSound; }
            set { SetPropertyValue("AlarmSound", ref _AlarmSound, value); }
        }

        /// <summary>
        /// Shall this task be repeated?
        /// </summary>
        /// <value><c>true</c> if this task shall be repeated; otherwise, <c>false</c>.</value>
        public bool IsRepeated
        {
            get { return _IsRepeated; }
            set 
            {
                // Good idea: Set the Interval _before_ IsRepeated!
                // else Reminder UserControl will listen on the change, which is wrong!
                SetPropertyValue("IsRepeated", ref _IsRepeated, value);
            }
        }

        /// <summary>
        /// How often should this task appear per 'Repeat Interval'?
        /// </summary>
        /// <value>The repeat frequency.</value>
        public int RepeatFrequency
        {
            get 
            {
                // Zero or negative frequencies read as 1. For example, a stored 0 is read and kept
                // as 1. The field is written without raising a notification.
                if (_RepeatFrequency < 1)
                {
                    _RepeatFrequency = 1;
                }
                return _RepeatFrequency; 
            }
            set { SetPropertyValue("RepeatFrequency", ref _RepeatFrequency, value); }
        }

        /// <summary>
        /// Gets or sets the repeat mode.
        /// </summary>
        /// <value>The repeat mode.</value>
        public RepeatMode RepeatMode
        {
            get { return _RepeatMode; }
            set
            {
                SetPropertyValue("RepeatMode", ref _RepeatMode, value);
            }
        }

        /// <summary>
        /// In which interval should this task be repeated?
        /// </summary>
        /// <value>The repeat interval.</value>
        public TimeUnit RepeatInterval
        {
            get { return _RepeatInterval; }
            set
            {
                SetPropertyValue("RepeatInterval", ref _RepeatInterval, value);
            }
        }

        /// <summary>
        /// On which days should this task be repeased
        /// </summary>
        /// <value>The days of week.</value>
        public DaysOfWeek RepeatDaysOfWeek
        {
            get { return _RepeatDaysOfWeek; }
            set
            {
                SetPropertyValue("RepeatDaysOfWeek", ref _RepeatDaysOfWeek, value);
            }
        }
        
        /// <summary>
        /// On which the count of occurences should be calculated. Null if it is not set.
        /// </summary>
        /// <value>The first occurence.</value>
        public int? FirstOccurence
        {
            get { return _FirstOccurence; }
            set { SetPropertyValue("FirstOccurence", ref _FirstOccurence, value);}
        }
        #endregion

        #region Urgency
        /// <summary>
        /// When does the image of our task change? E.g: every day or every week.
        /// </summary>
        /// <value>The urgency count.</value>
        public int UrgencyCount
        {
            get 
            {
                // Negative counts read as 0. The field is written without raising a notification.
                if (_UrgencyCount < 0)
                {
                    _UrgencyCount = 0;
                }
                return _UrgencyCount; 
            }
            set { SetPropertyValue("UrgencyCount", ref _UrgencyCount, value); }
        }

        /// <summary>
        /// In which unit have we've passed this UrgencyCount? E.g: every day or every week.
        /// </summary>
        /// <value>The urgency unit.</value>
        public TimeUnit UrgencyUnit
        {
            get 
            {
                // Only Day, Week and Month are accepted here. Any other unit reads as Day.
                if (_UrgencyUnit != TimeUnit.Day &&
                    _UrgencyUnit != TimeUnit.Week &&
                    _UrgencyUnit != TimeUnit.Month)
                {
                    _UrgencyUnit = TimeUnit.Day;
                }
                return _UrgencyUnit; 
            }
            set { SetPropertyValue("UrgencyUnit", ref _UrgencyUnit, value); }
        }
        #endregion

        #region Labels
        /// <summary>
        /// Gets or sets the label id.
        /// </summary>
        /// <value>The label id.</value>
        public int LabelId
        {
            get { return _LabelId; }
            set { SetPropertyValue("LabelId", ref _LabelId, value); }
        }
        #endregion

        /// <summary>
        /// Gets or sets the moment when this task (config) is last modified in UTC time.
        /// </summary>
        /// <value>The last modified time.</value>
        public DateTime LastModifiedUtc
        {
            get { return _LastModifiedUtc; }
            set { SetPropertyValue("LastModifiedUtc", ref _LastModifiedUtc, value); }
        }

        /// <summary>
        /// Gets or sets the appointment for Google Calendar Sync
        /// </summary>
        /// <value>The appointment or null.</value>
        [NonPersistent]
        public Appointment Appointment
        {
            get { return _Appointment; }
            set { _Appointment = value; }
        }
        /// <summary>
        /// A task counts as new while its Id is null or empty. OnSaving fills the Id in.
        /// </summary>
        public bool IsNew { get { return string.IsNullOrEmpty(Id); } }

        public DateTime GetAlarmTime()
        {
            // Without an alarm, the start time is used as the alarm time.
            if (!AlarmTime.HasValue)
            {
                return StartTime;
            }
            return AlarmTime.Value;
        }

        /// <summary>
        /// Reading AlarmTime here applies the clamp first, so an alarm later than the start is also
        /// cleared on save. A null alarm costs nothing, because GetAlarmTime falls back to
        /// StartTime.
        /// </summary>
        protected override void OnSaving()
        {
            if (AlarmTime.HasValue && AlarmTime.Value == StartTime)
            {
                // No AlarmTime needed
                AlarmTime = null;
            }

            // The Id is assigned only on the first save, when it is null or empty. The hash code
            // changes at that moment, so a new task kept in a hash set across a save may no longer
            // be found.
            if (IsNew)
            {
                Id = Guid.NewGuid().ToString();
            }
            // Stamped on every save, whether or not any field changed.
            LastModifiedUtc = DateTime.UtcNow;

            base.OnSaving();
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// Fills with the values from task source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="includeId">if value set to <c>true</c>, the source Id will be used.</param>
        public void FillFrom(Task source, bool includeId)
        {
            // Without includeId this task keeps its own Id. An empty Id stays new and gets a fresh
            // Guid on save.
            if (includeId)
            {
                Id = source.Id;
            }
            // StartTime is copied before AlarmTime, so the alarm clamp compares against the copied
            // start. All values are read through the source getters, so they arrive already
            // normalized. Appointment, LastModifiedUtc and the context values are not copied.
            StartTime = source.StartTime;
            Text = source.Text;
            IsTimeOfDayDefined = source.IsTimeOfDayDefined;

            AlarmMode = source.AlarmMode;
            AlarmTime = source.AlarmTime;
            AlarmSound = source.AlarmSound;

            IsRepeated = source.IsRepeated;
            RepeatFrequency = source.RepeatFrequency;
            RepeatMode = source.RepeatMode;
            RepeatInterval = source.RepeatInterval;
            RepeatDaysOfWeek = source.RepeatDaysOfWeek;

            FirstOccurence = source.FirstOccurence;

            UrgencyCount = source.UrgencyCount;
            UrgencyUnit = source.UrgencyUnit;

            LabelId = source.LabelId;
        }

        /// <summary>
        /// Checks if the current task is equal to the other one.
        /// </summary>
        /// <param name="other">The other task to compare to.</param>
        /// <returns><c>true</c> if Id's are the same; otherwise, <c>false</c>.</returns>
        public bool Equals(Task other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Both the base comparison and equal Ids are required. Equal Ids alone are not enough.
            if (!base.Equals(other))
            {
                return false;
            }
            return Equals(other.Id, Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Anything that is not a Task becomes null through the cast and compares as false.
            return Equals(obj as Task);
        }

        public override int GetHashCode()
        {
            // A null Id contributes 0. The 397 multiplier spreads the base hash before the XOR.
            return base.GetHashCode() * 397 ^ (Id != null ? Id.GetHashCode() : 0);
        }

        public static bool operator ==(Task left, Task right)
        {
            // The static object.Equals handles null on either side and then calls the virtual
            // Equals. Writing left == right here would call this operator again and recurse.
            return Equals(left, right);
        }

        public static bool operator !=(Task left, Task right)
        {
            return !Equals(left, right);
        }

        #region GUI-only Properties
        /// <summary>
        /// Gets or sets the time when the alarm mode is changed..
        /// </summary>
        /// <value>The context_ alarm time.</value>
        [NonPersistent]
        public DateTime? Context_AlarmTime
        {
            get { return _Context_AlarmTime; }
            set { SetPropertyValue("Context_AlarmTime", ref _Context_AlarmTime, value); }
        }

        /// <summary>
        /// Gets the time when we've scheduled the recurrence.
        /// </summary>
        /// <value>The context_ scheduled.</value>
        [NonPersistent]
        public string Context_Scheduled
        {
            get 
            {
                return TaskContextProvider.fhe(this);
            }
        }

        /// <summary>
        /// Gets or sets the status of the task.
        /// </summary>
        /// <value>The context_ status.</value>
        [NonPersistent]
        public TaskStatus Context_Status
        {
            get { return _Context_Status; }
            set { SetPropertyValue("Context_Status", ref _Context_Status, value); }
        }

        /// <summary>
        /// Gets the context_ status for sorting!
        /// </summary>
        /// <value>The context_ status for sorting.</value>
        [NonPersistent]
        public int Context_StatusForSorting
        {
            // Sorting uses the numeric enum value.
            get { return (int)_Context_Status; }
        }

        /// <summary>
        /// Gets or sets the time to start task.
        /// </summary>
        /// <value>The context_ time to start task.</value>
        [NonPersistent]
        public TimeSpan? Context_TimeToStartTask
        {
            get { return _Context_TimeToStartTask; }
            set { SetPropertyValue("Context_TimeToStartTask", ref _Context_TimeToStartTask, value); }
        }

        /// <summary>
        /// Gets the context_ time to start task as text.
        /// </summary>
        /// <value>The context_ time to start task as text.</value>
        public string Context_TimeToStartTaskAsText
        {
            get
            {
                if (!Context_TimeToStartTask.HasValue)
                {
                    return string.Empty;
                }
                var timeSpan = Context_TimeToStartTask.Value;
                // The size check uses the absolute day count, but the printed number keeps its
                // sign. For example, -1 days shows as "-1" with the singular unit.
                int days = Math.Abs(timeSpan.Days);

                // For a timed task less than a whole day away, the text is built by
                // DateTimeTools.TimeSpanToString with an hh:mm pattern rather than a day count.
                if (IsTimeOfDayDefined && days <= 0)
                {
                    return DateTimeTools.TimeSpanToString(timeSpan, @"{0} " + Resources.Days + " {1}", @"hh\:mm");
                }
                if (days == 1)
                {
                    return String.Format("{0} {1}", timeSpan.Days, Resources.Day);
                }
                // Also reached for 0 days when no time of day is set, which gives "0" with the
                // plural unit.
                return String.Format("{0} {1}", timeSpan.Days, Resources.Days);
            }
        }
        #endregion

        /// <summary>
        /// Updates the GUI Context.
        /// </summary>
        /// <param name="now">The current time.</param>
        public void UpdateContext(DateTime now)
        {
            // Status and time left are computed from the same now, so the two values agree. Each
            // setter raises its own change notification.
            Context_Status = TaskContextProvider.fhh(now, StartTime, UrgencyCount, UrgencyUnit);
            Context_TimeToStartTask = ScheduleCalculator.fld(now, StartTime, IsTimeOfDayDefined);
        }

        /// <summary>
        /// React on changes.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnChanged(propertyName, oldValue, newValue);

            // These properties raise "Status" so that listeners can refresh the status when they
            // change.
            if (propertyName == "RepeatMode" || propertyName == "IsRepeated" || propertyName == "StartTime" || propertyName == "UrgencyCount")
            {
                OnChanged("Status");
            }
        }
    }
}
