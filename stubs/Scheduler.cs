// Stand-in for the data side of DevExpress.XtraScheduler as DesktopReminder uses it: the in-memory
// SchedulerStorage that the calendar tab, the task/appointment mappers, the iCalendar import/export
// and the reminder's next-occurrence search work on. It keeps appointments and colour labels, creates
// every appointment (occurrences included) through the IAppointmentFactory that CustomSchedulerStorage
// sets, and expands recurrence patterns (daily/weekly/monthly/yearly, as TaskAppointmentMapper fills
// RecurrenceInfo) into occurrences for a visible interval. The control, navigator and ribbon items are
// in SchedulerControl.cs, iCalendar in SchedulerICalendar.cs, printing in Printing.cs.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic; using System.Linq;
using DevExpress.Utils; using DevExpress.XtraScheduler.Printing;

namespace DevExpress.Utils {
 /// <summary>Typed list used for appointments, selections and labels. Raises Changed after every
 /// modification, or once at EndUpdate when modified inside BeginUpdate/EndUpdate.</summary>
 public class DXCollectionBase<T> : CollectionBase, IEnumerable<T> {
  int updateCount; bool pendingChange;
  internal event EventHandler Changed;
  public int Add(T item) => List.Add(item);
  public void Remove(T item) { if (List.Contains(item)) List.Remove(item); }
  public int IndexOf(T item) => List.IndexOf(item);
  public bool Contains(T item) => List.Contains(item);
  public void Insert(int index, T item) => List.Insert(index, item);
  public T this[int index] => (T)List[index];
  public void AddRange(ICollection collection) {
   if (collection == null) return;
   BeginUpdate();
   try { foreach (object o in collection) if (o is T t) List.Add(t); } finally { EndUpdate(); }
  }
  public new IEnumerator<T> GetEnumerator() { foreach (object o in InnerList.ToArray()) yield return (T)o; }
  IEnumerator<T> IEnumerable<T>.GetEnumerator() => GetEnumerator();
  public T[] ToArray() => InnerList.Cast<T>().ToArray();
  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0 && pendingChange) { pendingChange = false; RaiseChanged(); } }
  protected virtual void OnItemInserted(T item) {}
  protected virtual void OnItemRemoved(T item) {}
  protected void NotifyChanged() { if (updateCount > 0) { pendingChange = true; return; } RaiseChanged(); }
  void RaiseChanged() { OnChanged(); Changed?.Invoke(this, EventArgs.Empty); }
  protected virtual void OnChanged() {}
  protected override void OnInsertComplete(int index, object value) { OnItemInserted((T)value); NotifyChanged(); }
  protected override void OnRemoveComplete(int index, object value) { OnItemRemoved((T)value); NotifyChanged(); }
  protected override void OnSetComplete(int index, object oldValue, object newValue) { OnItemRemoved((T)oldValue); OnItemInserted((T)newValue); NotifyChanged(); }
  protected override void OnClear() { foreach (object o in InnerList.ToArray()) OnItemRemoved((T)o); }
  protected override void OnClearComplete() { NotifyChanged(); }
 }
}

