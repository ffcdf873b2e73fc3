// Stand-in for DevExpress.XtraScheduler.iCalendar as DesktopReminder uses it: CalendarExporter writes the selected
// tasks' appointments with iCalendarExporter(storage, appointments).Export(file), and CalendarImporter reads a file
// through SchedulerStorage.ImportFromICalendar(file). A minimal RFC 5545 reader/writer (the Ical.Net package needs a
// polyfill package the registry does not serve for net48): VEVENT with UID, DTSTART, DTEND/DURATION, SUMMARY,
// DESCRIPTION and RRULE (FREQ, INTERVAL, BYDAY, BYMONTHDAY, BYMONTH, BYSETPOS, COUNT, UNTIL), mapped to
// RecurrenceInfo the way TaskAppointmentMapper fills it (Type, Periodicity, WeekDays, DayNumber, Month, WeekOfMonth,
// Range). Times are written as floating local times (all-day events as VALUE=DATE); UTC (Z) and TZID times are read
// and converted to local time.
using System; using System.Collections.Generic; using System.Globalization; using System.IO; using System.Linq; using System.Text;
using DevExpress.XtraScheduler;

namespace DevExpress.XtraScheduler.iCalendar {
 /// <summary>Writes appointments as an iCalendar (.ics) file: the given ones, or all of the storage's when null.
 /// An occurrence is written as its pattern (once).</summary>
 public class iCalendarExporter {
  readonly SchedulerStorage storage; readonly AppointmentBaseCollection appointments;
  public iCalendarExporter(SchedulerStorage storage, AppointmentBaseCollection appointments) { this.storage = storage; this.appointments = appointments; }
  public iCalendarExporter(SchedulerStorage storage) : this(storage, null) {}
  public string ProductIdentifier { get; set; } = "-//DesktopReminder//Calendar export//EN";
  public void Export(string path) { using (var s = File.Create(path)) Export(s); }
  public void Export(Stream stream) {
   var w = new StreamWriter(stream, new UTF8Encoding(false));
   w.Write(ToText()); w.Flush();
  }
  public string ToText() {
   IEnumerable<Appointment> source = appointments != null ? appointments.ToArray() : storage != null ? storage.Appointments.Items.ToArray() : new Appointment[0];
   var written = new HashSet<Appointment>(); var sb = new StringBuilder();
   void Line(string s) => ICalendarText.Fold(sb, s);
   Line("BEGIN:VCALENDAR"); Line("VERSION:2.0"); Line("PRODID:" + ProductIdentifier); Line("CALSCALE:GREGORIAN");
   string stamp = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
   // No AppointmentExporting or AppointmentExported event is raised for each appointment in this
   // stub, so no handler can skip an appointment or change what gets written. DevExpress's
   // exporter raises both events, and a handler of the first one can cancel an appointment.
   foreach (Appointment a0 in source) {
    Appointment a = a0 != null && a0.IsOccurrence && a0.RecurrencePattern != null ? a0.RecurrencePattern : a0;
    if (a == null || !written.Add(a)) continue;
    Line("BEGIN:VEVENT");
    Line("UID:" + (a.Id != null ? ICalendarText.Escape(a.Id.ToString()) : Guid.NewGuid().ToString()));
    Line("DTSTAMP:" + stamp);
    if (a.AllDay) {
     DateTime end = a.End.Date > a.Start.Date ? a.End.Date : a.Start.Date.AddDays(1);
     if (a.End.TimeOfDay != TimeSpan.Zero && a.End.Date > a.Start.Date) end = a.End.Date.AddDays(1);
     Line("DTSTART;VALUE=DATE:" + ICalendarText.Date(a.Start)); Line("DTEND;VALUE=DATE:" + ICalendarText.Date(end));
    } else { Line("DTSTART:" + ICalendarText.DateTimeText(a.Start)); Line("DTEND:" + ICalendarText.DateTimeText(a.End)); }
    Line("SUMMARY:" + ICalendarText.Escape(a.Subject));
    if (!string.IsNullOrEmpty(a.Description)) Line("DESCRIPTION:" + ICalendarText.Escape(a.Description));
    if (a.Type == AppointmentType.Pattern && a.RecurrenceInfo != null) Line("RRULE:" + ICalendarText.ToRRule(a.RecurrenceInfo, a));
    Line("END:VEVENT");
   }
   Line("END:VCALENDAR");
   return sb.ToString();
  }
 }

 /// <summary>Reads VEVENTs into a storage; each becomes a Normal appointment or, with an RRULE, a Pattern (created
 /// through the storage's appointment factory).</summary>
 public class iCalendarImporter {
  readonly SchedulerStorage storage;
  public iCalendarImporter(SchedulerStorage storage) { this.storage = storage; }
  public void Import(string path) { using (var s = File.OpenRead(path)) Import(s); }
  public void Import(Stream stream) { ICalendarReader.Import(storage, stream); }
 }

