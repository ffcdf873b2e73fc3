// Stand-in for the DevExpress.XtraPrinting parts DesktopReminder's SchedulerPrinter and print-option controls use,
// and for the print styles of DevExpress.XtraScheduler.Printing. PrintableComponentLink turns its Component (the
// calendar's SchedulerControl, or a task GridControl read through reflection: MainView.Columns FieldName/Caption/VisibleWidth/
// Visible, MainView.GetRow(handle) and MainView.GetRowCellDisplayText) into pages of text lines with a page header
// and footer, paints them (RenderPage) and prints them on a System.Drawing.Printing.PrintDocument. After CreateDocument,
// PageCount and GetPageLines(i) give the rendered texts. The program's own PrintPreviewForm shows the pages.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Drawing.Printing; using System.Collections; using System.Collections.Generic; using System.Collections.Specialized; using System.Linq; using System.Reflection;
using DevExpress.XtraScheduler; using DevExpress.XtraScheduler.Printing; using DevExpress.XtraPrinting.Localization;

namespace DevExpress.XtraScheduler.Printing {
 public enum SchedulerPrintStyleKind { Default, Daily, Weekly, Monthly, TriFold, CalendarDetails, Memo }
 public class TimeOfDayInterval { public TimeOfDayInterval() {} public TimeOfDayInterval(TimeSpan start, TimeSpan end) { Start = start; End = end; } public TimeSpan Start { get; set; } public TimeSpan End { get; set; } = TimeSpan.FromDays(1); }
 /// <summary>Maps colours for printing; GrayScaleColor and BlackAndWhiteColor are instances of the two subclasses.</summary>
 public class PrintColorConverter {
  static readonly PrintColorConverter full = new PrintColorConverter(); static readonly PrintColorConverter gray = new GrayScaleColorConverter(); static readonly PrintColorConverter bw = new BlackAndWhiteColorConverter();
  public static PrintColorConverter FullColor => full; public static PrintColorConverter GrayScaleColor => gray; public static PrintColorConverter BlackAndWhiteColor => bw;
  public virtual Color ConvertColor(Color c) => c;
 }
 public class PrintColorConverterBase {}
 public class GrayScaleColorConverter : PrintColorConverter { public override Color ConvertColor(Color c) { int y = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114); return Color.FromArgb(c.A, y, y, y); } }
 public class BlackAndWhiteColorConverter : PrintColorConverter { public override Color ConvertColor(Color c) => c.GetBrightness() < 0.5f ? Color.Black : Color.White; }
 public class SchedulerPrintStyle { public virtual SchedulerPrintStyleKind Kind => SchedulerPrintStyleKind.Default; }
 public class LayoutPrintStyle : SchedulerPrintStyle { public Font AppointmentFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8.25f); public PrintColorConverter ColorConverter { get; set; } = PrintColorConverter.FullColor; }
 public class PrintStyleWithAppointmentHeight : LayoutPrintStyle { public bool CalendarHeaderVisible { get; set; } = true; }
 public class TimelinePrintStyle : PrintStyleWithAppointmentHeight {}
 /// <summary>One page per day; only timed appointments within PrintTime are printed.</summary>
 public class DailyPrintStyle : PrintStyleWithAppointmentHeight { public override SchedulerPrintStyleKind Kind => SchedulerPrintStyleKind.Daily; public TimeOfDayInterval PrintTime { get; set; } = new TimeOfDayInterval(TimeSpan.FromHours(7), TimeSpan.FromHours(19)); }
 public enum ArrangeDaysKind { LeftToRight, TopToBottom, FixedDayCount, DayOfWeek }
 public enum PageLayout { OnePage, TwoPages }
 /// <summary>One page per week (two with Layout=TwoPages); weekends skipped unless PrintWeekends.</summary>
 public class WeeklyPrintStyle : PrintStyleWithAppointmentHeight { public override SchedulerPrintStyleKind Kind => SchedulerPrintStyleKind.Weekly; public ArrangeDaysKind ArrangeDays { get; set; } = ArrangeDaysKind.DayOfWeek; public PageLayout Layout { get; set; } = PageLayout.OnePage; public TimeOfDayInterval PrintTime { get; set; } = new TimeOfDayInterval(TimeSpan.Zero, TimeSpan.FromDays(1)); public bool PrintWeekends { get; set; } = true; }
 /// <summary>One page per month of [StartRangeDate, EndRangeDate] (the visible interval when unset).</summary>
 public class MonthlyPrintStyle : PrintStyleWithAppointmentHeight { public override SchedulerPrintStyleKind Kind => SchedulerPrintStyleKind.Monthly; public bool CompressWeekend { get; set; } = true; public DateTime StartRangeDate { get; set; } public DateTime EndRangeDate { get; set; } public PageLayout Layout { get; set; } = PageLayout.OnePage; public bool OneMonthPerPage { get; set; } = true; public bool PrintWeekends { get; set; } = true; }
}