namespace DevExpress.XtraScheduler {
 public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }
 public enum RecurrenceType { Daily, Weekly, Monthly, Yearly, Minutely, Hourly }
 public enum RecurrenceRange { NoEndDate, OccurrenceCount, EndByDate }
 [Flags] public enum WeekDays { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64, WeekendDays = 65, WorkDays = 62, EveryDay = 127 }
 public enum WeekOfMonth { None = 0, First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5 }
 public enum FirstDayOfWeek { System, Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }
 public enum SchedulerViewType { Day, Week, Month, WorkWeek, Timeline, Gantt }
 public enum RecurrentAppointmentAction { Ask, Cancel, Series, Occurrence }
 public enum UsedAppointmentType { None, Recurring, NonRecurring, All, Custom }
 public enum ToolTipVisibility { Standard, Always, Never }
 public enum AppointmentTimeVisibility { Auto, Always, Never }
 public enum AppointmentStatusDisplayType { Never, Time, Bounds }

 /// <summary>A span of time [Start, End).</summary>
 public class TimeInterval {
  public TimeInterval() {}
  public TimeInterval(DateTime start, DateTime end) { Start = start; End = end < start ? start : end; }
  public TimeInterval(DateTime start, TimeSpan duration) : this(start, start + duration) {}
  public DateTime Start { get; set; }
  public DateTime End { get; set; }
  public TimeSpan Duration { get => End - Start; set => End = Start + value; }
  public bool Contains(DateTime d) => d >= Start && d < End;
  /// <summary>True when [start,end) overlaps this interval; a zero-length span counts when its start lies inside.</summary>
  public bool IntersectsWith(DateTime start, DateTime end) => end > start ? (start < End && end > Start) : (start >= Start && start < End);
  public override string ToString() => Start.ToString("g") + " - " + End.ToString("g");
 }

 /// <summary>How a pattern appointment repeats. Expansion rules: see OccurrenceCalculator.</summary>
 public class RecurrenceInfo {
  RecurrenceType type = RecurrenceType.Daily; int periodicity = 1; WeekDays weekDays; int dayNumber = 1; int month = 1; WeekOfMonth weekOfMonth;
  DateTime start = DateTime.MinValue; DateTime end = DateTime.MinValue; RecurrenceRange range; int occurrenceCount = 1; bool allDay; TimeSpan duration; int updateCount;
  internal Appointment Owner;
  public RecurrenceInfo() {}
  public bool AllDay { get => allDay; set { allDay = value; Changed(); } }
  public int DayNumber { get => dayNumber; set { dayNumber = value; Changed(); } }
  public TimeSpan Duration { get => duration; set { duration = value; Changed(); } }
  public int Month { get => month; set { month = value; Changed(); } }
  public int Periodicity { get => periodicity; set { periodicity = value; Changed(); } }
  public RecurrenceRange Range { get => range; set { range = value; Changed(); } }
  public DateTime Start { get => start; set { start = value; Changed(); } }
  public DateTime End { get => end; set { end = value; Changed(); } }
  public int OccurrenceCount { get => occurrenceCount; set { occurrenceCount = value; Changed(); } }
  public RecurrenceType Type { get => type; set { type = value; Changed(); } }
  public WeekDays WeekDays { get => weekDays; set { weekDays = value; Changed(); } }
  public WeekOfMonth WeekOfMonth { get => weekOfMonth; set { weekOfMonth = value; Changed(); } }
  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) Changed(); }
  public void Assign(RecurrenceInfo src) {
   if (src == null) return;
   BeginUpdate();
   type = src.type; periodicity = src.periodicity; weekDays = src.weekDays; dayNumber = src.dayNumber; month = src.month; weekOfMonth = src.weekOfMonth;
   start = src.start; end = src.end; range = src.range; occurrenceCount = src.occurrenceCount; allDay = src.allDay; duration = src.duration;
   EndUpdate();
  }
  void Changed() { if (updateCount == 0) Owner?.OnRecurrenceChanged(); }
  public override string ToString() => $"{Type} every {Periodicity} {WeekDays} day {DayNumber} month {Month} week {WeekOfMonth} from {Start:g} {Range}";
 }

 /// <summary>An appointment: Normal, a recurrence Pattern, or an Occurrence of a pattern (created by GetOccurrence or
 /// the storage's interval queries, always through the storage's IAppointmentFactory).</summary>
 public class Appointment {
  AppointmentType type; DateTime start; TimeSpan duration; string subject = ""; string description = ""; bool allDay; int labelId; object id;
  RecurrenceInfo recurrenceInfo; Appointment pattern; int recurrenceIndex = -1; int updateCount; bool pendingChange; int version;
  Dictionary<int, Appointment> occurrenceCache;
  internal SchedulerStorage Storage; internal IAppointmentFactory Factory;

  public Appointment() : this(AppointmentType.Normal) {}
  public Appointment(AppointmentType type) { this.type = type; start = DateTime.Today; duration = TimeSpan.FromMinutes(30); }
  public Appointment(DateTime start, TimeSpan duration, string subject) : this(AppointmentType.Normal, start, duration, subject) {}
  public Appointment(AppointmentType type, DateTime start, TimeSpan duration, string subject) : this(type, start, duration) { this.subject = subject ?? ""; }
  public Appointment(AppointmentType type, DateTime start, TimeSpan duration, string subject, object id) : this(type, start, duration, subject) { this.id = id; }
  public Appointment(AppointmentType type, DateTime start, DateTime end, string subject) : this(type, start, end - start, subject) {}
  public Appointment(AppointmentType type, DateTime start, TimeSpan duration) : this(type) { this.start = start; this.duration = duration < TimeSpan.Zero ? TimeSpan.Zero : duration; }
  public Appointment(AppointmentType type, DateTime start, DateTime end) : this(type, start, end - start) {}
  public Appointment(DateTime start, DateTime end, string subject) : this(AppointmentType.Normal, start, end, subject) {}
  public Appointment(DateTime start, DateTime end) : this(AppointmentType.Normal, start, end) {}
  public Appointment(DateTime start, TimeSpan duration) : this(AppointmentType.Normal, start, duration) {}

  public object Id { get => id; set => id = value; }
  public AppointmentType Type => type;
  public bool AllDay { get => allDay; set { allDay = value; Changed(); } }
  public string Description { get => description; set { description = value ?? ""; Changed(); } }
  public string Subject { get => subject; set { subject = value ?? ""; Changed(); } }
  /// <summary>Moving the start keeps the duration.</summary>
  public DateTime Start {
   get => start;
   set {
    // a pattern whose rule starts with it keeps doing so when it is moved
    if (type == AppointmentType.Pattern && recurrenceInfo != null && (recurrenceInfo.Start == start || recurrenceInfo.Start == DateTime.MinValue)) { recurrenceInfo.BeginUpdate(); recurrenceInfo.Start = value; recurrenceInfo.EndUpdate(); }
    start = value; Changed();
   }
  }
  public DateTime End { get => start + duration; set { duration = value < start ? TimeSpan.Zero : value - start; Changed(); } }
  public TimeSpan Duration { get => duration; set { duration = value < TimeSpan.Zero ? TimeSpan.Zero : value; Changed(); } }
  public int LabelId { get => labelId; set { labelId = value; Changed(); } }
  /// <summary>Null for Normal appointments; a pattern's own info for patterns; the pattern's info for occurrences.</summary>
  public RecurrenceInfo RecurrenceInfo {
   get {
    if (pattern != null) return pattern.RecurrenceInfo;
    if (type == AppointmentType.Normal) return null;
    if (recurrenceInfo == null) recurrenceInfo = new RecurrenceInfo { Owner = this, };
    return recurrenceInfo;
   }
  }
  public bool IsRecurring => type != AppointmentType.Normal;
  public bool IsOccurrence => type == AppointmentType.Occurrence || type == AppointmentType.ChangedOccurrence || type == AppointmentType.DeletedOccurrence;
  public bool IsBase => type == AppointmentType.Normal || type == AppointmentType.Pattern;
  public Appointment RecurrencePattern => pattern;
  public int RecurrenceIndex => recurrenceIndex;
  public bool SameDay => start.Date == End.Date || (End.TimeOfDay == TimeSpan.Zero && End.Date == start.Date.AddDays(1));

  /// <summary>The occurrence with the given index of this pattern (index 0 = the first one), created through the factory;
  /// the same index returns the same object until the pattern changes. Null when there is no such occurrence.</summary>
  public Appointment GetOccurrence(int recurrenceIndex) {
   if (type != AppointmentType.Pattern) return pattern != null ? pattern.GetOccurrence(recurrenceIndex) : null;
   if (recurrenceIndex < 0) return null;
   if (occurrenceCache != null && occurrenceCache.TryGetValue(recurrenceIndex, out var cached)) return cached;
   int i = 0;
   foreach (DateTime d in OccurrenceCalculator.EnumerateStarts(RecurrenceInfo, this)) {
    if (i == recurrenceIndex) return GetOccurrenceAt(i, d);
    i++; if (i > recurrenceIndex) break;
   }
   return null;
  }

  internal Appointment GetOccurrenceAt(int index, DateTime occurrenceStart) {
   if (occurrenceCache == null) occurrenceCache = new Dictionary<int, Appointment>();
   if (occurrenceCache.TryGetValue(index, out var cached) && cached.start == occurrenceStart) return cached;
   IAppointmentFactory f = Factory ?? Storage?.Factory;
   Appointment occ = f != null ? f.CreateAppointment(AppointmentType.Occurrence) : CreateSameType(AppointmentType.Occurrence);
   if (occ == null) occ = new Appointment(AppointmentType.Occurrence);
   occ.type = AppointmentType.Occurrence; occ.pattern = this; occ.recurrenceIndex = index; occ.Storage = Storage; occ.Factory = f;
   occ.start = occurrenceStart; occ.duration = duration; occ.subject = subject; occ.description = description; occ.allDay = allDay; occ.labelId = labelId; occ.id = id;
   occurrenceCache[index] = occ;
   return occ;
  }

  Appointment CreateSameType(AppointmentType t) {
   try { return (Appointment)Activator.CreateInstance(GetType(), t); } catch { return new Appointment(t); }
  }

  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0 && pendingChange) { pendingChange = false; RaiseChanged(); } }

  /// <summary>Copies the appointment data (times, texts, label, all-day and recurrence rule) from src.</summary>
  protected virtual void Assign(Appointment src) {
   if (src == null) return;
   BeginUpdate();
   start = src.start; duration = src.duration; subject = src.subject; description = src.description; allDay = src.allDay; labelId = src.labelId; id = src.id;
   if (src.type == AppointmentType.Pattern && type == AppointmentType.Pattern) RecurrenceInfo.Assign(src.RecurrenceInfo);
   pendingChange = true;
   EndUpdate();
  }

  internal void OnRecurrenceChanged() { Changed(); }
  void Changed() {
   version++; occurrenceCache = null;
   if (updateCount > 0) { pendingChange = true; return; }
   RaiseChanged();
  }
  void RaiseChanged() { occurrenceCache = null; (pattern ?? this).Storage?.OnAppointmentChanged(pattern ?? this); }
  public override string ToString() => $"{type} {start:g} {duration} {subject}";
 }

 public class AppointmentBaseCollection : DXCollectionBase<Appointment> { public AppointmentBaseCollection() {} }

 /// <summary>The storage's appointment list; adding or removing items informs the owning storage.</summary>
 public class AppointmentCollection : AppointmentBaseCollection {
  internal SchedulerStorage Owner;
  protected override void OnItemInserted(Appointment item) { if (Owner != null && item != null) { item.Storage = Owner; if (item.Factory == null) item.Factory = Owner.Factory; Owner.RaiseInserted(item); } }
  protected override void OnItemRemoved(Appointment item) { if (Owner != null && item != null) { if (item.Storage == Owner) item.Storage = null; Owner.RaiseDeleted(item); } }
 }

 public class AppointmentLabelBase {
  public Color Color { get; set; }
  public string DisplayName { get; set; } = "";
  public string MenuCaption { get; set; } = "";
  public override string ToString() => DisplayName;
 }
 public class AppointmentLabel : AppointmentLabelBase {
  public AppointmentLabel() {}
  public AppointmentLabel(string displayName) : this(Color.Empty, displayName, displayName) {}
  public AppointmentLabel(string displayName, string menuCaption) : this(Color.Empty, displayName, menuCaption) {}
  public AppointmentLabel(Color color, string displayName) : this(color, displayName, displayName) {}
  public AppointmentLabel(Color color, string displayName, string menuCaption) { Color = color; DisplayName = displayName ?? ""; MenuCaption = menuCaption ?? DisplayName; }
 }
 /// <summary>Colour labels; an appointment's LabelId is an index into this list.</summary>
 public class AppointmentLabelCollection : DXCollectionBase<AppointmentLabelBase> {
  public AppointmentLabelCollection() {}
  public new AppointmentLabel this[int index] => base[index] as AppointmentLabel;
  /// <summary>Replaces the content with the eleven default labels (None, Important, Business, …).</summary>
  public void LoadDefaults() {
   BeginUpdate();
   try {
    Clear();
    Add(new AppointmentLabel(Color.White, "None", "&None"));
    Add(new AppointmentLabel(Color.FromArgb(255, 194, 190), "Important", "&Important"));
    Add(new AppointmentLabel(Color.FromArgb(168, 213, 255), "Business", "&Business"));
    Add(new AppointmentLabel(Color.FromArgb(193, 244, 156), "Personal", "&Personal"));
    Add(new AppointmentLabel(Color.FromArgb(243, 228, 199), "Vacation", "&Vacation"));
    Add(new AppointmentLabel(Color.FromArgb(244, 206, 147), "Must Attend", "Must &Attend"));
    Add(new AppointmentLabel(Color.FromArgb(199, 244, 255), "Travel Required", "&Travel Required"));
    Add(new AppointmentLabel(Color.FromArgb(207, 219, 152), "Needs Preparation", "&Needs Preparation"));
    Add(new AppointmentLabel(Color.FromArgb(224, 207, 233), "Birthday", "&Birthday"));
    Add(new AppointmentLabel(Color.FromArgb(141, 233, 223), "Anniversary", "&Anniversary"));
    Add(new AppointmentLabel(Color.FromArgb(255, 247, 165), "Phone Call", "Phone &Call"));
   } finally { EndUpdate(); }
  }
  internal Color ColorOf(int labelId) { if (labelId < 0 || labelId >= Count) return Color.White; var c = base[labelId].Color; return c.IsEmpty || c.A == 0 ? Color.White : c; }
 }

 public interface IAppointmentFactory { Appointment CreateAppointment(AppointmentType type); }
 class DefaultAppointmentFactory : IAppointmentFactory { public Appointment CreateAppointment(AppointmentType type) => new Appointment(type); }

 public class AppointmentStorage {
  readonly SchedulerStorage owner;
  internal AppointmentStorage(SchedulerStorage owner) {
   this.owner = owner;
   Items = new AppointmentCollection { Owner = owner };
   Labels = new AppointmentLabelCollection();
   Labels.LoadDefaults();
   Labels.Changed += (s, e) => owner.OnDataChanged();
  }
  public AppointmentCollection Items { get; }
  public AppointmentLabelCollection Labels { get; }
  public int Count => Items.Count;
  public Appointment this[int index] => Items[index];
  public void Clear() { Items.Clear(); }
  public int Add(Appointment apt) => Items.Add(apt);
  public void AddRange(Appointment[] apts) { owner.BeginUpdate(); try { foreach (var a in apts) Items.Add(a); } finally { owner.EndUpdate(); } }
  public void Remove(Appointment apt) { if (apt == null) return; Items.Remove(apt.IsOccurrence && apt.RecurrencePattern != null && !Items.Contains(apt) ? apt.RecurrencePattern : apt); }
  public bool Contains(Appointment apt) => Items.Contains(apt);
 }

 public class AppointmentEventArgs : EventArgs { public AppointmentEventArgs(Appointment apt) { Appointment = apt; } public Appointment Appointment { get; } }
 public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);

 /// <summary>In-memory store of appointments and labels. Changes made between BeginUpdate and EndUpdate are reported once,
 /// at the outermost EndUpdate, through AppointmentsChanged.</summary>
 public class SchedulerStorage : Component, ISupportInitialize {
  int updateCount; bool pendingChange;
  internal IAppointmentFactory Factory = new DefaultAppointmentFactory();
  public SchedulerStorage() { Appointments = new AppointmentStorage(this); }
  public SchedulerStorage(IContainer container) : this() { container?.Add(this); }
  public AppointmentStorage Appointments { get; }
  /// <summary>Raised after a change to appointments or labels (once per outermost BeginUpdate/EndUpdate block).</summary>
  public event EventHandler AppointmentsChanged;
  public event AppointmentEventHandler AppointmentsInserted;
  public event AppointmentEventHandler AppointmentsDeleted;
  public bool IsUpdateLocked => updateCount > 0;

  public Appointment CreateAppointment(AppointmentType type) {
   Appointment a = Factory.CreateAppointment(type) ?? new Appointment(type);
   a.Factory = Factory;
   return a;
  }
  public void SetAppointmentFactory(IAppointmentFactory factory) { Factory = factory ?? new DefaultAppointmentFactory(); }
  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0 && pendingChange) { pendingChange = false; AppointmentsChanged?.Invoke(this, EventArgs.Empty); } }
  public void BeginInit() { BeginUpdate(); }
  public void EndInit() { EndUpdate(); }

  internal void OnDataChanged() { if (updateCount > 0) { pendingChange = true; return; } AppointmentsChanged?.Invoke(this, EventArgs.Empty); }
  internal void OnAppointmentChanged(Appointment a) { OnDataChanged(); }
  internal void RaiseInserted(Appointment a) { AppointmentsInserted?.Invoke(this, new AppointmentEventArgs(a)); OnDataChanged(); }
  internal void RaiseDeleted(Appointment a) { AppointmentsDeleted?.Invoke(this, new AppointmentEventArgs(a)); OnDataChanged(); }

  /// <summary>Normal appointments and occurrences of patterns that overlap the interval, ordered by start.</summary>
  public AppointmentBaseCollection GetAppointments(TimeInterval interval) => GetAppointments(interval.Start, interval.End);
  public AppointmentBaseCollection GetAppointments(DateTime start, DateTime end) {
   var list = new List<Appointment>();
   var iv = new TimeInterval(start, end);
   foreach (Appointment a in Appointments.Items) {
    if (a == null) continue;
    // Each start of the pattern gives a plain Occurrence here, and nothing ties a
    // ChangedOccurrence or DeletedOccurrence to its pattern's index. In DevExpress, exceptions of
    // a pattern replace or hide the matching occurrence.
    if (a.Type == AppointmentType.Pattern) list.AddRange(OccurrenceCalculator.CalcOccurrencesList(iv, a));
    else if (iv.IntersectsWith(a.Start, a.End)) list.Add(a);
   }
   var result = new AppointmentBaseCollection();
   result.AddRange(list.OrderBy(a => a.Start).ThenBy(a => a.Subject).ToArray());
   return result;
  }

  public void ImportFromICalendar(string path) { using (var s = System.IO.File.OpenRead(path)) ImportFromICalendar(s); }
  public void ImportFromICalendar(System.IO.Stream stream) { iCalendar.ICalendarReader.Import(this, stream); }
  public void ExportToICalendar(string path) { new iCalendar.iCalendarExporter(this, null).Export(path); }

  protected override void Dispose(bool disposing) { if (disposing) { AppointmentsChanged = null; } base.Dispose(disposing); }
 }

 /// <summary>Expands a RecurrenceInfo into occurrence start times.
 /// Daily: every Periodicity days (restricted to WeekDays unless EveryDay). Weekly: every Periodicity weeks on the WeekDays
 /// (the start's weekday when none). Monthly: every Periodicity months on day DayNumber (clamped to the month's length), or,
 /// with a WeekOfMonth, on the First…Fourth/Last day of the month that is one of WeekDays. Yearly: the same inside Month.
 /// Range: NoEndDate, OccurrenceCount (OccurrenceCount occurrences) or EndByDate (starts up to End). The time of day and
 /// duration come from the pattern appointment; the first date from RecurrenceInfo.Start (the pattern's Start when unset).</summary>
 public class OccurrenceCalculator {
  readonly RecurrenceInfo info;
  OccurrenceCalculator(RecurrenceInfo info) { this.info = info; }
  public static OccurrenceCalculator CreateInstance(RecurrenceInfo info) => new OccurrenceCalculator(info);
  /// <summary>Start of the first occurrence after the given time; DateTime.MinValue when there is none.</summary>
  public DateTime FindNextOccurrenceTimeAfter(DateTime time, Appointment pattern) {
   foreach (DateTime d in EnumerateStarts(info, pattern)) if (d > time) return d;
   return DateTime.MinValue;
  }
  public AppointmentBaseCollection CalcOccurrences(TimeInterval interval, Appointment pattern) {
   var c = new AppointmentBaseCollection(); c.AddRange(CalcOccurrencesList(interval, pattern).ToArray()); return c;
  }
  public int FindOccurrenceIndex(DateTime date, Appointment pattern) {
   int i = 0; foreach (DateTime d in EnumerateStarts(info, pattern)) { if (d == date) return i; if (d > date) break; i++; } return -1;
  }

  internal static List<Appointment> CalcOccurrencesList(TimeInterval iv, Appointment pattern) {
   var list = new List<Appointment>();
   var ri = pattern.RecurrenceInfo; if (ri == null) return list;
   int i = 0;
   foreach (DateTime d in EnumerateStarts(ri, pattern)) {
    if (d >= iv.End && !(iv.End == iv.Start && d == iv.Start)) break;
    DateTime e = d + pattern.Duration;
    if (iv.IntersectsWith(d, e)) list.Add(pattern.GetOccurrenceAt(i, d));
    i++;
   }
   return list;
  }

  const int MaxSteps = 200000;
  internal static IEnumerable<DateTime> EnumerateStarts(RecurrenceInfo ri, Appointment pattern) {
   if (ri == null) yield break;
   DateTime first = ri.Start != DateTime.MinValue ? ri.Start : pattern.Start;
   TimeSpan tod = pattern != null ? pattern.Start.TimeOfDay : first.TimeOfDay;
   if (ri.AllDay || (pattern != null && pattern.AllDay)) tod = TimeSpan.Zero;
   DateTime firstDay = first.Date;
   int period = Math.Max(1, ri.Periodicity);
   int count = 0; int max = ri.Range == RecurrenceRange.OccurrenceCount ? Math.Max(0, ri.OccurrenceCount) : int.MaxValue;
   DateTime until = ri.Range == RecurrenceRange.EndByDate ? (ri.End.TimeOfDay == TimeSpan.Zero ? ri.End.Date.AddDays(1) : ri.End) : DateTime.MaxValue;
   foreach (DateTime day in Days(ri, firstDay, period)) {
    if (count >= max) yield break;
    DateTime s;
    try { s = day + tod; } catch (ArgumentOutOfRangeException) { yield break; }
    if (s >= until) yield break;
    count++;
    yield return s;
   }
  }

  static WeekDays Flag(DayOfWeek d) => (WeekDays)(1 << (int)d);
  static bool Has(WeekDays set, DayOfWeek d) => (set & Flag(d)) != 0;

  static IEnumerable<DateTime> Days(RecurrenceInfo ri, DateTime firstDay, int period) {
   WeekDays wd = ri.WeekDays & WeekDays.EveryDay;
   int steps = 0;
   switch (ri.Type) {
    case RecurrenceType.Daily:
    // Hourly and Minutely patterns are expanded here as daily ones, with one start per matching
    // day at the pattern's time of day. In DevExpress they repeat every Periodicity hours or
    // minutes.
    case RecurrenceType.Hourly:
    case RecurrenceType.Minutely: {
     bool all = wd == 0 || wd == WeekDays.EveryDay;
     if (!all && wd == WeekDays.WorkDays) period = 1; // "every weekday"
     for (DateTime d = firstDay; d.Year < 9999 && steps < MaxSteps; d = d.AddDays(1), steps++) {
      if (!all) { if (!Has(wd, d.DayOfWeek)) continue; if (period > 1 && ((d - firstDay).Days % period) != 0) continue; yield return d; }
      else { if (((d - firstDay).Days % period) != 0) continue; yield return d; }
     }
     yield break;
    }
    case RecurrenceType.Weekly: {
     if (wd == 0) wd = Flag(firstDay.DayOfWeek);
     DayOfWeek fdw = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
     DateTime week0 = firstDay.AddDays(-(((int)firstDay.DayOfWeek - (int)fdw + 7) % 7));
     for (DateTime d = firstDay; d.Year < 9999 && steps < MaxSteps; d = d.AddDays(1), steps++) {
      int weekIndex = (d - week0).Days / 7;
      if (weekIndex % period != 0) { d = week0.AddDays((weekIndex / period + 1) * period * 7 - 1); continue; }
      if (Has(wd, d.DayOfWeek)) yield return d;
     }
     yield break;
    }
    case RecurrenceType.Monthly:
    case RecurrenceType.Yearly: {
     bool yearly = ri.Type == RecurrenceType.Yearly;
     int monthStep = yearly ? 12 * period : period;
     DateTime m0 = yearly ? new DateTime(firstDay.Year, Math.Min(12, Math.Max(1, ri.Month)), 1) : new DateTime(firstDay.Year, firstDay.Month, 1);
     if (yearly && m0.AddMonths(1) <= firstDay) m0 = m0.AddYears(1);
     for (DateTime m = m0; m.Year < 9999 && steps < MaxSteps / 10; m = m.AddMonths(monthStep), steps++) {
      DateTime? d = DayInMonth(ri, m, wd);
      if (d.HasValue && d.Value >= firstDay) yield return d.Value;
      if (m.Year >= 9998) yield break;
     }
     yield break;
    }
   }
  }

  static DateTime? DayInMonth(RecurrenceInfo ri, DateTime monthStart, WeekDays wd) {
   int dim = DateTime.DaysInMonth(monthStart.Year, monthStart.Month);
   if (ri.WeekOfMonth == WeekOfMonth.None) return monthStart.AddDays(Math.Min(Math.Max(1, ri.DayNumber), dim) - 1);
   if (wd == 0) wd = WeekDays.EveryDay;
   var matching = new List<DateTime>();
   for (int i = 0; i < dim; i++) { DateTime d = monthStart.AddDays(i); if (Has(wd, d.DayOfWeek)) matching.Add(d); }
   if (matching.Count == 0) return null;
   if (ri.WeekOfMonth == WeekOfMonth.Last) return matching[matching.Count - 1];
   int n = (int)ri.WeekOfMonth - 1;
   return n < matching.Count ? matching[n] : (DateTime?)null;
  }
 }

 public class AppearanceCollectionBase {
  public AppearanceCollectionBase() {
   Font f = AppearanceObject.DefaultFont ?? Control.DefaultFont;
   HeaderCaption = new AppearanceObject { Font = f, ForeColor = Color.Black, BackColor = Color.FromArgb(235, 235, 235) };
   AlternateHeaderCaption = new AppearanceObject { Font = f, ForeColor = Color.Black, BackColor = Color.FromArgb(255, 233, 170) };
   Selection = new AppearanceObject { Font = f, ForeColor = Color.White, BackColor = Color.FromArgb(51, 153, 255) };
  }
  public AppearanceObject AlternateHeaderCaption { get; }
  public AppearanceObject HeaderCaption { get; }
  public AppearanceObject Selection { get; }
  internal AppearanceCollectionBase Clone() {
   var c = new AppearanceCollectionBase();
   Copy(HeaderCaption, c.HeaderCaption); Copy(AlternateHeaderCaption, c.AlternateHeaderCaption); Copy(Selection, c.Selection);
   return c;
  }
  static void Copy(AppearanceObject s, AppearanceObject d) { d.Font = s.Font ?? d.Font; d.ForeColor = s.ForeColor; d.BackColor = s.BackColor; }
 }
 public class SchedulerAppearance : AppearanceCollectionBase { }

 public class AppointmentFormEventArgs : EventArgs {
  public AppointmentFormEventArgs(Appointment apt) { Appointment = apt; }
  public Appointment Appointment { get; }
  public DialogResult DialogResult { get; set; } = DialogResult.None;
  public bool Handled { get; set; }
 }
 public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);
 public class AppointmentImageInfo { public Image Image { get; set; } }
 public class AppointmentImageInfoCollection : CollectionBase {
  public int Add(AppointmentImageInfo info) => List.Add(info);
  public AppointmentImageInfo this[int index] => (AppointmentImageInfo)List[index];
 }
 public class AppointmentImagesEventArgs : EventArgs {
  public AppointmentImagesEventArgs(Appointment apt) { Appointment = apt; }
  public Appointment Appointment { get; }
  public AppointmentImageInfoCollection ImageInfoList { get; } = new AppointmentImageInfoCollection();
 }
 public delegate void AppointmentImagesEventHandler(object sender, AppointmentImagesEventArgs e);
 public class AppointmentDisplayTextEventArgs : EventArgs {
  public AppointmentDisplayTextEventArgs(Appointment apt, string text) { Appointment = apt; Text = text; }
  public Appointment Appointment { get; }
  public string Text { get; set; }
  public string Description { get; set; } = "";
 }
 public delegate void AppointmentDisplayTextEventHandler(object sender, AppointmentDisplayTextEventArgs e);
}