 internal static class ICalendarReader {
  public static void Import(SchedulerStorage storage, Stream stream) {
   string text; using (var r = new StreamReader(stream, Encoding.UTF8, true, 4096, true)) text = r.ReadToEnd();
   var lines = ICalendarText.Unfold(text);
   if (!lines.Any(l => l.Trim().Equals("BEGIN:VCALENDAR", StringComparison.OrdinalIgnoreCase))) throw new FormatException("Not an iCalendar file (no BEGIN:VCALENDAR).");
   var events = new List<Dictionary<string, List<(Dictionary<string, string> Params, string Value)>>>();
   Dictionary<string, List<(Dictionary<string, string>, string)>> current = null; var stack = new Stack<string>();
   foreach (string raw in lines) {
    if (raw.Trim().Length == 0) continue;
    ICalendarText.Split(raw, out string name, out var prms, out string value);
    if (name == "BEGIN") { stack.Push(value.ToUpperInvariant()); if (value.Equals("VEVENT", StringComparison.OrdinalIgnoreCase)) current = new Dictionary<string, List<(Dictionary<string, string>, string)>>(); continue; }
    if (name == "END") { string comp = stack.Count > 0 ? stack.Pop() : ""; if (comp == "VEVENT" && current != null) { events.Add(current); current = null; } continue; }
    if (current == null || stack.Count == 0 || stack.Peek() != "VEVENT") continue; // properties of VALARM etc. are skipped
    if (!current.TryGetValue(name, out var list)) current[name] = list = new List<(Dictionary<string, string>, string)>();
    list.Add((prms, value));
   }
   storage.BeginUpdate();
   // No AppointmentImporting or AppointmentImported event is raised in this stub, so every VEVENT
   // that has a DTSTART is added with no chance to cancel it. DevExpress's importer raises both
   // events for each appointment, and a handler of the first one can cancel it.
   try { foreach (var ev in events) { var a = ToAppointment(storage, ev); if (a != null) storage.Appointments.Add(a); } }
   finally { storage.EndUpdate(); }
  }

  static Appointment ToAppointment(SchedulerStorage storage, Dictionary<string, List<(Dictionary<string, string> Params, string Value)>> ev) {
   (Dictionary<string, string> Params, string Value)? P(string n) => ev.TryGetValue(n, out var l) && l.Count > 0 ? l[0] : ((Dictionary<string, string>, string)?)null;
   var dtStart = P("DTSTART"); if (dtStart == null) return null;
   DateTime start = ICalendarText.ParseDateTime(dtStart.Value.Value, dtStart.Value.Params, out bool allDay);
   DateTime end;
   var dtEnd = P("DTEND"); var dur = P("DURATION");
   if (dtEnd != null) end = ICalendarText.ParseDateTime(dtEnd.Value.Value, dtEnd.Value.Params, out _);
   else if (dur != null) end = start + ICalendarText.ParseDuration(dur.Value.Value);
   else end = allDay ? start.AddDays(1) : start;
   var rrule = P("RRULE");
   Appointment a = storage.CreateAppointment(rrule != null ? AppointmentType.Pattern : AppointmentType.Normal);
   a.BeginUpdate();
   try {
    a.AllDay = allDay; a.Start = start; a.End = end < start ? start : end;
    a.Subject = ICalendarText.Unescape(P("SUMMARY")?.Value ?? "");
    a.Description = ICalendarText.Unescape(P("DESCRIPTION")?.Value ?? "");
    var uid = P("UID"); if (uid != null) a.Id = ICalendarText.Unescape(uid.Value.Value);
    if (rrule != null) ICalendarText.ApplyRRule(a.RecurrenceInfo, rrule.Value.Value, a);
   } finally { a.EndUpdate(); }
   return a;
  }
 }

 internal static class ICalendarText {
  static readonly string[] DayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