namespace DevExpress.XtraScheduler {
 public class SchedulerPrintStyleCollection : CollectionBase {
  public SchedulerPrintStyleCollection() { List.Add(new DailyPrintStyle()); List.Add(new WeeklyPrintStyle()); List.Add(new MonthlyPrintStyle()); List.Add(new TimelinePrintStyle()); }
  /// <summary>The style of that kind; Default gives the daily style.</summary>
  public SchedulerPrintStyle this[SchedulerPrintStyleKind kind] { get { foreach (SchedulerPrintStyle s in InnerList) if (s.Kind == kind) return s; return (SchedulerPrintStyle)InnerList[0]; } }
  public TimelinePrintStyle Timeline => InnerList.OfType<TimelinePrintStyle>().First();
 }
}

namespace DevExpress.XtraPrinting.Localization {
 public enum PreviewStringId { PageInfo_PageDate, PageInfo_PageTime, PageInfo_PageNumberOfTotal, PageInfo_PageNumber, PageInfo_PageTotal, PageInfo_PageUserName }
 /// <summary>Page-info tokens for page headers/footers; the link replaces them on every page.</summary>
 public class PreviewLocalizer {
  public static PreviewLocalizer Active { get; set; } = new PreviewLocalizer();
  public virtual string GetLocalizedString(PreviewStringId id) {
   switch (id) {
    case PreviewStringId.PageInfo_PageDate: return "[Date Printed]";
    case PreviewStringId.PageInfo_PageTime: return "[Time Printed]";
    case PreviewStringId.PageInfo_PageNumberOfTotal: return "[Page # of Pages #]";
    case PreviewStringId.PageInfo_PageNumber: return "[Page #]";
    case PreviewStringId.PageInfo_PageTotal: return "[Pages #]";
    case PreviewStringId.PageInfo_PageUserName: return "[User Name]";
   }
   return "";
  }
 }
}

namespace DevExpress.XtraPrinting {
 /// <summary>Up to three texts (left, centre, right) shown on each page.</summary>
 public class PageArea { public StringCollection Content { get; } = new StringCollection(); public Font Font { get; set; } }
 public class PageHeaderFooter { public PageHeaderFooter() {} public PageHeaderFooter(PageArea header, PageArea footer) { if (header != null) Header = header; if (footer != null) Footer = footer; } public PageArea Header { get; } = new PageArea(); public PageArea Footer { get; } = new PageArea(); }

 /// <summary>One line of a printed page's body.</summary>
 public class PrintedLine {
  public PrintedLine(string text, PrintedLineKind kind, string[] cells = null, Color back = default(Color), int[] widths = null, Font font = null) { Text = text ?? ""; Kind = kind; Cells = cells; BackColor = back; Widths = widths; Font = font; }
  public string Text { get; } public PrintedLineKind Kind { get; } public string[] Cells { get; } public Color BackColor { get; }
  /// <summary>Relative widths of the cells (the grid columns' widths); cells are equally wide without them.</summary>
  public int[] Widths { get; }
  /// <summary>The font a text line is drawn in (an appointment's: its print style's AppointmentFont); the link's when null.</summary>
  public Font Font { get; }
  /// <summary>Height on the page in hundredths of an inch: LinkBase.LineHeight, or more for a larger font.</summary>
  internal int Height => Math.Max(LinkBase.LineHeight, Font == null ? 0 : (int)Math.Ceiling(Font.GetHeight(100f)) + 2);
  public override string ToString() => Text;
 }
 public enum PrintedLineKind { Title, Heading, Text, ColumnHeader, Row }
 /// <summary>A rendered page: header texts, body lines and footer texts (page-info tokens already replaced).</summary>
 public class PrintedPage {
  internal PrintedPage() {}
  public string[] Header { get; internal set; } = new string[0];
  public List<PrintedLine> Body { get; } = new List<PrintedLine>();
  public string[] Footer { get; internal set; } = new string[0];
  /// <summary>Header line (non-empty slots joined by " | "), body lines, footer line.</summary>
  public string[] Lines { get { var l = new List<string>(); string h = string.Join(" | ", Header.Where(s => s.Length > 0)); if (h.Length > 0) l.Add(h); l.AddRange(Body.Select(b => b.Text)); string f = string.Join(" | ", Footer.Where(s => s.Length > 0)); if (f.Length > 0) l.Add(f); return l.ToArray(); } }
 }

