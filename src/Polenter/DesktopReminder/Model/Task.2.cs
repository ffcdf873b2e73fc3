/*
 * Defines the persistent XPO task record for the reminder: its start time, text, alarm, repeat and
 * urgency settings, and a link to its Note. Several getters quietly normalize bad stored values,
 * and OnSaving assigns the key, drops a redundant alarm time and stamps the UTC modification time.
 * A separate TaskContext object holds runtime state that is never persisted: status, last alarm
 * time and time until start. UpdateContext refreshes that state from a given moment, and the
 * Context_ setters and OnChanged raise change notifications for the properties derived from it.
 * Equality combines the base comparison with the string Id.
 */
using System;
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{


    /// <summary>
    /// Klasa reprezentujaca task w bazie
    /// </summary>
    public partial class Task : XPCustomObject
    {
        /// <summary>
        /// Identyfikator taska. Tak naprawde jest to Guid, ale XPO nie lubi guidow wiec zamieniam na string
        /// </summary>
        [Key(AutoGenerate = false)]
        public string Id
        {
            get { return id; }
            // The key is not generated by XPO; OnSaving fills it for new objects, and IsNew
            // depends on it being empty until then.
            set { SetPropertyValue("Id", ref id, value); }
        }

        [System.ComponentModel.Browsable(false)]
        [Association("Note-Tasks")]
        [Persistent("NoteId")]
        public Note Note
        {
            get { return note; }
            set { SetPropertyValue("Note", ref note, value); }
        }

        /// <summary>
        /// Data rozpoczecia/ wystapienia taska
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                // SetPropertyValue returns true only when the value actually changed, so the
                // derived display properties are notified only on a real change.
                if (SetPropertyValue("StartTime", ref startTime, value))
                {
                    OnChanged("TimeOfDayAsText");
                    OnChanged("TimeOfDayAsTimeOfDay");
                    OnChanged("DayOfWeekAsText");
                    OnChanged("WeekOfYear");
                }
            }
        }

        /// <summary>
        /// Treść
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Text
        {
            get { return text; }
            set { SetPropertyValue("Text", ref text, value); }
        }

        /// <summary>
        /// Czy pora dnia wystapienia taska jest okreslona
        /// </summary>
        public bool IsTimeOfDayDefined
        {
            get { return isTimeOfDayDefined; }
            set { SetPropertyValue("IsTimeOfDayDefined", ref isTimeOfDayDefined, value); }
        }

        /// <summary>
        /// Tryb alarmu
        /// </summary>
        public AlarmMode AlarmMode
        {
            get { return alarmMode; }
            set { SetPropertyValue("AlarmMode", ref alarmMode, value); }
        }

        public DateTime? AlarmTime
        {
            get
            {
                // A missing alarm stays null; GetAlarmTime then falls back to StartTime.
                if (alarmTime == null) return alarmTime;

                // An alarm later than the start is pulled back to the start. For example, alarm
                // 10:00 with start 09:00 reads as 09:00. This writes the field directly, so no
                // change notification is raised.
                if (alarmTime.Value.Ticks > startTime.Ticks)
                    alarmTime = startTime;

                return alarmTime;
            }
            set { SetPropertyValue("AlarmTime", ref alarmTime, value); }
        }

        public string AlarmSound
        {
            get { return alarmSound; }
            set { SetPropertyValue("AlarmSound", ref alarmSound, value); }
        }

        /// <summary>
        /// Jednostka czasu dla powtarzania
        /// </summary>
        public TimeUnit RepeatInterval
        {
            get { return repeatInterval; }
            set { SetPropertyValue("RepeatInterval", ref repeatInterval, value); }
        }

        /// <summary>
        /// Co ktora jednoska czasu jest powtarzany task
        /// </summary>
        public int RepeatFrequency
        {
            get
            {
                // Stored values below 1, such as 0 or -3, read back as 1 and overwrite the field
                // without a notification, so callers can divide or step by this safely.
                if (repeatFrequency < 1) repeatFrequency = 1;
                return repeatFrequency;
            }
            set { SetPropertyValue("RepeatFrequency", ref repeatFrequency, value); }
        }

        /// <summary>
        /// Każdy ktorys dzien/ dzien tygodnia
        /// </summary>
        public RepeatMode RepeatMode
        {
            get { return repeatMode; }
            set { SetPropertyValue("RepeatMode", ref repeatMode, value); }
        }

        /// <summary>
        /// Dane o dniach tygodnia dla ktorych powtarza sie task
        /// </summary>
        public DaysOfWeek RepeatDaysOfWeek
        {
            get { return repeatDaysOfWeek; }
            set { SetPropertyValue("RepeatDaysOfWeek", ref repeatDaysOfWeek, value); }
        }

        /// <summary>
        /// Czy task ma być cykliczny
        /// </summary>
        public bool IsRepeated
        {
            get { return isRepeated; }
            set { SetPropertyValue("IsRepeated", ref isRepeated, value); }
        }

        public int UrgencyCount
        {
            get
            {
                // Negative counts read back as 0; the field is corrected silently, the same way as
                // RepeatFrequency.
                if (urgencyCount < 0) urgencyCount = 0;
                return urgencyCount;
            }
            set { SetPropertyValue("UrgencyCount", ref urgencyCount, value); }
        }

        public TimeUnit UrgencyUnit
        {
            get
            {
                // Only Day, Week and Month are accepted as urgency units; any other TimeUnit reads
                // back as Day.
                if (urgencyUnit != TimeUnit.Day && urgencyUnit != TimeUnit.Week && urgencyUnit != TimeUnit.Month)
                    urgencyUnit = TimeUnit.Day;
                return urgencyUnit;
            }
            set { SetPropertyValue("UrgencyUnit", ref urgencyUnit, value); }
        }

        public int LabelId
        {
            get { return labelId; }
            set { SetPropertyValue("LabelId", ref labelId, value); }
        }

        /// <summary>
        /// Określa czy jest to pierwsze wystąpienie taska
        /// </summary>
        public int? FirstOccurence
        {
            get { return firstOccurence; }
            set { SetPropertyValue("FirstOccurence", ref firstOccurence, value); }
        }

        public DateTime LastModifiedUtc
        {
            get { return lastModifiedUtc; }
            set { SetPropertyValue("LastModifiedUtc", ref lastModifiedUtc, value); }
        }

        protected override void OnSaving()
        {
            // A task without an Id is treated as unsaved and gets a fresh Guid string as its key
            // just before its first save.
            if (IsNew)
            {
                Id = Guid.NewGuid().ToString();
            }
            // Read through the getter, so an alarm later than the start is already clamped. For
            // example, alarm 10:00 and start 09:00 clamps to 09:00, equals StartTime and is
            // cleared below.
            DateTime? oldAlarmTime = AlarmTime;

            // sprawdzenie czy data alarmu jest ok
            if (oldAlarmTime != null)
            {
                if (AlarmTime.Value == StartTime)
                {
                    // An alarm equal to the start carries no extra information, because
                    // GetAlarmTime returns StartTime when AlarmTime is null.
                    AlarmTime = null;
                }
            }

            // Stamped on every save, new or existing, before the base class writes the object.
            LastModifiedUtc = DateTime.UtcNow;
            base.OnSaving();
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// Zmienia propertisy (oprocz Id) na wartosci z innego taska
        /// </summary>
        /// <param name="source"></param>
        /// <param name="includeId">Czy zmieniac id</param>
        public void CopyFrom(Task source, bool includeId)
        {
            // Note and LastModifiedUtc are never copied, and Id only when asked. Values are read
            // through the source getters, so clamped or normalized values are copied, not the raw
            // fields.
            if (includeId)
            {
                Id = source.Id;
            }
            AlarmSound = source.AlarmSound;
            AlarmTime = source.AlarmTime;
            AlarmMode = source.AlarmMode;
            Text = source.Text;
            RepeatFrequency = source.RepeatFrequency;
            RepeatDaysOfWeek = source.RepeatDaysOfWeek;
            RepeatInterval = source.RepeatInterval;
            FirstOccurence = source.FirstOccurence;
            // StartTime is assigned after AlarmTime. Its setter raises the derived-property
            // notifications for this object once the new start is in place.
            StartTime = source.StartTime;
            RepeatMode = source.RepeatMode;
            IsRepeated = source.IsRepeated;
            UrgencyCount = source.UrgencyCount;
            UrgencyUnit = source.UrgencyUnit;
            LabelId = source.LabelId;
            IsTimeOfDayDefined = source.IsTimeOfDayDefined;
        }

        public bool IsNew
        {
            get { return String.IsNullOrEmpty(Id); }
        }

        public DayOfWeek DayOfWeek
        {
            get { return startTime.DayOfWeek; }
        }

        public String DayOfWeekAsText
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(startTime.DayOfWeek); }
        }

        public string StartDateAsText
        {
            get { return startTime.ToShortDateString(); }
        }

        public TimeSpan TimeOfDay
        {
            get
            {
                // TimeSpan.MinValue marks "no time of day", so callers must check for it instead
                // of treating it as midnight.
                if (!IsTimeOfDayDefined) return TimeSpan.MinValue;
                return startTime.TimeOfDay;
            }
        }

        public string TimeOfDayAsText
        {
            get
            {
                // An empty string is returned instead of a time when only the date matters.
                if (!IsTimeOfDayDefined) return String.Empty;
                return startTime.ToShortTimeString();
            }
        }

        public int WeekOfYear
        {
            get { return DateTimeHelper.GetWeekOfYear(StartTime); }
        }

        public int Year
        {
            get { return StartTime.Year; }
        }

        public int Month
        {
            get { return StartTime.Month; }
        }

        public string NoteTitle
        {
            get
            {
                var note = Note;
                // Tasks not attached to a note get an empty title instead of null.
                var title = note != null ? note.Title : String.Empty;
                return title;
            }
        }

        /// <summary>
        /// Zwraca czas, ktory jest alarmem
        /// </summary>
        /// <returns></returns>
        public DateTime GetAlarmTime()
        {
            // AlarmTime is read through its getter, so the result is never later than StartTime.
            if (AlarmTime != null) return AlarmTime.Value;
            return StartTime;
        }

        #region implementacja dla kalendarza

        /// <summary>
        /// Kontekst - zapisany tu w szczecinie czasu (nie oznacza to jeszcze, ze jest to czas alarmu, bo np. gdy jest to task nie cykliczny, to czas taska sie nie zmienia
        /// </summary>
        [NonPersistent]
        public Polenter.DesktopReminder.Design.Calendar.CustomAppointment Appointment
        {
            // GetContext creates the context on first access, so this only yields null if the
            // context's Appointment is unset.
            get { return (Polenter.DesktopReminder.Design.Calendar.CustomAppointment)GetContext().Appointment; }
        }

        internal TaskContext GetContext()
        {
            // Lazily creates the context and links it back to this task through SetContext.
            if (context == null)
                SetContext(new TaskContext());
            return context;
        }

        internal void SetContext(TaskContext value)
        {
            // Keeps the task–context link two-way. The previous context is detached by clearing
            // its Task before the new one is attached, so one context never points at two tasks.
            // Passing the current context does nothing; passing null only detaches.
            if (context == value) return;

            if (context != null)
                context.Task = null;

            context = value;

            if (context != null)
                context.Task = this;
        }

        /// <summary>
        /// Ostatni Alarm
        /// </summary>
        [NonPersistent]
        public DateTime? Context_AlarmTime
        {
            get { return GetContext().AlarmTime; }
            set
            {
                GetContext().AlarmTime = value;
                // The scheduled text is derived from this task, so it is refreshed whenever the
                // context alarm time changes.
                OnChanged("Context_Scheduled");
            }
        }

        /// <summary>
        /// W jakim czasie jest zakonczenie taska
        /// </summary>
        [NonPersistent]
        public string Context_Scheduled
        {
            get
            {
                return TaskHelper.GetScheduledText(this);
            }
        }

        /// <summary>
        /// Status taska
        /// </summary>
        [NonPersistent]
        public TaskStatus Context_Status
        {
            get { return GetContext().Status; }
            set
            {
                GetContext().Status = value;

                // These notifications use the names "Status" and "StatusForSorting", not the
                // Context_ property names.
                OnChanged("Status");
                OnChanged("StatusForSorting");
            }
        }

        /// <summary>
        /// Status taska - sortowanie
        /// </summary>
        [NonPersistent]
        public int Context_StatusForSorting
        {
            // Exposes the enum's numeric value, so that sorting follows the order of the
            // TaskStatus values.
            get { return (int)GetContext().Status; }
        }

        /// <summary>
        /// Ile powinien czekac program do nastepnego alarmu - sortowanie
        /// </summary>
        [NonPersistent]
        public TimeSpan? Context_TimeToStartTask
        {
            get { return GetContext().TimeToStartTask; }
            set
            {
                GetContext().TimeToStartTask = value;
                OnChanged("TimeToStart");
                OnChanged("TimeToStartAsText");
            }
        }

        /// <summary>
        /// Ile powinien czekac program do nastepnego alarmu - sortowanie, tekstowo
        /// </summary>
        public string Context_TimeToStartTaskAsText
        {
            get
            {
                // An unknown time to start shows as an empty string.
                if (!Context_TimeToStartTask.HasValue) return String.Empty;

                TimeSpan ts = Context_TimeToStartTask.Value;
                // Days is taken as an absolute value so that overdue tasks, whose spans are
                // negative, choose the singular or plural form the same way as future ones.
                int days = Math.Abs(ts.Days);

                // A time-of-day text is shown only for spans under one day on tasks with a set
                // time. For example, 3h 20m becomes hours and minutes, 1 day 2h becomes "1" plus
                // the Day resource, and -2 days becomes "-2" plus the Days resource.
                if (IsTimeOfDayDefined && days <= 0)
                    return Tools.DateTimeTools.TimeSpanToString(ts, Polenter.DesktopReminder.Properties.Resources.HH, Polenter.DesktopReminder.Properties.Resources.mm);

                if (days == 1) return String.Format("{0} {1}", ts.Days, Polenter.DesktopReminder.Properties.Resources.Day);
                return String.Format("{0} {1}", ts.Days, Polenter.DesktopReminder.Properties.Resources.Days);
            }
        }


        /// <summary>
        /// Na podstawie danego czasu wyliczany jest status taska, czas do nastepnego alarmu
        /// </summary>
        /// <param name="now"></param>
        public void UpdateContext(DateTime now)
        {
            // Both results depend only on now and the persisted start and urgency values. The
            // setters raise their own notifications, so calling this again with a new moment
            // refreshes any bound views.
            Context_Status = TaskHelper.GetStatus(now, StartTime, UrgencyCount, UrgencyUnit);
            Context_TimeToStartTask = DateTimeHelper.GetTimeToStart(now, StartTime, IsTimeOfDayDefined);
        }
        #endregion

        #region implementacja IChangeEvents
        /// <summary>
        /// Do propertisow, ktore nie operuja na wartosciach typowych dla systemu oodajemu argumenty oldValue, newValue. Aby mozna bylo korzystac z tej informacji w tresci eventu.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnChanged(propertyName, oldValue, newValue);
            // A change to either alarm time also announces a change to Context_TimeToStartTask, so
            // views showing the time to start are refreshed.
            if (propertyName == "AlarmTime")
            {
                OnChanged("Context_TimeToStartTask");
            }
            else if (propertyName == "Context_AlarmTime")
            {
                OnChanged("Context_TimeToStartTask");
            }
        }
        #endregion

        #region Equals
        public bool Equals(Task other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both the base comparison and the Id must agree; two unsaved tasks share a null or
            // empty Id, so the base check is what tells them apart.
            if (!base.Equals(other)) return false;
            return Equals(other.id, id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Any non-Task object becomes null here, and the typed overload returns false for it.
            return Equals(obj as Task);
        }

        public override int GetHashCode()
        {
            // Combines the base hash and the Id hash, with 397 as a multiplier so the two parts
            // mix instead of cancelling. A null Id contributes 0. Because Id is assigned on the
            // first save, the hash of a new task changes at that point.
            return base.GetHashCode() * 397 ^ (id != null ? id.GetHashCode() : 0);
        }

        public static bool operator ==(Task left, Task right)
        {
            // Uses the static object.Equals, which handles null on either side and then calls the
            // Equals override, so comparing two null tasks gives true.
            return Equals(left, right);
        }

        public static bool operator !=(Task left, Task right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