  public static void Fold(StringBuilder sb, string line) {
   // lines longer than 75 octets are folded (CRLF + space), without splitting UTF-8 sequences or surrogate pairs
   int octets = 0; int limit = 75;
   for (int i = 0; i < line.Length; i++) {
    int n = Encoding.UTF8.GetByteCount(line.Substring(i, char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1));
    if (octets + n > limit) { sb.Append("\r\n "); octets = 1; limit = 75; }
    sb.Append(line[i]); if (char.IsHighSurrogate(line[i]) && i + 1 < line.Length) sb.Append(line[++i]);
    octets += n;
   }
   sb.Append("\r\n");
  }
  public static List<string> Unfold(string text) {
   var result = new List<string>();
   foreach (string l in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n')) {
    if ((l.StartsWith(" ") || l.StartsWith("\t")) && result.Count > 0) result[result.Count - 1] += l.Substring(1);
    else result.Add(l);
   }
   return result;
  }
  /// <summary>NAME;PARAM=VALUE;PARAM="VALUE":value (colons inside quoted parameter values are allowed).</summary>
  public static void Split(string line, out string name, out Dictionary<string, string> prms, out string value) {
   prms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
   int i = 0; bool quoted = false; int colon = -1;
   for (; i < line.Length; i++) { char c = line[i]; if (c == '"') quoted = !quoted; else if (c == ':' && !quoted) { colon = i; break; } }
   string head = colon >= 0 ? line.Substring(0, colon) : line; value = colon >= 0 ? line.Substring(colon + 1) : "";
   var parts = head.Split(';');
   name = parts[0].Trim().ToUpperInvariant();
   for (int k = 1; k < parts.Length; k++) { int eq = parts[k].IndexOf('='); if (eq > 0) prms[parts[k].Substring(0, eq).Trim()] = parts[k].Substring(eq + 1).Trim('"'); }
  }
  public static string Escape(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
  public static string Unescape(string s) {
   var sb = new StringBuilder();
   for (int i = 0; i < s.Length; i++) {
    if (s[i] == '\\' && i + 1 < s.Length) { char n = s[++i]; sb.Append(n == 'n' || n == 'N' ? Environment.NewLine : n.ToString()); }
    else sb.Append(s[i]);
   }
   return sb.ToString();
  }
  public static string Date(DateTime d) => d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
  public static string DateTimeText(DateTime d) => d.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);