 /// <summary>
 /// The real DevExpress LinkBase builds its pages through a PrintingSystem that it is attached to,
 /// which the preview and export use. This stub has no PrintingSystem: it keeps its own list of
 /// text pages, paints them itself in RenderPage, and prints them through its own PrintDocument.
 /// </summary>
 public class LinkBase : Component {
  readonly List<PrintedPage> pages = new List<PrintedPage>(); LinkPrintDocument document; int printIndex; bool created;
  /// <summary>Page size in hundredths of an inch (A4 by default) and margins.</summary>
  public Size PageSize { get; set; } = new Size(827, 1169);
  public Margins Margins { get; set; } = new Margins(50, 50, 50, 50);
  public bool Landscape { get; set; }
  public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);
  /// <summary>Pages produced by the last CreateDocument.</summary>
  public IList<PrintedPage> Pages => pages.AsReadOnly();
  public int PageCount { get { EnsureCreated(); return pages.Count; } }
  public string[] GetPageLines(int pageIndex) { EnsureCreated(); return pages[pageIndex].Lines; }
  public string GetPageText(int pageIndex) => string.Join(Environment.NewLine, GetPageLines(pageIndex));
  public event EventHandler CreateDocumentFinished;
  internal DateTime PrintedAt { get; private set; } = DateTime.Now;
  protected internal const int LineHeight = 17;

  /// <summary>Builds the pages from the component (again, reflecting current print-style settings).</summary>
  public void CreateDocument() {
   pages.Clear(); PrintedAt = DateTime.Now; created = true;
   var body = new List<List<PrintedLine>>();
   BuildContent(body);
   if (body.Count == 0) body.Add(new List<PrintedLine>());
   Size ps = Landscape ? new Size(PageSize.Height, PageSize.Width) : PageSize;
   int usable = ps.Height - Margins.Top - Margins.Bottom - 3 * LineHeight;
   foreach (var section in body) {
    var repeat = section.TakeWhile(l => l.Kind == PrintedLineKind.Title || l.Kind == PrintedLineKind.ColumnHeader).ToList();
    int i = 0;
    do {
     var page = new PrintedPage();
     if (i > 0) page.Body.AddRange(repeat);
     int used = page.Body.Sum(l => l.Height), first = i;
     for (; i < section.Count && (i == first || used + section[i].Height <= usable); i++) { used += section[i].Height; page.Body.Add(section[i]); }
     pages.Add(page);
    } while (i < section.Count);
   }
   for (int p = 0; p < pages.Count; p++) { pages[p].Header = Slots(HeaderFooter?.Header, p); pages[p].Footer = Slots(HeaderFooter?.Footer, p); }
   if (document != null) ConfigureDocument(document);
   CreateDocumentFinished?.Invoke(this, EventArgs.Empty);
  }
  internal PageHeaderFooter HeaderFooter;
  protected virtual void BuildContent(List<List<PrintedLine>> sections) {}
  void EnsureCreated() { if (!created) CreateDocument(); }
  string[] Slots(PageArea area, int pageIndex) {
   if (area == null) return new string[0];
   return area.Content.Cast<string>().Select(s => ReplaceTokens(s ?? "", pageIndex)).ToArray();
  }
  string ReplaceTokens(string s, int pageIndex) {
   var loc = PreviewLocalizer.Active ?? new PreviewLocalizer();
   string n = (pageIndex + 1).ToString(), total = pages.Count.ToString();
   string R(string text, PreviewStringId id, string value) { string token = loc.GetLocalizedString(id); return string.IsNullOrEmpty(token) ? text : text.Replace(token, value); }
   s = R(s, PreviewStringId.PageInfo_PageNumberOfTotal, "Page " + n + " of " + total);
   s = R(s, PreviewStringId.PageInfo_PageDate, PrintedAt.ToShortDateString());
   s = R(s, PreviewStringId.PageInfo_PageTime, PrintedAt.ToShortTimeString());
   s = R(s, PreviewStringId.PageInfo_PageNumber, n);
   s = R(s, PreviewStringId.PageInfo_PageTotal, total);
   s = R(s, PreviewStringId.PageInfo_PageUserName, Environment.UserName);
   return s.Replace("[Page # of Pages #]", "Page " + n + " of " + total).Replace("[Page #]", n).Replace("[Pages #]", total).Replace("[Date Printed]", PrintedAt.ToShortDateString()).Replace("[Time Printed]", PrintedAt.ToShortTimeString());
  }

