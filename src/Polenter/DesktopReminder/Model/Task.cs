/*
 * Task is a persisted XPO object that holds a reminder's text, start time, alarm, repeat and
 * urgency settings. It is linked to a lazily created TaskSnapshot, which holds non-persistent
 * runtime state: status, time to start, alarm time and appointment. UpdateContext(now) recomputes
 * that state, and the Context_ setters raise change notifications so bound views refresh,
 * including derived text. Several getters correct stored values on read. OnSaving assigns a GUID
 * id on first save, drops an alarm equal to StartTime and stamps LastModifiedUtc before the base
 * save runs.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Tools;
using Polenter.DesktopReminder.Properties;
using TaskSnapshots;
using TaskScheduling;
using DateUtilities;

namespace Polenter.DesktopReminder.Model {
  public class Task : XPCustomObject {
    private AlarmMode alarmMode;
    private string alarmSound;
    private DateTime? alarmTime;
    private string id;
    private bool isRepeated;
    private bool isTimeOfDayDefined;
    private int labelId;
    private DateTime lastModifiedUtc;
    private DaysOfWeek repeatDaysOfWeek;
    private int repeatFrequency;
    private TimeUnit repeatInterval;
    private RepeatMode repeatMode;
    private DateTime startTime;
    private string text;
    private int urgencyCount;
    private TimeUnit urgencyUnit;
    private int? firstOccurence;
    private Note note;
    /// <summary>
    /// Runtime snapshot linked back to this task; created on demand by GetContext and swapped
    /// through SetContext so both sides stay linked.
    /// </summary>
    private TaskSnapshot context;

    /// <summary>
    /// The session passed here is the one CopyFrom later uses to look up the Note by key.
    /// </summary>
    public Task(Session session) : base(session) { }

    [NonPersistent]
    public CustomAppointment Appointment {
      get {
        // Reading Appointment creates a snapshot if none exists yet, so this never sees a null
        // context.
        return GetContext().GetAppointment();
      }
    }

    internal TaskSnapshot GetContext() {
      // Lazy creation means every Context_ property can call GetContext without a null check.
      if (context == null)
        SetContext(new TaskSnapshot());
      return context;
    }

    internal void SetContext(TaskSnapshot value) {
      // Assigning the same snapshot again is a no-op; otherwise the old snapshot is detached by
      // clearing its current task before the new one is pointed back at this task.
      if (context != value) {
        if (context != null) {
          context.SetCurrentTask(null);
        }
        context = value;
        if (context != null) {
          context.SetCurrentTask(this);
        }
      }
    }

    [NonPersistent]
    public DateTime? Context_AlarmTime {
      get { return GetContext().AlarmTime; }
      set {
        GetContext().AlarmTime = value;
        // Notifies on every set, even when the value is unchanged, unlike Context_Status.
        OnChanged("Context_AlarmTime");
      }
    }

    [NonPersistent]
    public string Context_Scheduled {
      get {
        // Recomputed on each read; the OnChanged override raises this property's notification when
        // the repeat fields change.
        return TaskScheduleHelpers.GetRecurrenceDescription(this);
      }
    }

    [NonPersistent]
    public TaskStatus Context_Status {
      get { return GetContext().Status; }
      set {
        // Notification is raised only when the status actually differs.
        if (GetContext().Status != value) {
          GetContext().Status = value;
          OnChanged("Context_Status");
        }
      }
    }

    [NonPersistent]
    public int Context_StatusForSorting { get { return (int)GetContext().Status; } }

    [NonPersistent]
    public TimeSpan? Context_TimeToStartTask {
      get { return GetContext().TimeToStartTask; }
      set {
        GetContext().TimeToStartTask = value;
        // Context_TimeToStartTaskAsText is derived from this value, so its notification must be
        // raised as well or bound text would go stale.
        OnChanged("Context_TimeToStartTask");

        // new context property: Context_TimeToStartTaskAsText
        OnChanged("Context_TimeToStartTaskAsText");
      }
    }

    /// <summary>
    ///    time to task as string
    /// </summary>
    public string Context_TimeToStartTaskAsText {
      get {
        if (Context_TimeToStartTask == null)
          return String.Empty;

        // Only the size of the day count picks the format; the printed number below keeps its
        // sign, e.g. a span of minus two days and three hours gives daysLeft 2 and text "-2"
        // followed by Resources.Days.
        int daysLeft = Math.Abs(Context_TimeToStartTask.Value.Days);

        // Time-of-day formatting only applies when the user set a time and the span is within a
        // day; without a set time a span with Days 0 falls through to "0" plus Resources.Days.
        if (IsTimeOfDayDefined && daysLeft < 1)
          return DateTimeTools.TimeSpanToString(Context_TimeToStartTask.Value, "{0} {1}", "{2} {3}");

        // A span of one day and five hours has Days 1, so it reads "1" plus the singular
        // Resources.Day.
        if (daysLeft == 1)
          return String.Format("{0} {1}", Context_TimeToStartTask.Value.Days, Resources.Day);

        return String.Format("{0} {1}", Context_TimeToStartTask.Value.Days, Resources.Days);
      }
    }

    #region Appointment
    public void UpdateContext(DateTime now) {
      // Status comes from now, StartTime and the urgency window; both setters notify, so one call
      // refreshes bound views.
      Context_Status = TaskScheduleHelpers.GetTaskStatus(now, StartTime, UrgencyCount, UrgencyUnit);
      Context_TimeToStartTask = DateHelper.GetDaySpan(now, StartTime, IsTimeOfDayDefined);
    }
    #endregion Appointment
    
    #region member variables

    /// <summary>
    /// Key(false) means the key is not generated by XPO; OnSaving fills it with a GUID when empty.
    /// </summary>
    [Key(false)]
    public string Id {
      get { return id; }
      set { SetPropertyValue("Id", ref id, value); }
    }

    [Association("Note-Tasks")]
    [Browsable(false)]
    [Persistent("NoteId")]
    public Note Note {
      get { return note; }
      set { SetPropertyValue("Note", ref note, value); }
    }
    
    /// <summary>
    /// always with time (23.02.07 13:00)
    /// </summary>
    public DateTime StartTime {
      get { return startTime; }
      set {
        // Seconds and smaller are dropped, so 13:05:42.5 is stored as 13:05:00.
        TimeSpan ts = value.TimeOfDay;

        var date = value.Date;
        // SetPropertyValue returns true only when the stored value changed, so dependent display
        // properties are notified only then.
        if (SetPropertyValue("StartTime", ref startTime, date.Add(new TimeSpan(ts.Hours, ts.Minutes, 0)))) {
          OnChanged("StartDateAsText");
          OnChanged("TimeOfDay");
          OnChanged("TimeOfDayAsText");
          OnChanged("DayOfWeek");
          OnChanged("DayOfWeekAsText");
        }
      }
    }

    [Size(SizeAttribute.Unlimited)]
    public string Text {
      get { return text; }
      set { SetPropertyValue("Text", ref text, value); }
    }

    /// <summary>
    /// is TimeofDay defined. That means: was a time defined by the user or should the task be in the whole day.
    /// If user defines a date without time (and starttime wouldnt have time), the task should be visible for the whole day. 
    /// Therefore even if IsTimeOfDayDefined is false there is a time (at midnight)
    /// </summary>
    public bool IsTimeOfDayDefined {
      get { return isTimeOfDayDefined; }
      set { SetPropertyValue("IsTimeOfDayDefined", ref isTimeOfDayDefined, value); }
    }
    /// <summary>
    /// none/absolute/relative
    /// </summary>
    public AlarmMode AlarmMode {
      get { return alarmMode; }
      set { SetPropertyValue("AlarmMode", ref alarmMode, value); }
    }

    /// <summary>
    /// Absolute alarm time
    /// On Saving the value is set to null to free space in xml oder database
    /// </summary>
    public DateTime? AlarmTime {
      get {
        // An alarm later than the start is clamped to the start, e.g. alarm 14:00 with start 13:00
        // reads as 13:00; the field is overwritten directly, without change notification.
        if (alarmTime != null && alarmTime.Value.Ticks > startTime.Ticks)
          alarmTime = startTime;
        return alarmTime;
      }
      set { SetPropertyValue("AlarmTime", ref alarmTime, value); }
    }

    public string AlarmSound {
      get { return alarmSound; }
      set { SetPropertyValue("AlarmSound", ref alarmSound, value); }
    }

    /// <summary>
    /// defines the time unit of the repeating frequency
    /// </summary>
    public TimeUnit RepeatInterval {
      get { return repeatInterval; }
      set { SetPropertyValue("RepeatInterval", ref repeatInterval, value); }
    }

    /// <summary>
    /// defines how often the RepeatInterval will be completed between two task instances
    /// </summary>
    public int RepeatFrequency {
      get {
        // Like the other correcting getters, the field itself is rewritten on read without raising
        // a change notification.
        if (repeatFrequency < 1)  // 0 not possible because the repeat interval will never be started, 1 is the default value
          repeatFrequency = 1;
        return repeatFrequency;
      }
      set { SetPropertyValue("RepeatFrequency", ref repeatFrequency, value); }
    }

    /// <summary>
    /// defines mode in which the task is repeated
    /// </summary>
    public RepeatMode RepeatMode {
      get { return repeatMode; }
      set { SetPropertyValue("RepeatMode", ref repeatMode, value); }
    }

    /// <summary>
    /// this filed determines weekdays on which a weekly task is show
    /// </summary>
    public DaysOfWeek RepeatDaysOfWeek {
      get { return repeatDaysOfWeek; }
      set { SetPropertyValue("RepeatDaysOfWeek", ref repeatDaysOfWeek, value); }
    }

    /// <summary>
    /// repeating flag. if false the RepeatInterval and RepeatFrequency fields are invalid
    /// </summary>
    public bool IsRepeated {
      get { return isRepeated; }
      set { SetPropertyValue("IsRepeated", ref isRepeated, value); }
    }

    public int UrgencyCount {
      get {
        // A negative stored urgency is read as zero and written back to the field.
        if (urgencyCount < 0)
          urgencyCount = 0;
        return urgencyCount;
      }
      set { SetPropertyValue("UrgencyCount", ref urgencyCount, value); }
    }

    /// <summary>
    /// unit of urgency span
    /// </summary>
    public TimeUnit UrgencyUnit {
      get {
        // Any unit other than Day, Week or Month is reset to Day when read.
        if (urgencyUnit != TimeUnit.Day && urgencyUnit != TimeUnit.Week && urgencyUnit != TimeUnit.Month) {
          urgencyUnit = TimeUnit.Day;
        }
        return urgencyUnit;
      }
      set { SetPropertyValue("UrgencyUnit", ref urgencyUnit, value); }
    }

    public int LabelId {
      get { return labelId; }
      set { SetPropertyValue("LabelId", ref labelId, value); }
    }

    /// <summary>
    /// Date of first occurence (startTime counting from)
    /// </summary>
    public Int32? FirstOccurence {
      get { return firstOccurence; }
      set { SetPropertyValue("FirstOccurence", ref firstOccurence, value); }
    }

    public DateTime LastModifiedUtc {
      get { return lastModifiedUtc; }
      set { SetPropertyValue("LastModifiedUtc", ref lastModifiedUtc, value); }
    }
    #endregion member variables

    #region overrides
    protected override void OnSaving() {
      #region generate global unique id if needed (e.g. first save)
      // IsNew is true until this block assigns the id on the first save.
      if (string.IsNullOrEmpty(Id)) {
        Guid g = Guid.NewGuid();
        Id = g.ToString();
      }

      #endregion generate global unique id if needed (e.g. first save)

      // Read through the getter, so the value is already clamped to StartTime.
      var time = AlarmTime;
      if (time.HasValue) {
        // clear alarm time if its the same as starttime
        if (time.Value == StartTime) {
          // Clearing loses nothing, because GetAlarmTime falls back to StartTime when AlarmTime is
          // null.
          AlarmTime = null;
        }
      }

      // Stamped in UTC just before the base save, so every save updates it.
      LastModifiedUtc = DateTime.UtcNow;
      base.OnSaving();
    }

    public override void AfterConstruction() {
      base.AfterConstruction();
    }

    protected override void OnChanged(string propertyName, object oldValue, object newValue) {
      base.OnChanged(propertyName, oldValue, newValue);
      // Ties the repeat fields to the Context_Scheduled notification so the recurrence description
      // refreshes.
      if (propertyName == "IsRepeated" || propertyName == "RepeatInterval" || propertyName == "RepeatFrequency" || propertyName == "RepeatDaysOfWeek")
        OnChanged("Context_Scheduled");
    }

    #endregion overrides

    #region CopyFrom
    /// <summary>
    ///   copies fields from source to this
    /// </summary>
    /// <param name = "source">source</param>
    public void CopyFrom(Task source, bool includeId) {
      // copy all fields
      if (includeId)
        this.Id = source.Id;

      // Values are read through the source's getters, so corrected values are copied and each
      // setter raises its own notification; LastModifiedUtc is not copied.
      this.AlarmMode = source.AlarmMode;
      this.AlarmSound = source.AlarmSound;
      // AlarmTime is copied before StartTime, so this task's getter clamps it against the newly
      // copied start on later reads.
      this.AlarmTime = source.AlarmTime;
      this.IsRepeated = source.IsRepeated;
      this.IsTimeOfDayDefined = source.IsTimeOfDayDefined;
      this.LabelId = source.LabelId;
      this.RepeatDaysOfWeek = source.RepeatDaysOfWeek;
      this.RepeatFrequency = source.RepeatFrequency;
      this.RepeatInterval = source.RepeatInterval;
      this.RepeatMode = source.RepeatMode;      
      this.StartTime = source.StartTime;
      this.Text = source.Text;
      this.UrgencyCount = source.UrgencyCount;
      this.UrgencyUnit = source.UrgencyUnit;
      this.FirstOccurence = source.FirstOccurence;

      if (source.Note != null) {
        // The note is fetched by key in this task's session so the reference belongs to the same
        // Session rather than the source's.
        this.Note = (Note)Session.GetObjectByKey<Note>(source.Note.Id);
      } else
        this.Note = null;
    }
    #endregion CopyFrom

    /// <summary>
    /// Combines content fields with the multiply-by-397 and xor pattern; unchecked lets overflow
    /// wrap. The note contributes only its title, and the id only when includeId is true.
    /// </summary>
    public virtual int GetContentHashCode(bool includeId = false) {
      unchecked {
        int result = (includeId ? (Id != null ? Id.GetHashCode() : 0) : 0);
        result = (result * 397) ^ AlarmMode.GetHashCode();
        result = (result * 397) ^ (AlarmSound != null ? AlarmSound.GetHashCode() : 0);
        result = (result * 397) ^ AlarmTime.GetHashCode();
        result = (result * 397) ^ IsRepeated.GetHashCode();
        result = (result * 397) ^ IsTimeOfDayDefined.GetHashCode();
        result = (result * 397) ^ LabelId.GetHashCode();
        result = (result * 397) ^ RepeatDaysOfWeek.GetHashCode();
        result = (result * 397) ^ RepeatFrequency.GetHashCode();
        result = (result * 397) ^ RepeatInterval.GetHashCode();
        result = (result * 397) ^ this.RepeatMode.GetHashCode();
        result = (result * 397) ^ StartTime.GetHashCode();
        result = (result * 397) ^ (Text != null ? Text.GetHashCode() : 0);
        result = (result * 397) ^ UrgencyCount.GetHashCode();
        result = (result * 397) ^ UrgencyUnit.GetHashCode();
        result = (result * 397) ^ FirstOccurence.GetHashCode();
        result = (result * 397) ^ NoteTitle.GetHashCode();
        return result;
      }
    }

    public bool Equals(Task other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      // Two tasks are equal only when the base comparison succeeds and both ids match, with two
      // null ids counting as a match.
      return base.Equals(other) && Equals(other.id, id);
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) {
        return false;
      }
      if (ReferenceEquals(this, obj)) {
        return true;
      }
      // A non-Task argument becomes null through the as cast, so the result is false.
      return Equals(obj as Task);
    }

    public bool IsNew {
      get {
        return string.IsNullOrEmpty(Id);
      }
    }

    public override int GetHashCode() {
      unchecked {
        // Uses the same parts as Equals, the base value and the id, so equal tasks hash alike.
        return (base.GetHashCode() * 397) ^ (id != null ? id.GetHashCode() : 0);     
      }
    }

    public static bool operator ==(Task left, Task right) {
      // The static object.Equals handles null operands before calling the override, so comparing
      // two null tasks yields true.
      return Equals(left, right);
    }

    public static bool operator !=(Task left, Task right) {
      return !Equals(left, right);
    }
    #region properties for binding
    public DayOfWeek DayOfWeek { get { return this.StartTime.DayOfWeek; } }
    public string DayOfWeekAsText { get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(this.StartTime.DayOfWeek); } }
    public string StartDateAsText { get { return this.StartTime.ToShortDateString(); } }
    /// <summary>
    /// TimeSpan.MinValue marks "no time set" for binding, since an untimed start still sits at
    /// midnight.
    /// </summary>
    public TimeSpan TimeOfDay { get { if (!IsTimeOfDayDefined) return TimeSpan.MinValue; return this.StartTime.TimeOfDay; } }
    public string TimeOfDayAsText { get { if (!IsTimeOfDayDefined) return string.Empty; return this.StartTime.ToShortTimeString(); } }
    public int WeekOfYear { get { return DateHelper.WeekOfYear(StartTime); } }
    public int Year { get { return this.StartTime.Year; } }
    public int Month { get { return this.StartTime.Month; } }
    public string NoteTitle {
      // Empty string when no note is attached, which also keeps GetContentHashCode free of nulls.
      get { var n = this.Note; return n != null ? n.Title : string.Empty; }
    }
    #endregion
    #region GetValues
    /// <summary>
    ///  Gets absolute time of task alarm 
    /// </summary>
    /// <returns>absolute alarm time</returns>
    public DateTime GetAlarmTime() {
      // Without an explicit alarm the task alarms at its start time.
      DateTime? dt = AlarmTime;
      if (!dt.HasValue)
        return StartTime;
      return dt.Value;
    }
    #endregion
  }
}