  public static DateTime ParseDateTime(string value, Dictionary<string, string> prms, out bool dateOnly) {
   value = value.Trim();
   dateOnly = (prms != null && prms.TryGetValue("VALUE", out string vt) && vt.Equals("DATE", StringComparison.OrdinalIgnoreCase)) || value.Length == 8;
   if (dateOnly) return DateTime.ParseExact(value.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
   bool utc = value.EndsWith("Z", StringComparison.OrdinalIgnoreCase);
   string v = utc ? value.Substring(0, value.Length - 1) : value;
   DateTime d = DateTime.ParseExact(v, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd'T'HHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
   if (utc) return DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime();
   if (prms != null && prms.TryGetValue("TZID", out string tzid)) {
    try { var tz = TimeZoneInfo.FindSystemTimeZoneById(tzid.Trim('/')); return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(d, DateTimeKind.Unspecified), tz, TimeZoneInfo.Local); } catch { }
   }
   return d;
  }
  /// <summary>RFC 5545 duration, e.g. PT1H30M, P1D, -PT15M, P2W.</summary>
  public static TimeSpan ParseDuration(string s) {
   s = s.Trim().ToUpperInvariant(); int sign = 1;
   if (s.StartsWith("-")) { sign = -1; s = s.Substring(1); } else if (s.StartsWith("+")) s = s.Substring(1);
   if (!s.StartsWith("P")) return TimeSpan.Zero;
   TimeSpan t = TimeSpan.Zero; bool time = false; string num = "";
   foreach (char c in s.Substring(1)) {
    if (char.IsDigit(c)) { num += c; continue; }
    int n = num.Length > 0 ? int.Parse(num, CultureInfo.InvariantCulture) : 0; num = "";
    switch (c) { case 'T': time = true; break; case 'W': t += TimeSpan.FromDays(7 * n); break; case 'D': t += TimeSpan.FromDays(n); break; case 'H': t += TimeSpan.FromHours(n); break; case 'M': t += time ? TimeSpan.FromMinutes(n) : TimeSpan.Zero; break; case 'S': t += TimeSpan.FromSeconds(n); break; }
   }
   return sign < 0 ? -t : t;
  }

  static string Days(WeekDays wd) { var l = new List<string>(); for (int i = 0; i < 7; i++) if (((int)wd & (1 << i)) != 0) l.Add(DayCodes[i]); return string.Join(",", l); }
  static int Ordinal(WeekOfMonth w) => w == WeekOfMonth.Last ? -1 : (int)w;

  public static string ToRRule(RecurrenceInfo ri, Appointment a) {
   var p = new List<string>();
   DateTime first = ri.Start != DateTime.MinValue ? ri.Start : a.Start;
   WeekDays wd = ri.WeekDays & WeekDays.EveryDay;
   switch (ri.Type) {
    case RecurrenceType.Weekly: p.Add("FREQ=WEEKLY"); break;
    case RecurrenceType.Monthly: p.Add("FREQ=MONTHLY"); break;
    case RecurrenceType.Yearly: p.Add("FREQ=YEARLY"); break;
    default: p.Add("FREQ=DAILY"); break;
   }
   p.Add("INTERVAL=" + Math.Max(1, ri.Periodicity));
   switch (ri.Type) {
    case RecurrenceType.Weekly: p.Add("BYDAY=" + Days(wd == 0 ? (WeekDays)(1 << (int)first.DayOfWeek) : wd)); break;
    case RecurrenceType.Monthly:
    case RecurrenceType.Yearly:
     if (ri.Type == RecurrenceType.Yearly) p.Add("BYMONTH=" + Math.Min(12, Math.Max(1, ri.Month)));
     if (ri.WeekOfMonth == WeekOfMonth.None) p.Add("BYMONTHDAY=" + Math.Min(31, Math.Max(1, ri.DayNumber)));
     else {
      if (wd == 0) wd = WeekDays.EveryDay;
      string days = Days(wd);
      if (days.Contains(",")) { p.Add("BYDAY=" + days); p.Add("BYSETPOS=" + Ordinal(ri.WeekOfMonth)); }
      else p.Add("BYDAY=" + Ordinal(ri.WeekOfMonth) + days);
     }
     break;
    default:
     if (wd != 0 && wd != WeekDays.EveryDay) p.Add("BYDAY=" + Days(wd));
     break;
   }
   if (ri.Range == RecurrenceRange.OccurrenceCount) p.Add("COUNT=" + Math.Max(1, ri.OccurrenceCount));
   else if (ri.Range == RecurrenceRange.EndByDate) p.Add("UNTIL=" + (a.AllDay ? Date(ri.End) : DateTimeText(ri.End.TimeOfDay == TimeSpan.Zero ? ri.End.Date.AddDays(1).AddSeconds(-1) : ri.End)));
   return string.Join(";", p);
  }

  public static void ApplyRRule(RecurrenceInfo ri, string rule, Appointment a) {
   var parts = rule.Split(';').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToDictionary(x => x[0].Trim().ToUpperInvariant(), x => x[1].Trim().ToUpperInvariant());
   string Get(string k) => parts.TryGetValue(k, out string v) ? v : null;
   ri.BeginUpdate();
   try {
    ri.Start = a.Start; ri.AllDay = a.AllDay; ri.Duration = a.Duration;
    ri.Periodicity = int.TryParse(Get("INTERVAL"), out int interval) && interval > 0 ? interval : 1;
    ri.DayNumber = a.Start.Day; ri.Month = a.Start.Month; ri.WeekOfMonth = WeekOfMonth.None;
    WeekDays days = 0; int ordinal = 0;
    string byDay = Get("BYDAY");
    if (byDay != null)
     foreach (string d in byDay.Split(',')) {
      string code = d.Length >= 2 ? d.Substring(d.Length - 2) : d; int idx = Array.IndexOf(DayCodes, code);
      if (idx < 0) continue;
      days |= (WeekDays)(1 << idx);
      if (d.Length > 2 && int.TryParse(d.Substring(0, d.Length - 2), out int o)) ordinal = o;
     }
    if (int.TryParse(Get("BYSETPOS"), out int setPos)) ordinal = setPos;
    string freq = Get("FREQ") ?? "DAILY";
    switch (freq) {
     case "WEEKLY": ri.Type = RecurrenceType.Weekly; ri.WeekDays = days != 0 ? days : (WeekDays)(1 << (int)a.Start.DayOfWeek); break;
     case "MONTHLY": case "YEARLY":
      ri.Type = freq == "MONTHLY" ? RecurrenceType.Monthly : RecurrenceType.Yearly;
      if (int.TryParse(Get("BYMONTH")?.Split(',')[0], out int month) && month >= 1 && month <= 12) ri.Month = month;
      if (int.TryParse(Get("BYMONTHDAY")?.Split(',')[0], out int md) && md != 0) ri.DayNumber = md > 0 ? md : 31; // -1 = last day of month
      if (days != 0) {
       ri.WeekDays = days;
       ri.WeekOfMonth = ordinal < 0 ? WeekOfMonth.Last : ordinal >= 1 && ordinal <= 4 ? (WeekOfMonth)ordinal : ordinal >= 5 ? WeekOfMonth.Last : WeekOfMonth.First;
      }
      break;
     default:
      ri.Type = RecurrenceType.Daily; ri.WeekDays = days != 0 ? days : WeekDays.EveryDay; break;
    }
    if (int.TryParse(Get("COUNT"), out int count) && count > 0) { ri.Range = RecurrenceRange.OccurrenceCount; ri.OccurrenceCount = count; }
    else if (Get("UNTIL") != null) { ri.Range = RecurrenceRange.EndByDate; ri.End = ParseDateTime(Get("UNTIL"), null, out _); }
    else ri.Range = RecurrenceRange.NoEndDate;
   } finally { ri.EndUpdate(); }
  }
 }
}