  /// <summary>The document that prints the pages (CreateDocument is run first when needed).</summary>
  public LinkPrintDocument PrintDocument { get { EnsureCreated(); if (document == null) { document = new LinkPrintDocument(this); document.BeginPrint += (s, e) => printIndex = 0; document.PrintPage += OnPrintPage; ConfigureDocument(document); } return document; } }
  void ConfigureDocument(PrintDocument d) {
   try { d.DefaultPageSettings.Landscape = Landscape; d.DefaultPageSettings.Margins = Margins; d.DefaultPageSettings.PaperSize = new PaperSize("Custom", PageSize.Width, PageSize.Height); } catch { }
  }
  void OnPrintPage(object sender, PrintPageEventArgs e) {
   EnsureCreated();
   if (printIndex < pages.Count) RenderPage(printIndex, e.Graphics, e.MarginBounds);
   printIndex++;
   e.HasMorePages = printIndex < pages.Count;
  }
  /// <summary>Paints one page into the given bounds (header on top, body, footer at the bottom).</summary>
  public void RenderPage(int pageIndex, Graphics g, Rectangle bounds) {
   EnsureCreated();
   var page = pages[pageIndex];
   using (var bold = new Font(Font, FontStyle.Bold))
   using (var title = new Font(Font.FontFamily, Font.Size * 1.4f, FontStyle.Bold))
   using (var sf = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
   using (var pen = new Pen(Color.Gray)) {
    void Slots3(string[] slots, int y) {
     var align = new[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
     for (int i = 0; i < slots.Length && i < 3; i++) { sf.Alignment = align[i]; g.DrawString(slots[i], Font, Brushes.Black, new RectangleF(bounds.X, y, bounds.Width, LineHeight), sf); }
    }
    if (page.Header.Length > 0) { Slots3(page.Header, bounds.Top); g.DrawLine(pen, bounds.Left, bounds.Top + LineHeight + 2, bounds.Right, bounds.Top + LineHeight + 2); }
    int y = bounds.Top + 2 * LineHeight;
    foreach (var line in page.Body) {
     var r = new RectangleF(bounds.X, y, bounds.Width, line.Height);
     sf.Alignment = StringAlignment.Near;
     if (!line.BackColor.IsEmpty) using (var b = new SolidBrush(ConvertColor(line.BackColor))) g.FillRectangle(b, r.X, r.Y, r.Width, r.Height - 1);
     switch (line.Kind) {
      case PrintedLineKind.Title: g.DrawString(line.Text, title, Brushes.Black, new RectangleF(r.X, r.Y - 3, r.Width, LineHeight + 4), sf); break;
      case PrintedLineKind.Heading: g.FillRectangle(Brushes.Gainsboro, r.X, r.Y, r.Width, r.Height - 1); g.DrawString(line.Text, bold, Brushes.Black, r, sf); break;
      case PrintedLineKind.ColumnHeader: case PrintedLineKind.Row:
       if (line.Cells != null && line.Cells.Length > 0) {
        float total = line.Widths?.Sum() ?? line.Cells.Length, x = r.X;
        if (line.Kind == PrintedLineKind.ColumnHeader) g.FillRectangle(Brushes.Gainsboro, r.X, r.Y, r.Width, r.Height - 1);
        for (int c = 0; c < line.Cells.Length; c++) { float w = r.Width * (line.Widths?[c] ?? 1) / total; var cr = new RectangleF(x, r.Y, w, r.Height); x += w; g.DrawString(line.Cells[c], line.Kind == PrintedLineKind.ColumnHeader ? bold : Font, Brushes.Black, RectangleF.Inflate(cr, -2, 0), sf); g.DrawRectangle(pen, cr.X, cr.Y, cr.Width, cr.Height); }
       } else g.DrawString(line.Text, Font, Brushes.Black, r, sf);
       break;
      default: g.DrawString(line.Text, line.Font ?? Font, Brushes.Black, new RectangleF(r.X + 12, r.Y, r.Width - 12, r.Height), sf); break;
     }
     y += line.Height;
    }
    if (page.Footer.Length > 0) { int fy = bounds.Bottom - LineHeight; g.DrawLine(pen, bounds.Left, fy - 2, bounds.Right, fy - 2); Slots3(page.Footer, fy); }
   }
  }
  protected virtual Color ConvertColor(Color c) => c;
  protected override void Dispose(bool disposing) { if (disposing) document?.Dispose(); base.Dispose(disposing); }
 }

 /// <summary>Prints a SchedulerControl (appointments of its visible interval, laid out by its print style) or a GridControl
 /// (visible columns of its MainView, one row per GetRow(handle), cells as the view displays them).</summary>
 public class PrintableComponentLink : LinkBase {
  public PrintableComponentLink() {}
  public PrintableComponentLink(IContainer container) : this() { container?.Add(this); }
  public IComponent Component { get; set; }
  /// <summary>A PageHeaderFooter giving page header and footer texts.</summary>
  public object PageHeaderFooter { get => HeaderFooter; set => HeaderFooter = value as PageHeaderFooter; }

  protected override Color ConvertColor(Color c) => (CurrentStyle() as LayoutPrintStyle)?.ColorConverter?.ConvertColor(c) ?? c;
  SchedulerPrintStyle CurrentStyle() {
   if (!(Component is SchedulerControl sc)) return null;
   var kind = sc.OptionsPrint.PrintStyle;
   if (kind == SchedulerPrintStyleKind.Default) kind = sc.ActiveViewType == SchedulerViewType.Month ? SchedulerPrintStyleKind.Monthly : sc.ActiveViewType == SchedulerViewType.Day ? SchedulerPrintStyleKind.Daily : SchedulerPrintStyleKind.Weekly;
   return sc.PrintStyles[kind];
  }

  /// <summary>
  /// The real PrintableComponentLink takes its pages from the component's IPrintable
  /// implementation, so the printout looks like the control's own print layout. This stub writes
  /// its own text lines instead. For a scheduler, these are appointments grouped by day. For any
  /// other component, they are grid cells read through reflection. What it prints therefore shows
  /// only the content and order, not the look of the real printout.
  /// </summary>
  protected override void BuildContent(List<List<PrintedLine>> sections) {
   if (Component is SchedulerControl sc) BuildScheduler(sc, sections);
   else if (Component != null) BuildGrid(Component, sections);
  }

  // ---- scheduler ----
  void BuildScheduler(SchedulerControl sc, List<List<PrintedLine>> sections) {
   var style = CurrentStyle();
   TimeInterval iv = sc.VisibleInterval;
   var labels = sc.Storage?.Appointments.Labels;
   bool header = (style as PrintStyleWithAppointmentHeight)?.CalendarHeaderVisible ?? true;
   List<DateTime> Range(DateTime s, DateTime e) { var l = new List<DateTime>(); for (DateTime d = s.Date; d < e; d = d.AddDays(1)) l.Add(d); return l; }
   var groups = new List<(string Title, List<DateTime> Days)>();
   TimeOfDayInterval printTime = null;
   switch (style) {
    case DailyPrintStyle daily:
     printTime = daily.PrintTime;
     foreach (var d in Range(iv.Start, iv.End)) groups.Add((d.ToString("D"), new List<DateTime> { d }));
     break;
    case MonthlyPrintStyle monthly: {
     DateTime s = monthly.StartRangeDate != DateTime.MinValue && monthly.StartRangeDate != default(DateTime) ? monthly.StartRangeDate.Date : iv.Start;
     DateTime e = monthly.EndRangeDate > s ? monthly.EndRangeDate.Date.AddDays(1) : iv.End;
     foreach (var m in Range(s, e).GroupBy(d => new DateTime(d.Year, d.Month, 1))) {
      var days = m.Where(d => monthly.PrintWeekends || (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)).ToList();
      groups.Add((m.Key.ToString("MMMM yyyy"), days));
     }
     break;
    }
    case WeeklyPrintStyle weekly: {
     printTime = weekly.PrintTime;
     var all = Range(iv.Start, iv.End);
     for (int i = 0; i < all.Count; i += 7) {
      var week = all.Skip(i).Take(7).Where(d => weekly.PrintWeekends || (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)).ToList();
      string t = all[i].ToString("d MMMM") + " - " + all[Math.Min(all.Count - 1, i + 6)].ToString("d MMMM yyyy");
      if (weekly.Layout == PageLayout.TwoPages && week.Count > 3) { groups.Add((t, week.Take((week.Count + 1) / 2).ToList())); groups.Add((t, week.Skip((week.Count + 1) / 2).ToList())); }
      else groups.Add((t, week));
     }
     break;
    }
    default: groups.Add((iv.Start.ToString("D") + " - " + iv.End.AddDays(-1).ToString("D"), Range(iv.Start, iv.End))); break;
   }
   foreach (var g in groups) {
    var lines = new List<PrintedLine>();
    if (header) lines.Add(new PrintedLine(g.Title, PrintedLineKind.Title));
    foreach (var day in g.Days) {
     if (!(header && g.Days.Count == 1 && style is DailyPrintStyle)) lines.Add(new PrintedLine(day.ToString("dddd, d MMMM yyyy"), PrintedLineKind.Heading));
     var apts = sc.Storage == null ? new Appointment[0] : sc.Storage.GetAppointments(day, day.AddDays(1)).ToArray();
     foreach (var a in apts.OrderBy(a => !a.AllDay).ThenBy(a => a.Start)) {
      bool allDay = a.AllDay || a.Duration >= TimeSpan.FromDays(1);
      if (!allDay && printTime != null && !(a.Start.TimeOfDay < printTime.End && (a.End > a.Start ? (a.End.Date > a.Start.Date ? TimeSpan.FromDays(1) : a.End.TimeOfDay) : a.Start.TimeOfDay + TimeSpan.FromTicks(1)) > printTime.Start)) continue;
      string when = allDay ? "All day" : a.Start.ToString("t") + " - " + a.End.ToString("t");
      string text = a.Subject ?? "";
      if (!string.IsNullOrEmpty(a.Description)) text += " (" + a.Description.Replace("\r", " ").Replace("\n", " ") + ")";
      if (a.IsRecurring) text += " [recurring]";
      lines.Add(new PrintedLine(when + "  " + text, PrintedLineKind.Text, null, labels != null && a.LabelId > 0 ? labels.ColorOf(a.LabelId) : Color.Empty, font: (style as LayoutPrintStyle)?.AppointmentFont));
     }
    }
    sections.Add(lines);
   }
  }

  // ---- grid (read through reflection: MainView.Columns[FieldName, Caption, Visible], MainView.GetRow(handle)) ----
  const BindingFlags Pub = BindingFlags.Public | BindingFlags.Instance;
  static object Prop(object o, string name) { try { return o?.GetType().GetProperty(name, Pub)?.GetValue(o); } catch { return null; } }
  void BuildGrid(object grid, List<List<PrintedLine>> sections) {
   object view = Prop(grid, "MainView") ?? grid;
   var columns = new List<(string Field, string Caption, object Column)>();
   if (Prop(view, "Columns") is IEnumerable cols)
    foreach (object c in cols.Cast<object>().OrderBy(c => Prop(c, "VisibleIndex") as int? ?? 0)) {
     if (c == null) continue;
     if (Prop(c, "Visible") is bool vis && !vis) continue;
     string field = Prop(c, "FieldName") as string ?? "", caption = Prop(c, "Caption") as string;
     columns.Add((field, string.IsNullOrEmpty(caption) ? field : caption, c));
    }
   MethodInfo getRow = view.GetType().GetMethod("GetRow", Pub, null, new[] { typeof(int) }, null);
   // the text each cell shows (the view's display text, CustomColumnDisplayText applied), as the grid prints it
   MethodInfo displayText = view.GetType().GetMethods(Pub).FirstOrDefault(m => m.Name == "GetRowCellDisplayText" && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(int) && m.GetParameters()[1].ParameterType != typeof(string));
   var rows = new List<object>();
   if (getRow != null) for (int h = 0; h < 100000; h++) { object r; try { r = getRow.Invoke(view, new object[] { h }); } catch { break; } if (r == null) break; rows.Add(r); }
   if (columns.Count == 0 && rows.Count > 0) foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(rows[0])) if (pd.IsBrowsable) columns.Add((pd.Name, pd.DisplayName, null));
   var lines = new List<PrintedLine>();
   string[] head = columns.Select(c => c.Caption).ToArray();
   int[] widths = columns.Select(c => Prop(c.Column, "VisibleWidth") as int? ?? 1).ToArray();
   lines.Add(new PrintedLine(string.Join(" | ", head), PrintedLineKind.ColumnHeader, head, widths: widths));
   for (int h = 0; h < rows.Count; h++) {
    object r = rows[h]; int handle = h;
    string[] cells = columns.Select(c => c.Column != null && displayText != null && displayText.GetParameters()[1].ParameterType.IsInstanceOfType(c.Column) ? ((string)displayText.Invoke(view, new[] { handle, c.Column }) ?? "").Replace("\r", " ").Replace("\n", " ") : CellText(r, c.Field)).ToArray();
    lines.Add(new PrintedLine(string.Join(" | ", cells), PrintedLineKind.Row, cells, widths: widths));
   }
   sections.Add(lines);
  }
  static string CellText(object row, string field) {
   if (row == null || string.IsNullOrEmpty(field)) return "";
   object v = null;
   try { var pd = TypeDescriptor.GetProperties(row).Find(field, false); v = pd != null ? pd.GetValue(row) : row.GetType().GetProperty(field, Pub)?.GetValue(row); } catch { v = null; }
   switch (v) {
    case null: return "";
    case DateTime d: return d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString("g");
    case bool b: return b ? "Yes" : "No";
    default: return Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture).Replace("\r", " ").Replace("\n", " ");
   }
  }
 }

 /// <summary>The PrintDocument of a link. Print() prints to the selected printer; PrintToBitmaps() runs the same
 /// BeginPrint/PrintPage/EndPrint events into 100-dpi bitmaps (one pixel = 1/100 inch), which needs no printer.</summary>
 public class LinkPrintDocument : PrintDocument {
  readonly LinkBase link;
  internal LinkPrintDocument(LinkBase link) { this.link = link; DocumentName = "Document"; }
  public Bitmap[] PrintToBitmaps() {
   var pages = new List<Bitmap>();
   var pe = new PrintEventArgs(); OnBeginPrint(pe); if (pe.Cancel) return pages.ToArray();
   Size ps = link.Landscape ? new Size(link.PageSize.Height, link.PageSize.Width) : link.PageSize;
   var pageBounds = new Rectangle(Point.Empty, ps);
   var marginBounds = new Rectangle(link.Margins.Left, link.Margins.Top, ps.Width - link.Margins.Left - link.Margins.Right, ps.Height - link.Margins.Top - link.Margins.Bottom);
   bool more;
   do {
    var bmp = new Bitmap(ps.Width, ps.Height); bmp.SetResolution(100, 100); pages.Add(bmp);
    using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.White); var e = new PrintPageEventArgs(g, marginBounds, pageBounds, null); OnPrintPage(e); more = e.HasMorePages && !e.Cancel; }
   } while (more && pages.Count < 10000);
   OnEndPrint(pe);
   return pages.ToArray();
  }
 }
}
