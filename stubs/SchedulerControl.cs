// Stand-in for the visible parts of DevExpress.XtraScheduler that DesktopReminder's calendar tab uses:
// SchedulerControl (a plain double-buffered Control that lays out the appointments of its visible
// interval in a simple grid for the Day, WorkWeek, Week and Month views, selects appointments and time
// cells, navigates, and raises the events CalendarXtraUserControl handles), its option and view objects,
// the built-in context menus that SchedulerMenuBuilder hides and renames, the DateNavigator that
// CustomDateNavigator/CalendarNavigatorControl subclass (a Control around a WinForms MonthCalendar), and
// the ribbon items bound by SchedulerBarController (.UI). Drawing info types live in .Drawing.
using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Reflection;
using System.Xml.Linq;
using DevExpress.Utils; using DevExpress.Utils.Menu; using DevExpress.XtraScheduler.Drawing; using DevExpress.XtraScheduler.Printing; using DevExpress.XtraScheduler.Internal;

namespace DevExpress.XtraScheduler.Internal {
 /// <summary>Fills get-only members of helper types owned by other stand-ins (hit info, draw args) without
 /// depending on their exact shape: a setter of any visibility, else the compiler's backing field.</summary>
 internal static class MemberWriter {
  const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
  public static bool Set(object target, string name, object value) {
   if (target == null) return false;
   for (Type t = target.GetType(); t != null; t = t.BaseType) {
    try {
     PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
     MethodInfo setter = p?.GetSetMethod(true);
     if (setter != null) { setter.Invoke(target, new[] { value }); return true; }
     FieldInfo f = t.GetField("<" + name + ">k__BackingField", All | BindingFlags.DeclaredOnly)
       ?? t.GetFields(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => string.Equals(x.Name.TrimStart('_'), name, StringComparison.OrdinalIgnoreCase));
     if (f != null && (value == null || f.FieldType.IsInstanceOfType(value))) { f.SetValue(target, value); return true; }
    } catch { }
   }
   return false;
  }
  public static object Get(object target, string name) {
   if (target == null) return null;
   try { return target.GetType().GetProperty(name, All)?.GetValue(target); } catch { return null; }
  }
  /// <summary>Invokes the handlers of an event declared as a field-like event (the usual stand-in form).</summary>
  public static bool Raise(object target, string eventName, object sender, EventArgs e) {
   for (Type t = target?.GetType(); t != null; t = t.BaseType) {
    FieldInfo f = t.GetField(eventName, All | BindingFlags.DeclaredOnly);
    if (f != null && typeof(Delegate).IsAssignableFrom(f.FieldType)) {
     var d = f.GetValue(target) as Delegate; if (d == null) return false;
     d.DynamicInvoke(sender, e); return true;
    }
   }
   return false;
  }
 }
}

namespace DevExpress.XtraScheduler.Drawing {
 /// <summary>An appointment as laid out on the control (Bounds in client coordinates).</summary>
 public class AppointmentViewInfo {
  public AppointmentViewInfo(Appointment apt, Rectangle bounds) { Appointment = apt; Bounds = bounds; }
  public DevExpress.XtraScheduler.Appointment Appointment { get; }
  public Rectangle Bounds { get; internal set; }
  public string DisplayText { get; internal set; } = "";
  public Image[] Images { get; internal set; } = new Image[0];
  public bool Selected { get; internal set; }
 }
 /// <summary>The caption above one day; Appearance is this header's own copy, so a CustomDrawDayHeader handler can change it.</summary>
 public class DayHeader {
  public DayHeader(DateTime date, Rectangle bounds, DevExpress.XtraScheduler.AppearanceCollectionBase appearance) { Interval = new DevExpress.XtraScheduler.TimeInterval(date.Date, date.Date.AddDays(1)); Bounds = bounds; Appearance = appearance; }
  public DevExpress.XtraScheduler.TimeInterval Interval { get; }
  public DevExpress.XtraScheduler.AppearanceCollectionBase Appearance { get; }
  public Rectangle Bounds { get; }
  public string Caption { get; set; }
 }
}

namespace DevExpress.XtraScheduler {
 /// <summary>
 /// ShowRemindersForm is only stored: this stub raises no reminder alerts and never shows a
 /// reminders form, while DevExpress shows its reminders form when a reminder comes due and this
 /// option is true. SelectOnRightClick and the two recurrent actions are the only other members
 /// here with any effect, and the actions are not read either.
 /// </summary>
 public class SchedulerOptionsBehavior { public RecurrentAppointmentAction RecurrentAppointmentDeleteAction { get; set; } = RecurrentAppointmentAction.Ask; public RecurrentAppointmentAction RecurrentAppointmentEditAction { get; set; } = RecurrentAppointmentAction.Ask; public bool SelectOnRightClick { get; set; } public bool ShowRemindersForm { get; set; } = true; }
 /// <summary>
 /// None of these settings except AllowAppointmentDelete is read. This control has no dragging,
 /// resizing or in-place editing of appointments at all, while in DevExpress these options allow or
 /// block those mouse edits.
 /// </summary>
 public class SchedulerOptionsCustomization { public UsedAppointmentType AllowAppointmentDrag { get; set; } = UsedAppointmentType.All; public UsedAppointmentType AllowAppointmentDragBetweenResources { get; set; } = UsedAppointmentType.All; public UsedAppointmentType AllowAppointmentResize { get; set; } = UsedAppointmentType.All; public UsedAppointmentType AllowInplaceEditor { get; set; } = UsedAppointmentType.All; public UsedAppointmentType AllowAppointmentDelete { get; set; } = UsedAppointmentType.All; }
 public class NavigationButtonOptions { public string NextCaption { get; set; } = "Next Appointment"; public string PrevCaption { get; set; } = "Previous Appointment"; }
 public class SchedulerOptionsView {
  internal event EventHandler Changed;
  FirstDayOfWeek firstDayOfWeek; bool hideSelection = true;
  public FirstDayOfWeek FirstDayOfWeek { get => firstDayOfWeek; set { firstDayOfWeek = value; Changed?.Invoke(this, EventArgs.Empty); } }
  public bool HideSelection { get => hideSelection; set { hideSelection = value; Changed?.Invoke(this, EventArgs.Empty); } }
  public NavigationButtonOptions NavigationButtons { get; } = new NavigationButtonOptions();
  public ToolTipVisibility ToolTipVisibility { get; set; } = ToolTipVisibility.Standard;
  internal DayOfWeek ResolveFirstDay() => firstDayOfWeek == FirstDayOfWeek.System ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek : (DayOfWeek)((int)firstDayOfWeek - 1);
 }
 /// <summary>
 /// PrintStyle and PrintStyles are only kept for callers. This control prints nothing, unlike
 /// DevExpress, which uses them for its print and preview output.
 /// </summary>
 public class SchedulerOptionsPrint { public SchedulerPrintStyleKind PrintStyle { get; set; } = SchedulerPrintStyleKind.Default; }
 /// <summary>
 /// Only StartTimeVisibility is read, only its Never value matters, and only outside the Day and
 /// WorkWeek views. EndTimeVisibility and StatusDisplayType change nothing here, whereas DevExpress
 /// uses them to show end times and a status strip on appointments.
 /// </summary>
 public class AppointmentDisplayOptions { public AppointmentTimeVisibility StartTimeVisibility { get; set; } public AppointmentTimeVisibility EndTimeVisibility { get; set; } public AppointmentStatusDisplayType StatusDisplayType { get; set; } = AppointmentStatusDisplayType.Time; }

 /// <summary>One of the control's views. SelectedInterval/SelectAppointment act on the owning control.</summary>
 public class SchedulerViewBase {
  internal SchedulerControl Control; bool enabled = true;
  internal SchedulerViewBase(SchedulerControl control, SchedulerViewType type) { Control = control; Type = type; }
  public SchedulerViewType Type { get; }
  public bool Enabled { get => enabled; set { enabled = value; if (!value && Control != null && Control.ActiveViewType == Type && Type != SchedulerViewType.Week) Control.ActiveViewType = SchedulerViewType.Week; } }
  public AppointmentDisplayOptions AppointmentDisplayOptions { get; } = new AppointmentDisplayOptions();
  public TimeInterval SelectedInterval => Control?.SelectedInterval;
  /// <summary>Selects the appointment (other selected appointments stay selected; an occurrence replaces its pattern) and shows its date.</summary>
  public void SelectAppointment(Appointment apt) { Control?.SelectSingleAppointment(apt); }
  public TimeInterval[] GetVisibleIntervals() => Control == null ? new TimeInterval[0] : Control.VisibleDays().Select(d => new TimeInterval(d, d.AddDays(1))).ToArray();
 }
 public class TimeRuler { public TimeRuler() {} public string Caption { get; set; } = ""; public bool Visible { get; set; } = true; }
 public class TimeRulerCollection : CollectionBase { public int Add(TimeRuler r) => List.Add(r); public void AddRange(TimeRuler[] r) { foreach (var x in r) List.Add(x); } public TimeRuler this[int i] => (TimeRuler)List[i]; }
 public class DayView : SchedulerViewBase {
  TimeSpan timeScale = TimeSpan.FromMinutes(30); TimeSpan topRowTime = TimeSpan.FromHours(8); int dayCount = 1;
  internal DayView(SchedulerControl c, SchedulerViewType t) : base(c, t) {}
  public DayView() : base(null, SchedulerViewType.Day) {}
  /// <summary>
  /// The rulers added here are never drawn. The stub always paints a single plain time column
  /// whatever this collection holds, unlike DevExpress, which draws one column per visible ruler
  /// with its caption.
  /// </summary>
  public TimeRulerCollection TimeRulers { get; } = new TimeRulerCollection();
  public bool AllDayAreaScrollBarVisible { get; set; } = true;
  /// <summary>First time row shown (the grid can be scrolled with the mouse wheel).</summary>
  public TimeSpan TopRowTime { get => topRowTime; set { topRowTime = value < TimeSpan.Zero ? TimeSpan.Zero : value >= TimeSpan.FromDays(1) ? TimeSpan.FromDays(1) - timeScale : value; Control?.LayoutChanged(); } }
  /// <summary>Length of one time cell; ZoomIn halves it (down to 5 minutes), ZoomOut doubles it (up to 60).</summary>
  public TimeSpan TimeScale { get => timeScale; set { timeScale = value.TotalMinutes < 5 ? TimeSpan.FromMinutes(5) : value.TotalMinutes > 60 ? TimeSpan.FromMinutes(60) : value; Control?.LayoutChanged(); } }
  /// <summary>Number of days shown by the day view.</summary>
  public int DayCount { get => dayCount; set { dayCount = Math.Max(1, Math.Min(14, value)); Control?.OnVisibleIntervalChanged(); } }
 }
 public class WorkWeekView : DayView { internal WorkWeekView(SchedulerControl c) : base(c, SchedulerViewType.WorkWeek) {} }
 public class WeekView : SchedulerViewBase { internal WeekView(SchedulerControl c, SchedulerViewType t) : base(c, t) {} }
 public class MonthView : WeekView {
  int weekCount = 5;
  internal MonthView(SchedulerControl c) : base(c, SchedulerViewType.Month) {}
  /// <summary>
  /// CompressWeekend is stored and saved in the layout but not used for drawing. The month grid
  /// here always has seven equal columns, while DevExpress merges Saturday and Sunday into one
  /// column when this is true.
  /// </summary>
  public bool CompressWeekend { get; set; } = true;
  /// <summary>Weeks shown (1..6); ZoomIn shows fewer, ZoomOut more.</summary>
  public int WeekCount { get => weekCount; set { weekCount = Math.Max(1, Math.Min(6, value)); Control?.OnVisibleIntervalChanged(); } }
 }
 public class TimelineView : SchedulerViewBase { internal TimelineView(SchedulerControl c) : base(c, SchedulerViewType.Timeline) {} }
 public class GanttView : SchedulerViewBase { internal GanttView(SchedulerControl c) : base(c, SchedulerViewType.Gantt) {} }
 public class SchedulerViewRepository {
  internal SchedulerViewRepository(SchedulerControl c) { DayView = new DayView(c, SchedulerViewType.Day); WorkWeekView = new WorkWeekView(c); WeekView = new WeekView(c, SchedulerViewType.Week); MonthView = new MonthView(c); TimelineView = new TimelineView(c); GanttView = new GanttView(c); }
  public DayView DayView { get; } public WorkWeekView WorkWeekView { get; } public WeekView WeekView { get; } public MonthView MonthView { get; } public TimelineView TimelineView { get; } public GanttView GanttView { get; }
  public SchedulerViewBase this[SchedulerViewType type] { get { switch (type) { case SchedulerViewType.Day: return DayView; case SchedulerViewType.WorkWeek: return WorkWeekView; case SchedulerViewType.Month: return MonthView; case SchedulerViewType.Timeline: return TimelineView; case SchedulerViewType.Gantt: return GanttView; default: return WeekView; } } }
 }

 /// <summary>Arguments of CustomDraw* events: ObjectInfo is the drawn object (a Drawing.DayHeader for CustomDrawDayHeader);
 /// DrawDefault paints it the standard way; Handled=true skips the standard painting after the event.</summary>
 public class CustomDrawObjectEventArgs : EventArgs {
  readonly Action drawDefault;
  public CustomDrawObjectEventArgs(object objectInfo, Rectangle bounds, Graphics graphics, Action drawDefault) {
   ObjectInfo = objectInfo; Bounds = bounds; Graphics = graphics; this.drawDefault = drawDefault;
   Cache = new DevExpress.Utils.Drawing.GraphicsCache(); MemberWriter.Set(Cache, "Graphics", graphics);
  }
  public Rectangle Bounds { get; }
  public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
  public Graphics Graphics { get; }
  public bool Handled { get; set; }
  public object ObjectInfo { get; }
  public void DrawDefault() { drawDefault?.Invoke(); }
 }
 public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

 public enum SchedulerMenuItemId { DefaultMenu, AppointmentMenu, RulerMenu, StatusSubMenu, LabelSubMenu, NewAppointment, NewAllDayEvent, NewRecurringAppointment, OpenAppointment, EditSeries, RestoreOccurrence, DeleteAppointment, CustomizeCurrentView, GotoToday, SwitchViewMenu, SwitchToDayView, SwitchToWorkWeekView, SwitchToWeekView, SwitchToMonthView, LabelItem, Custom }
 /// <summary>A context-menu command; Click runs when the user picks it.</summary>
 public class SchedulerMenuItem : DXMenuItem {
  EventHandler click;
  public SchedulerMenuItem() { Visible = true; Enabled = true; Id = SchedulerMenuItemId.Custom; }
  public SchedulerMenuItem(string caption, EventHandler click) : this() { Caption = caption; this.click = click; }
  internal SchedulerMenuItem(SchedulerMenuItemId id, string caption, EventHandler click) : this(caption, click) { Id = id; }
  public SchedulerMenuItemId Id { get; set; }
  public event EventHandler Click { add => click += value; remove => click -= value; }
  public void PerformClick() { if (Enabled) click?.Invoke(this, EventArgs.Empty); }
 }
 public class SchedulerMenuItemCollection : DXMenuItemCollection {
  public new void Insert(int index, DXMenuItem item) => InnerList.Insert(Math.Max(0, Math.Min(index, InnerList.Count)), item);
  public new int Add(DXMenuItem item) => InnerList.Add(item);
  public DXMenuItem this[int index] => (DXMenuItem)InnerList[index];
  public DXMenuItem[] ToArray() => InnerList.Cast<DXMenuItem>().ToArray();
 }
 /// <summary>A built-in context menu (Id DefaultMenu, AppointmentMenu or RulerMenu) or one of its sub-menus.</summary>
 public class SchedulerPopupMenu : DXPopupMenu {
  public SchedulerPopupMenu() { Visible = true; Enabled = true; }
  internal SchedulerPopupMenu(SchedulerMenuItemId id, string caption) : this() { Id = id; Caption = caption; }
  public SchedulerMenuItemId Id { get; set; }
  public new SchedulerMenuItemCollection Items { get; } = new SchedulerMenuItemCollection();
  /// <summary>The command item with this id anywhere in the menu, or null.</summary>
  public SchedulerMenuItem GetMenuItemById(SchedulerMenuItemId id) {
   foreach (DXMenuItem i in Items.ToArray()) {
    if (i is SchedulerMenuItem m && m.Id == id) return m;
    if (i is SchedulerPopupMenu p) { var r = p.GetMenuItemById(id); if (r != null) return r; }
   }
   return null;
  }
  /// <summary>The sub-menu with this id anywhere in the menu, or null.</summary>
  public SchedulerPopupMenu GetPopupMenuById(SchedulerMenuItemId id) {
   foreach (DXMenuItem i in Items.ToArray()) if (i is SchedulerPopupMenu p) { if (p.Id == id) return p; var r = p.GetPopupMenuById(id); if (r != null) return r; }
   return null;
  }
  internal ContextMenuStrip ToContextMenuStrip() { var s = new ContextMenuStrip(); Fill(s.Items, this); return s; }
  static void Fill(ToolStripItemCollection target, SchedulerPopupMenu menu) {
   foreach (DXMenuItem i in menu.Items.ToArray()) {
    if (!i.Visible) continue;
    var t = new ToolStripMenuItem(i.Caption ?? "") { Enabled = i.Enabled };
    if (i is SchedulerPopupMenu p) Fill(t.DropDownItems, p);
    else if (i is SchedulerMenuItem m) t.Click += (s, e) => m.PerformClick();
    target.Add(t);
   }
  }
 }
 public class PopupMenuShowingEventArgs : EventArgs { public PopupMenuShowingEventArgs(SchedulerPopupMenu menu) { Menu = menu; } public SchedulerPopupMenu Menu { get; set; } }
 public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

 /// <summary>The calendar grid. Views: Day (DayView.DayCount days), WorkWeek (Mon–Fri of the Week view's days), Week (7 days from OptionsView.FirstDayOfWeek),
 /// Month (MonthView.WeekCount weeks from the week of the 1st); Timeline/Gantt are shown like Week.</summary>
 public class SchedulerControl : Control, ISupportInitialize {
  SchedulerStorage storage; SchedulerViewType activeViewType = SchedulerViewType.Day; DateTime anchor = DateTime.Today;
  TimeInterval selectedInterval; TimeInterval limitInterval = new TimeInterval(DateTime.MinValue, DateTime.MaxValue);
  int updateCount, initCount; bool selectionPending, visiblePending, layoutDirty = true; DateTime lastVisibleStart;
  readonly List<AppointmentViewInfo> aptInfos = new List<AppointmentViewInfo>();
  readonly List<(Rectangle Bounds, TimeInterval Interval)> cells = new List<(Rectangle, TimeInterval)>();
  readonly List<DayHeader> headers = new List<DayHeader>();
  Rectangle rulerBounds; DateTime? shiftAnchor; readonly ToolTip toolTip = new ToolTip(); Appointment toolTipApt;
  const int HeaderHeight = 22, RowHeight = 20, RulerWidth = 52, LineHeight = 18;

  public SchedulerControl() {
   SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
   BackColor = Color.White;
   Views = new SchedulerViewRepository(this);
   OptionsView.Changed += (s, e) => OnVisibleIntervalChanged();
   SelectedAppointments.Changed += (s, e) => { LayoutChanged(); RaiseSelectionChanged(); };
   selectedInterval = DefaultCellInterval(anchor);
   lastVisibleStart = VisibleInterval.Start;
  }
  public SchedulerControl(SchedulerStorage storage) : this() { Storage = storage; }

  public SchedulerViewType ActiveViewType {
   get => activeViewType;
   set { if (activeViewType == value) return; activeViewType = value; selectedInterval = DefaultCellInterval(selectedInterval?.Start.Date ?? anchor); OnVisibleIntervalChanged(true); RaiseSelectionChanged(); }
  }
  public SchedulerViewBase ActiveView => Views[activeViewType];
  public SchedulerAppearance Appearance { get; } = new SchedulerAppearance();
  public SchedulerOptionsBehavior OptionsBehavior { get; } = new SchedulerOptionsBehavior();
  public SchedulerOptionsCustomization OptionsCustomization { get; } = new SchedulerOptionsCustomization();
  public SchedulerOptionsView OptionsView { get; } = new SchedulerOptionsView();
  public SchedulerOptionsPrint OptionsPrint { get; } = new SchedulerOptionsPrint();
  public SchedulerPrintStyleCollection PrintStyles { get; } = new SchedulerPrintStyleCollection();
  public AppointmentBaseCollection SelectedAppointments { get; } = new AppointmentBaseCollection();
  public SchedulerViewRepository Views { get; }
  public ToolTipController ToolTipController { get; set; }
  /// <summary>
  /// MenuManager is ignored. Context menus are always shown as a plain WinForms ContextMenuStrip,
  /// whereas DevExpress uses the menu manager to render them with its own bar styles.
  /// </summary>
  public object MenuManager { get; set; }
  /// <summary>Selected time cells (start and end).</summary>
  public TimeInterval SelectedInterval { get => selectedInterval; set { selectedInterval = value ?? DefaultCellInterval(anchor); LayoutChanged(); RaiseSelectionChanged(); } }
  /// <summary>Navigation never leaves this interval.</summary>
  public TimeInterval LimitInterval { get => limitInterval; set { limitInterval = value ?? new TimeInterval(DateTime.MinValue, DateTime.MaxValue); Navigate(anchor); } }
  /// <summary>First visible day; setting it shows the period containing that day.</summary>
  public DateTime Start { get => VisibleInterval.Start; set => Navigate(value.Date); }
  public TimeInterval VisibleInterval { get { var d = VisibleDays(); return new TimeInterval(d[0], d[d.Count - 1].AddDays(1)); } }
  public SchedulerStorage Storage {
   get => storage;
   set { if (storage == value) return; if (storage != null) storage.AppointmentsChanged -= OnStorageChanged; storage = value; if (storage != null) storage.AppointmentsChanged += OnStorageChanged; SelectedAppointments.Clear(); LayoutChanged(); }
  }

  public event CustomDrawObjectEventHandler CustomDrawDayHeader;
  public event CustomDrawObjectEventHandler CustomDrawAppointment;
  /// <summary>Raised for every time cell; ObjectInfo is the cell's TimeInterval.</summary>
  public event CustomDrawObjectEventHandler CustomDrawTimeCell;
  public event AppointmentFormEventHandler EditAppointmentFormShowing;
  public event AppointmentDisplayTextEventHandler InitAppointmentDisplayText;
  public event AppointmentImagesEventHandler InitAppointmentImages;
  public event PopupMenuShowingEventHandler PopupMenuShowing;
  public event EventHandler SelectionChanged;
  public event EventHandler VisibleIntervalChanged;

  public void BeginInit() { initCount++; BeginUpdate(); }
  public void EndInit() { if (initCount > 0) initCount--; EndUpdate(); }
  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() {
   if (updateCount > 0) updateCount--;
   if (updateCount > 0) return;
   if (visiblePending) { visiblePending = false; VisibleIntervalChanged?.Invoke(this, EventArgs.Empty); }
   if (selectionPending) { selectionPending = false; SelectionChanged?.Invoke(this, EventArgs.Empty); }
   LayoutChanged();
  }

  // ---- navigation ----
  public void GoToToday() => GoToDate(DateTime.Today);
  public void GoToDate(DateTime date) { Navigate(date.Date); selectedInterval = DefaultCellInterval(date.Date); LayoutChanged(); RaiseSelectionChanged(); }
  public void GoToDate(DateTime date, SchedulerViewType viewType) { BeginUpdate(); try { ActiveViewType = viewType; GoToDate(date); } finally { EndUpdate(); } }
  public void NavigateBackward() => Shift(-1);
  public void NavigateForward() => Shift(1);
  void Shift(int sign) {
   DateTime target;
   switch (activeViewType) {
    case SchedulerViewType.Day: target = anchor.AddDays(sign * Views.DayView.DayCount); break;
    case SchedulerViewType.Month: target = anchor.AddDays(sign * 7 * Views.MonthView.WeekCount); break;
    default: target = anchor.AddDays(sign * 7); break;
   }
   Navigate(target);
   selectedInterval = DefaultCellInterval(VisibleDays()[0] > selectedInterval.Start || VisibleInterval.End <= selectedInterval.Start ? VisibleDays()[0] : selectedInterval.Start);
   LayoutChanged(); RaiseSelectionChanged();
  }
  public bool CanZoomIn => activeViewType == SchedulerViewType.Month ? Views.MonthView.WeekCount > 1 : IsDayView && ((DayView)ActiveView).TimeScale.TotalMinutes > 5;
  public bool CanZoomOut => activeViewType == SchedulerViewType.Month ? Views.MonthView.WeekCount < 6 : IsDayView && ((DayView)ActiveView).TimeScale.TotalMinutes < 60;
  public void ZoomIn() {
   if (activeViewType == SchedulerViewType.Month) Views.MonthView.WeekCount--;
   else if (IsDayView) { var v = (DayView)ActiveView; int[] steps = { 60, 30, 15, 10, 6, 5 }; int m = (int)v.TimeScale.TotalMinutes; v.TimeScale = TimeSpan.FromMinutes(steps.FirstOrDefault(s => s < m) == 0 ? 5 : steps.First(s => s < m)); }
  }
  public void ZoomOut() {
   if (activeViewType == SchedulerViewType.Month) Views.MonthView.WeekCount++;
   else if (IsDayView) { var v = (DayView)ActiveView; int[] steps = { 5, 6, 10, 15, 30, 60 }; int m = (int)v.TimeScale.TotalMinutes; v.TimeScale = TimeSpan.FromMinutes(steps.FirstOrDefault(s => s > m) == 0 ? 60 : steps.First(s => s > m)); }
  }
  bool IsDayView => activeViewType == SchedulerViewType.Day || activeViewType == SchedulerViewType.WorkWeek;

  void Navigate(DateTime date) {
   if (date < limitInterval.Start) date = limitInterval.Start.Date;
   if (limitInterval.End != DateTime.MaxValue && date >= limitInterval.End) date = limitInterval.End.AddDays(-1).Date;
   anchor = date.Date;
   OnVisibleIntervalChanged();
  }
  internal void OnVisibleIntervalChanged(bool force = false) {
   LayoutChanged();
   DateTime s = VisibleInterval.Start;
   if (!force && s == lastVisibleStart) return;
   lastVisibleStart = s;
   if (updateCount > 0) { visiblePending = true; return; }
   VisibleIntervalChanged?.Invoke(this, EventArgs.Empty);
  }
  void RaiseSelectionChanged() { if (updateCount > 0) { selectionPending = true; return; } SelectionChanged?.Invoke(this, EventArgs.Empty); }

  /// <summary>The days shown by the active view.</summary>
  internal List<DateTime> VisibleDays() {
   var days = new List<DateTime>();
   DayOfWeek first = OptionsView.ResolveFirstDay();
   DateTime WeekStart(DateTime d) => d.AddDays(-(((int)d.DayOfWeek - (int)first + 7) % 7));
   switch (activeViewType) {
    case SchedulerViewType.Day: for (int i = 0; i < Views.DayView.DayCount; i++) days.Add(anchor.AddDays(i)); break;
    case SchedulerViewType.WorkWeek: { DateTime s = WeekStart(anchor), mon = s.AddDays(((int)DayOfWeek.Monday - (int)s.DayOfWeek + 7) % 7); for (int i = 0; i < 5; i++) days.Add(mon.AddDays(i)); break; }
    case SchedulerViewType.Month: { DateTime s = WeekStart(anchor); for (int i = 0; i < 7 * Views.MonthView.WeekCount; i++) days.Add(s.AddDays(i)); break; }
    default: { DateTime s = WeekStart(anchor); for (int i = 0; i < 7; i++) days.Add(s.AddDays(i)); break; }
   }
   return days;
  }
  TimeInterval DefaultCellInterval(DateTime date) {
   date = date.Date;
   if (activeViewType == SchedulerViewType.Day || activeViewType == SchedulerViewType.WorkWeek) {
    var dv = (DayView)Views[activeViewType]; DateTime s = date + dv.TopRowTime; return new TimeInterval(s, s + dv.TimeScale);
   }
   return new TimeInterval(date, date.AddDays(1));
  }

  /// <summary>Appointments (occurrences included) in the visible interval.</summary>
  public AppointmentBaseCollection GetVisibleAppointments() => storage == null ? new AppointmentBaseCollection() : storage.GetAppointments(VisibleInterval);
  /// <summary>The appointments as last laid out (client coordinates).</summary>
  public AppointmentViewInfo[] GetAppointmentViewInfos() { EnsureLayout(); return aptInfos.ToArray(); }

  // ---- selection / commands ----
  internal void SelectSingleAppointment(Appointment apt) {
   BeginUpdate();
   try {
    // In DevExpress, SelectAppointment replaces the whole selection, and AddAppointmentSelection
    // is the call that adds to it. This stub keeps the other selected appointments in both cases,
    // so a caller that expects a single selection must clear SelectedAppointments first.
    if (apt == null) return;
    if (!VisibleInterval.IntersectsWith(apt.Start, apt.End)) Navigate(apt.Start.Date);
    // the other selected appointments stay selected; an occurrence takes the place of its selected pattern
    if (apt.RecurrencePattern != null) SelectedAppointments.Remove(apt.RecurrencePattern);
    if (!SelectedAppointments.Contains(apt)) SelectedAppointments.Insert(0, apt);
   } finally { EndUpdate(); }
  }
  /// <summary>Starts a new appointment in the selected interval and shows the edit form (EditAppointmentFormShowing first).</summary>
  public void CreateNewAppointment() => CreateNewAppointment(false, false);
  void CreateNewAppointment(bool allDay, bool recurring) {
   Appointment apt = storage != null ? storage.CreateAppointment(recurring ? AppointmentType.Pattern : AppointmentType.Normal) : new Appointment(recurring ? AppointmentType.Pattern : AppointmentType.Normal);
   TimeInterval iv = selectedInterval ?? DefaultCellInterval(anchor);
   bool wholeDays = iv.Start.TimeOfDay == TimeSpan.Zero && iv.End.TimeOfDay == TimeSpan.Zero && iv.End > iv.Start;
   apt.Start = iv.Start; apt.End = iv.End; apt.AllDay = allDay || (wholeDays && !IsDayView);
   if (recurring) { var ri = apt.RecurrenceInfo; ri.Start = apt.Start; ri.Type = RecurrenceType.Weekly; ri.WeekDays = (WeekDays)(1 << (int)apt.Start.DayOfWeek); ri.Periodicity = 1; }
   ShowEditAppointmentForm(apt, true);
  }
  /// <summary>Raises EditAppointmentFormShowing; when no handler sets Handled, shows a small built-in editor.</summary>
  public DialogResult ShowEditAppointmentForm(Appointment apt, bool isNew = false) {
   var e = new AppointmentFormEventArgs(apt);
   EditAppointmentFormShowing?.Invoke(this, e);
   if (e.Handled) return e.DialogResult;
   using (var f = new AppointmentEditForm(apt)) {
    DialogResult r = f.ShowDialog(FindForm());
    if (r == DialogResult.OK && isNew && storage != null) storage.Appointments.Add(apt);
    return r;
   }
  }
  void DeleteSelected() {
   if (storage == null) return;
   storage.BeginUpdate();
   // Deleting an occurrence here always removes its whole series, and
   // OptionsBehavior.RecurrentAppointmentDeleteAction is not read. DevExpress, with the default
   // Ask, first asks whether to delete only the occurrence or the entire series.
   try { foreach (var a in SelectedAppointments.ToArray()) storage.Appointments.Remove(a.IsOccurrence ? a.RecurrencePattern : a); } finally { storage.EndUpdate(); }
   SelectedAppointments.Clear();
  }

  // ---- layout persistence ----
  public void SaveLayoutToXml(string xmlFile) { using (var s = System.IO.File.Create(xmlFile)) SaveLayoutToStream(s); }
  public void RestoreLayoutFromXml(string xmlFile) { using (var s = System.IO.File.OpenRead(xmlFile)) RestoreLayoutFromStream(s); }
  /// <summary>
  /// Only the active view, the day and work-week time scale and top row, the day count and the
  /// month settings are written. This is a small format of its own, not the full layout XML that
  /// DevExpress saves, so files from one cannot be read by the other.
  /// </summary>
  public void SaveLayoutToStream(System.IO.Stream stream) {
   var x = new XElement("SchedulerLayout", new XAttribute("ActiveViewType", activeViewType),
    new XElement("DayView", new XAttribute("TimeScale", Views.DayView.TimeScale), new XAttribute("TopRowTime", Views.DayView.TopRowTime), new XAttribute("DayCount", Views.DayView.DayCount)),
    new XElement("WorkWeekView", new XAttribute("TimeScale", Views.WorkWeekView.TimeScale), new XAttribute("TopRowTime", Views.WorkWeekView.TopRowTime)),
    new XElement("MonthView", new XAttribute("WeekCount", Views.MonthView.WeekCount), new XAttribute("CompressWeekend", Views.MonthView.CompressWeekend)));
   var w = System.Xml.XmlWriter.Create(stream, new System.Xml.XmlWriterSettings { Indent = true, CloseOutput = false });
   x.WriteTo(w); w.Flush();
  }
  /// <summary>Reads what SaveLayoutToStream wrote; anything else throws (callers fall back to defaults).</summary>
  public void RestoreLayoutFromStream(System.IO.Stream stream) {
   var x = XElement.Load(stream);
   if (x.Name != "SchedulerLayout") throw new FormatException("Not a scheduler layout: " + x.Name);
   BeginUpdate();
   try {
    ActiveViewType = (SchedulerViewType)Enum.Parse(typeof(SchedulerViewType), (string)x.Attribute("ActiveViewType"));
    void ReadDay(DayView v, XElement e) { if (e == null) return; if (e.Attribute("TimeScale") != null) v.TimeScale = (TimeSpan)e.Attribute("TimeScale"); if (e.Attribute("TopRowTime") != null) v.TopRowTime = (TimeSpan)e.Attribute("TopRowTime"); if (e.Attribute("DayCount") != null) v.DayCount = (int)e.Attribute("DayCount"); }
    ReadDay(Views.DayView, x.Element("DayView")); ReadDay(Views.WorkWeekView, x.Element("WorkWeekView"));
    var m = x.Element("MonthView"); if (m != null) { if (m.Attribute("WeekCount") != null) Views.MonthView.WeekCount = (int)m.Attribute("WeekCount"); if (m.Attribute("CompressWeekend") != null) Views.MonthView.CompressWeekend = (bool)m.Attribute("CompressWeekend"); }
   } finally { EndUpdate(); }
  }

  // ---- layout ----
  void OnStorageChanged(object sender, EventArgs e) {
   if (storage != null) foreach (var a in SelectedAppointments.ToArray()) { var b = a.IsOccurrence ? a.RecurrencePattern : a; if (b != null && !storage.Appointments.Contains(b)) SelectedAppointments.Remove(a); }
   LayoutChanged();
  }
  internal void LayoutChanged() { layoutDirty = true; if (updateCount == 0 && IsHandleCreated) Invalidate(); }
  protected override void OnResize(EventArgs e) { base.OnResize(e); layoutDirty = true; }
  void EnsureLayout() { if (layoutDirty) { CalcLayout(); layoutDirty = false; } }

  string DisplayText(Appointment a, SchedulerViewBase view) {
   string text = a.Subject ?? "";
   bool showTime = !IsDayView && !a.AllDay && view.AppointmentDisplayOptions.StartTimeVisibility != AppointmentTimeVisibility.Never;
   if (showTime) text = a.Start.ToString("t") + " " + text;
   var e = new AppointmentDisplayTextEventArgs(a, text) { Description = a.Description };
   InitAppointmentDisplayText?.Invoke(this, e);
   return e.Text ?? "";
  }
  Image[] Images(Appointment a) {
   var e = new AppointmentImagesEventArgs(a);
   InitAppointmentImages?.Invoke(this, e);
   return e.ImageInfoList.Cast<AppointmentImageInfo>().Where(i => i?.Image != null).Select(i => i.Image).ToArray();
  }
  AppointmentViewInfo MakeInfo(Appointment a, Rectangle r, SchedulerViewBase view) =>
   new AppointmentViewInfo(a, r) { DisplayText = DisplayText(a, view), Images = Images(a), Selected = SelectedAppointments.Contains(a) };

  void CalcLayout() {
   aptInfos.Clear(); cells.Clear(); headers.Clear(); rulerBounds = Rectangle.Empty;
   List<DateTime> days = VisibleDays();
   var apts = GetVisibleAppointments().ToArray();
   var view = ActiveView;
   int w = Math.Max(1, ClientSize.Width), h = Math.Max(1, ClientSize.Height);
   if (IsDayView) {
    var dv = (DayView)view;
    int n = days.Count, colW = Math.Max(1, (w - RulerWidth) / n);
    var allDay = apts.Where(a => a.AllDay || a.Duration >= TimeSpan.FromDays(1)).ToList();
    var timed = apts.Except(allDay).ToList();
    // all-day area: lanes of bars spanning the days they cover
    var lanes = new List<List<(int, int)>>(); var placed = new List<(Appointment, int, int, int)>();
    foreach (var a in allDay) {
     int c0 = Math.Max(0, (int)(a.Start.Date - days[0]).TotalDays), c1 = Math.Min(n - 1, (int)((a.End > a.Start ? a.End.AddTicks(-1) : a.Start).Date - days[0]).TotalDays);
     int lane = 0; while (lane < lanes.Count && lanes[lane].Any(s => !(c1 < s.Item1 || c0 > s.Item2))) lane++;
     if (lane == lanes.Count) lanes.Add(new List<(int, int)>()); lanes[lane].Add((c0, c1)); placed.Add((a, c0, c1, lane));
    }
    int allDayH = Math.Max(LineHeight + 6, lanes.Count * LineHeight + 6);
    for (int i = 0; i < n; i++) {
     headers.Add(new DayHeader(days[i], new Rectangle(RulerWidth + i * colW, 0, colW, HeaderHeight), Appearance.Clone()) { Caption = days[i].ToString(n == 1 ? "D" : "ddd d MMM") });
     cells.Add((new Rectangle(RulerWidth + i * colW, HeaderHeight, colW, allDayH), new TimeInterval(days[i], days[i].AddDays(1))));
    }
    foreach (var p in placed) aptInfos.Add(MakeInfo(p.Item1, new Rectangle(RulerWidth + p.Item2 * colW + 2, HeaderHeight + 3 + p.Item4 * LineHeight, (p.Item3 - p.Item2 + 1) * colW - 4, LineHeight - 2), view));
    int top = HeaderHeight + allDayH;
    rulerBounds = new Rectangle(0, top, RulerWidth, h - top);
    double minutesPerRow = dv.TimeScale.TotalMinutes; TimeSpan first = dv.TopRowTime;
    int rows = Math.Max(1, Math.Min((int)Math.Ceiling((1440 - first.TotalMinutes) / minutesPerRow), (h - top) / RowHeight + 1));
    for (int i = 0; i < n; i++)
     for (int r = 0; r < rows; r++) { DateTime s = days[i] + first + TimeSpan.FromMinutes(r * minutesPerRow); cells.Add((new Rectangle(RulerWidth + i * colW, top + r * RowHeight, colW, RowHeight), new TimeInterval(s, s + dv.TimeScale))); }
    for (int i = 0; i < n; i++) {
     DateTime d0 = days[i] + first, d1 = days[i].AddDays(1);
     var dayApts = timed.Where(a => a.Start < d1 && (a.End > d0 || (a.Duration == TimeSpan.Zero && a.Start >= d0))).OrderBy(a => a.Start).ToList();
     var laneEnds = new List<DateTime>(); var laneOf = new Dictionary<Appointment, int>();
     foreach (var a in dayApts) { DateTime e = a.End > a.Start ? a.End : a.Start.AddMinutes(minutesPerRow); int l = laneEnds.FindIndex(x => x <= a.Start); if (l < 0) { laneEnds.Add(e); l = laneEnds.Count - 1; } else laneEnds[l] = e; laneOf[a] = l; }
     int laneCount = Math.Max(1, laneEnds.Count), laneW = Math.Max(1, (colW - 8) / laneCount);
     foreach (var a in dayApts) {
      DateTime s = a.Start < d0 ? d0 : a.Start; DateTime e = a.End > d1 ? d1 : (a.End > s ? a.End : s.AddMinutes(minutesPerRow));
      int y0 = top + (int)((s - d0).TotalMinutes / minutesPerRow * RowHeight), y1 = top + (int)Math.Ceiling((e - d0).TotalMinutes / minutesPerRow * RowHeight);
      aptInfos.Add(MakeInfo(a, new Rectangle(RulerWidth + i * colW + 4 + laneOf[a] * laneW, y0 + 1, laneW - 2, Math.Max(RowHeight - 2, y1 - y0 - 2)), view));
     }
    }
   } else {
    int weeks = activeViewType == SchedulerViewType.Month ? Views.MonthView.WeekCount : 1;
    int colW = Math.Max(1, w / 7), rowH = Math.Max(HeaderHeight + LineHeight, h / weeks);
    for (int i = 0; i < days.Count; i++) {
     int col = i % 7, row = i / 7; var cell = new Rectangle(col * colW, row * rowH, colW, rowH);
     string cap = activeViewType == SchedulerViewType.Month ? (days[i].Day == 1 || i == 0 ? days[i].ToString("d MMM") : days[i].Day.ToString()) : days[i].ToString("dddd d MMMM");
     headers.Add(new DayHeader(days[i], new Rectangle(cell.X, cell.Y, colW, HeaderHeight), Appearance.Clone()) { Caption = cap });
     cells.Add((new Rectangle(cell.X, cell.Y + HeaderHeight, colW, rowH - HeaderHeight), new TimeInterval(days[i], days[i].AddDays(1))));
     var dayApts = apts.Where(a => new TimeInterval(days[i], days[i].AddDays(1)).IntersectsWith(a.Start, a.End)).OrderBy(a => !a.AllDay).ThenBy(a => a.Start).ToList();
     for (int k = 0; k < dayApts.Count; k++) aptInfos.Add(MakeInfo(dayApts[k], new Rectangle(cell.X + 2, cell.Y + HeaderHeight + 2 + k * LineHeight, colW - 4, LineHeight - 2), view));
    }
   }
  }

  // ---- painting ----
  protected override void OnPaint(PaintEventArgs pe) {
   base.OnPaint(pe);
   EnsureLayout();
   DrawTo(pe.Graphics);
  }
  /// <summary>Paints the current layout (also used to render the control into a bitmap).</summary>
  public void DrawTo(Graphics g) {
   EnsureLayout();
   Font font = Font; bool enabled = Enabled;
   using (var gridPen = new Pen(Color.FromArgb(210, 210, 210)))
   using (var hourPen = new Pen(Color.FromArgb(160, 160, 160)))
   using (var selBrush = new SolidBrush(enabled ? Appearance.Selection.BackColor : Color.LightGray))
   using (var workBrush = new SolidBrush(Color.FromArgb(255, 252, 235))) {
    g.Clear(enabled ? BackColor : SystemColors.Control);
    foreach (var c in cells) {
     void DefaultCell() {
      bool sel = selectedInterval != null && c.Interval.Start >= selectedInterval.Start && c.Interval.End <= selectedInterval.End && selectedInterval.Duration > TimeSpan.Zero;
      if (sel && (Focused || !OptionsView.HideSelection)) g.FillRectangle(selBrush, c.Bounds);
      else if (IsDayView && c.Interval.Duration < TimeSpan.FromDays(1) && c.Interval.Start.Hour >= 8 && c.Interval.Start.Hour < 17 && c.Interval.Start.DayOfWeek != DayOfWeek.Saturday && c.Interval.Start.DayOfWeek != DayOfWeek.Sunday) g.FillRectangle(workBrush, c.Bounds);
      g.DrawRectangle(c.Interval.Start.Minute == 0 ? hourPen : gridPen, c.Bounds);
     }
     if (CustomDrawTimeCell == null) { DefaultCell(); continue; }
     var ce = new CustomDrawObjectEventArgs(c.Interval, c.Bounds, g, DefaultCell);
     CustomDrawTimeCell(this, ce);
     if (!ce.Handled) DefaultCell();
    }
    if (!rulerBounds.IsEmpty) {
     g.FillRectangle(SystemBrushes.Control, rulerBounds);
     foreach (var c in cells.Where(c => c.Interval.Duration < TimeSpan.FromDays(1) && c.Interval.Start.Minute == 0 && c.Bounds.X == cells.Where(x => x.Interval.Duration < TimeSpan.FromDays(1)).Min(x => x.Bounds.X)))
      TextRenderer.DrawText(g, c.Interval.Start.ToString("t"), font, new Rectangle(0, c.Bounds.Y, RulerWidth - 4, RowHeight), SystemColors.ControlText, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
     g.DrawRectangle(hourPen, rulerBounds);
    }
    foreach (var hd in headers) DrawHeader(g, hd);
    var labels = storage?.Appointments.Labels;
    foreach (var ai in aptInfos) DrawAppointment(g, ai, labels);
   }
  }
  void DrawHeader(Graphics g, DayHeader hd) {
   void Default() {
    bool today = hd.Interval.Start == DateTime.Today;
    AppearanceObject ap = today ? hd.Appearance.AlternateHeaderCaption : hd.Appearance.HeaderCaption;
    using (var b = new SolidBrush(ap.BackColor.IsEmpty ? SystemColors.Control : ap.BackColor)) g.FillRectangle(b, hd.Bounds);
    g.DrawRectangle(SystemPens.ControlDark, hd.Bounds);
    TextRenderer.DrawText(g, hd.Caption ?? hd.Interval.Start.ToShortDateString(), ap.Font ?? Font, hd.Bounds, ap.ForeColor.IsEmpty ? SystemColors.ControlText : ap.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
   }
   var e = new CustomDrawObjectEventArgs(hd, hd.Bounds, g, Default);
   CustomDrawDayHeader?.Invoke(this, e);
   if (!e.Handled) Default();
  }
  void DrawAppointment(Graphics g, AppointmentViewInfo ai, AppointmentLabelCollection labels) {
   void Default() {
    Color back = labels != null ? labels.ColorOf(ai.Appointment.LabelId) : Color.White;
    using (var b = new SolidBrush(back)) g.FillRectangle(b, ai.Bounds);
    using (var p = new Pen(ai.Selected ? Color.FromArgb(0, 60, 160) : Color.Gray, ai.Selected ? 2 : 1)) g.DrawRectangle(p, ai.Bounds);
    int x = ai.Bounds.X + 2;
    foreach (var img in ai.Images) { g.DrawImage(img, x, ai.Bounds.Y + Math.Max(0, (Math.Min(ai.Bounds.Height, LineHeight) - 16) / 2), 16, 16); x += 18; }
    if (ai.Appointment.IsRecurring) { TextRenderer.DrawText(g, "\u21BB", Font, new Point(x, ai.Bounds.Y), Color.DimGray); x += 12; }
    var tr = new Rectangle(x, ai.Bounds.Y, Math.Max(0, ai.Bounds.Right - x - 2), ai.Bounds.Height);
    TextRenderer.DrawText(g, ai.DisplayText, Font, tr, Enabled ? Color.Black : Color.DimGray, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | (ai.Bounds.Height <= LineHeight ? TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine : 0));
   }
   var e = new CustomDrawObjectEventArgs(ai, ai.Bounds, g, Default);
   CustomDrawAppointment?.Invoke(this, e);
   if (!e.Handled) Default();
  }

  // ---- mouse / keyboard ----
  internal AppointmentViewInfo AppointmentAt(Point p) { EnsureLayout(); for (int i = aptInfos.Count - 1; i >= 0; i--) if (aptInfos[i].Bounds.Contains(p)) return aptInfos[i]; return null; }
  internal TimeInterval CellAt(Point p) { EnsureLayout(); foreach (var c in cells) if (c.Bounds.Contains(p)) return c.Interval; foreach (var h in headers) if (h.Bounds.Contains(p)) return h.Interval; return null; }
  /// <summary>Selects what is at the point as a click would (Ctrl adds/removes appointments, Shift extends the cell selection).</summary>
  public void SelectAt(Point p, Keys modifiers = Keys.None) {
   var ai = AppointmentAt(p);
   BeginUpdate();
   try {
    if (ai != null) {
     if ((modifiers & Keys.Control) != 0) { if (SelectedAppointments.Contains(ai.Appointment)) SelectedAppointments.Remove(ai.Appointment); else SelectedAppointments.Add(ai.Appointment); }
     else if (!(SelectedAppointments.Count == 1 && SelectedAppointments[0] == ai.Appointment)) { SelectedAppointments.Clear(); SelectedAppointments.Add(ai.Appointment); }
     return;
    }
    var cell = CellAt(p);
    if (cell == null) return;
    if (SelectedAppointments.Count > 0) SelectedAppointments.Clear();
    if ((modifiers & Keys.Shift) != 0 && shiftAnchor.HasValue) {
     DateTime a = shiftAnchor.Value; SelectedInterval = cell.Start >= a ? new TimeInterval(a, cell.End) : new TimeInterval(cell.Start, a + (cell.End - cell.Start));
    } else { shiftAnchor = cell.Start; SelectedInterval = new TimeInterval(cell.Start, cell.End); }
   } finally { EndUpdate(); }
  }
  protected override void OnMouseDown(MouseEventArgs e) {
   base.OnMouseDown(e);
   if (!Enabled) return;
   Focus();
   if (e.Button == MouseButtons.Left) SelectAt(e.Location, ModifierKeys);
   else if (e.Button == MouseButtons.Right) {
    var ai = AppointmentAt(e.Location);
    if (OptionsBehavior.SelectOnRightClick && !(ai != null && SelectedAppointments.Contains(ai.Appointment))) SelectAt(e.Location);
    ShowPopupMenu(e.Location);
   }
  }
  protected override void OnMouseDoubleClick(MouseEventArgs e) {
   base.OnMouseDoubleClick(e);
   if (!Enabled || e.Button != MouseButtons.Left) return;
   var ai = AppointmentAt(e.Location);
   // A double-clicked occurrence opens in the editor as it is, and RecurrentAppointmentEditAction
   // is not read. DevExpress, with the default Ask, first asks whether to open that occurrence or
   // the whole series.
   if (ai != null) ShowEditAppointmentForm(ai.Appointment);
   else if (CellAt(e.Location) != null) CreateNewAppointment();
  }
  protected override void OnMouseWheel(MouseEventArgs e) {
   base.OnMouseWheel(e);
   if (IsDayView) { var v = (DayView)ActiveView; v.TopRowTime = v.TopRowTime + TimeSpan.FromTicks(v.TimeScale.Ticks * (e.Delta > 0 ? -2 : 2)); }
   else if (e.Delta > 0) NavigateBackward(); else NavigateForward();
  }
  protected override void OnMouseMove(MouseEventArgs e) {
   base.OnMouseMove(e);
   if (OptionsView.ToolTipVisibility == ToolTipVisibility.Never) return;
   var ai = AppointmentAt(e.Location);
   if (ai?.Appointment == toolTipApt) return;
   toolTipApt = ai?.Appointment;
   if (ai == null) { toolTip.Hide(this); return; }
   string title = ai.Appointment.AllDay ? ai.Appointment.Start.ToLongDateString() : ai.Appointment.Start.ToString("f"), text = ai.DisplayText;
   if (ToolTipController != null) {
    MemberWriter.Set(ToolTipController, "ActiveObject", ai);
    var args = new ToolTipControllerShowEventArgs { Title = title, ToolTip = text };
    try { if (MemberWriter.Raise(ToolTipController, "BeforeShow", ToolTipController, args)) { title = args.Title; text = args.ToolTip; } } catch { }
   }
   toolTip.ToolTipTitle = title ?? "";
   toolTip.Show(text ?? "", this, e.Location.X + 12, e.Location.Y + 16, 4000);
  }
  protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) == Keys.Left || (keyData & Keys.KeyCode) == Keys.Right || base.IsInputKey(keyData);
  /// <summary>
  /// Only Enter and Alt+Left/Right are handled. Delete does not remove the selected appointments,
  /// and plain arrow keys do not move the cell selection, unlike in the DevExpress scheduler.
  /// </summary>
  protected override void OnKeyDown(KeyEventArgs e) {
   base.OnKeyDown(e);
   if (e.KeyCode == Keys.Enter && SelectedAppointments.Count == 1) { ShowEditAppointmentForm(SelectedAppointments[0]); e.Handled = true; }
   else if (e.KeyCode == Keys.Left && e.Alt) NavigateBackward();
   else if (e.KeyCode == Keys.Right && e.Alt) NavigateForward();
  }
  protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
  protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
  protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

  // ---- context menus ----
  /// <summary>Builds the built-in menu for what is at the point (AppointmentMenu, RulerMenu or DefaultMenu) and raises PopupMenuShowing.</summary>
  public SchedulerPopupMenu CreatePopupMenu(Point p) {
   SchedulerPopupMenu menu;
   var ai = AppointmentAt(p);
   if (ai != null) {
    menu = new SchedulerPopupMenu(SchedulerMenuItemId.AppointmentMenu, "");
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.OpenAppointment, "&Open", (s, e) => { if (SelectedAppointments.Count > 0) ShowEditAppointmentForm(SelectedAppointments[0]); }));
    if (ai.Appointment.IsRecurring) menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.EditSeries, "Edit Series", (s, e) => { var pt = ai.Appointment.RecurrencePattern ?? ai.Appointment; ShowEditAppointmentForm(pt); }));
    // This item has no click handler, so choosing it does nothing here. In DevExpress it returns a
    // changed occurrence to the state its series defines.
    if (ai.Appointment.Type == AppointmentType.ChangedOccurrence) menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.RestoreOccurrence, "&Restore Default State", null));
    // The submenu stays empty, so it shows with no entries. DevExpress fills it with the available
    // statuses (such as Free, Busy and Out of Office) so the user can set the appointment's
    // status.
    var status = new SchedulerPopupMenu(SchedulerMenuItemId.StatusSubMenu, "&Show Time As");
    menu.Items.Add(status);
    var labelMenu = new SchedulerPopupMenu(SchedulerMenuItemId.LabelSubMenu, "&Label As");
    if (storage != null) for (int i = 0; i < storage.Appointments.Labels.Count; i++) { int idx = i; var l = storage.Appointments.Labels[i]; labelMenu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.LabelItem, l?.MenuCaption ?? l?.DisplayName ?? "", (s, e) => { foreach (var a in SelectedAppointments.ToArray()) (a.RecurrencePattern ?? a).LabelId = idx; })); }
    menu.Items.Add(labelMenu);
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.DeleteAppointment, "&Delete", (s, e) => DeleteSelected()) { Enabled = OptionsCustomization.AllowAppointmentDelete != UsedAppointmentType.None });
   } else {
    bool ruler = rulerBounds.Contains(p);
    menu = new SchedulerPopupMenu(ruler ? SchedulerMenuItemId.RulerMenu : SchedulerMenuItemId.DefaultMenu, "");
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.NewAppointment, "New App&ointment", (s, e) => CreateNewAppointment(false, false)));
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.NewAllDayEvent, "New All Day &Event", (s, e) => CreateNewAppointment(true, false)));
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.NewRecurringAppointment, "New Recurring &Appointment", (s, e) => CreateNewAppointment(false, true)));
    if (!ruler) {
     menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.GotoToday, "Go to &Today", (s, e) => GoToToday()));
     var views = new SchedulerPopupMenu(SchedulerMenuItemId.SwitchViewMenu, "Change View &To");
     views.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.SwitchToDayView, "&Day View", (s, e) => ActiveViewType = SchedulerViewType.Day));
     views.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.SwitchToWorkWeekView, "W&ork Week View", (s, e) => ActiveViewType = SchedulerViewType.WorkWeek));
     views.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.SwitchToWeekView, "&Week View", (s, e) => ActiveViewType = SchedulerViewType.Week));
     views.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.SwitchToMonthView, "&Month View", (s, e) => ActiveViewType = SchedulerViewType.Month));
     menu.Items.Add(views);
    }
    // This item is always hidden and has no click handler. There is no customization dialog behind
    // it in this stub.
    menu.Items.Add(new SchedulerMenuItem(SchedulerMenuItemId.CustomizeCurrentView, "Customize Current &View…", null) { Visible = false });
   }
   PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
   return menu;
  }
  void ShowPopupMenu(Point p) {
   var menu = CreatePopupMenu(p);
   var strip = menu.ToContextMenuStrip();
   if (strip.Items.Count == 0) { strip.Dispose(); return; }
   strip.Closed += (s, e) => BeginInvoke(new Action(strip.Dispose));
   strip.Show(this, p);
  }
  protected override void Dispose(bool disposing) { if (disposing) { Storage = null; toolTip.Dispose(); } base.Dispose(disposing); }
 }

 /// <summary>The editor shown for an appointment when no EditAppointmentFormShowing handler takes over.</summary>
 internal class AppointmentEditForm : Form {
  readonly Appointment apt; readonly TextBox subject = new TextBox(), description = new TextBox { Multiline = true, Height = 60 };
  readonly DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g" }, end = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g" };
  readonly CheckBox allDay = new CheckBox { Text = "All day" };
  public AppointmentEditForm(Appointment apt) {
   this.apt = apt; Text = "Appointment"; FormBorderStyle = FormBorderStyle.FixedDialog; MinimizeBox = MaximizeBox = false; StartPosition = FormStartPosition.CenterParent; ClientSize = new Size(360, 230);
   var t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
   void Row(string caption, Control c) { t.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }); c.Dock = DockStyle.Fill; t.Controls.Add(c); }
   Row("Subject:", subject); Row("Start:", start); Row("End:", end); Row("", allDay); Row("Description:", description);
   var ok = new Button { Text = "OK", DialogResult = DialogResult.OK }; var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
   var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 }; buttons.Controls.Add(cancel); buttons.Controls.Add(ok);
   Controls.Add(t); Controls.Add(buttons); AcceptButton = ok; CancelButton = cancel;
   subject.Text = apt.Subject; description.Text = apt.Description; allDay.Checked = apt.AllDay;
   start.Value = Clamp(apt.Start); end.Value = Clamp(apt.End);
  }
  static DateTime Clamp(DateTime d) => d < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : d > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : d;
  protected override void OnFormClosing(FormClosingEventArgs e) {
   base.OnFormClosing(e);
   if (DialogResult != DialogResult.OK) return;
   apt.BeginUpdate();
   try { apt.Subject = subject.Text; apt.Description = description.Text; apt.AllDay = allDay.Checked; apt.Start = start.Value; apt.End = end.Value < start.Value ? start.Value : end.Value; }
   finally { apt.EndUpdate(); }
  }
 }

 /// <summary>Month calendar bound to a SchedulerControl (a self-painted month grid: Mono's MonthCalendar draws no day
 /// numbers). Picking dates shows them in the scheduler, and the scheduler's visible days show as the selection. As many
 /// months as fit are shown, from StartDate. Dates with appointments are bold when BoldAppointmentDates is set; handlers of
 /// CustomDrawDayNumberCell can make further dates bold (Style.Font). SelectionEnd is exclusive (start + day count).</summary>
 public class DateNavigator : Control, ISupportInitialize {
  SchedulerControl scheduler; bool boldAppointmentDates = true, multiselect = true, showToday = true; int updateCount; bool syncing;
  DateTime selectionStart = DateTime.Today, selectionEnd = DateTime.Today.AddDays(1), startMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
  DateTime? dragAnchor; HashSet<DateTime> boldDates = new HashSet<DateTime>();
  const int CellW = 26, CellH = 18, MonthHeaderH = 22, WeekdayH = 17, TodayH = 24, Pad = 6;
  static int MonthW => 7 * CellW + 2 * Pad; static int MonthH => MonthHeaderH + WeekdayH + 6 * CellH + Pad;
  public DateNavigator() {
   SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
   BackColor = Color.White;
   Selection = new DevExpress.XtraEditors.Controls.DatesCollection(this);
   Size = new Size(MonthW, MonthH + TodayH);
  }
  public bool BoldAppointmentDates { get => boldAppointmentDates; set { boldAppointmentDates = value; UpdateBoldDates(); } }
  /// <summary>The selected date (the selection's start); setting it selects that single day and shows it.</summary>
  public DateTime DateTime { get => selectionStart; set { SetSelection(value); EnsureVisible(value); SelectionToScheduler(); EditDateModified?.Invoke(this, EventArgs.Empty); } }
  public DateTime? HotDate { get; set; }
  public bool Multiselect { get => multiselect; set { multiselect = value; if (!value) { selectionEnd = selectionStart.AddDays(1); Invalidate(); } } }
  public bool ShowTodayButton { get => showToday; set { showToday = value; Invalidate(); } }
  public SchedulerControl SchedulerControl {
   get => scheduler;
   set {
    if (scheduler == value) return;
    if (scheduler != null) { scheduler.VisibleIntervalChanged -= OnSchedulerChanged; scheduler.SelectionChanged -= OnSchedulerChanged; if (scheduler.Storage != null) scheduler.Storage.AppointmentsChanged -= OnStorageChanged; }
    scheduler = value;
    if (scheduler != null) { scheduler.VisibleIntervalChanged += OnSchedulerChanged; scheduler.SelectionChanged += OnSchedulerChanged; OnSchedulerChanged(scheduler, EventArgs.Empty); }
   }
  }
  public DateTime SelectionStart => selectionStart;
  public DateTime SelectionEnd => selectionEnd;
  /// <summary>First day of the first month shown.</summary>
  public DateTime StartDate => startMonth;
  public int MonthCount => Math.Max(1, Math.Max(1, ClientSize.Width / MonthW) * Math.Max(1, (ClientSize.Height - (showToday ? TodayH : 0)) / MonthH));
  public DevExpress.XtraEditors.Controls.DatesCollection Selection { get; }
  public event EventHandler EditDateModified;
  public event DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell;

  // ---- geometry ----
  int Columns => Math.Max(1, ClientSize.Width / MonthW);
  Rectangle MonthBounds(int i) { int c = Columns; return new Rectangle((i % c) * MonthW, (i / c) * MonthH, MonthW, MonthH); }
  Rectangle LeftArrow => new Rectangle(Pad, 2, 18, MonthHeaderH - 4);
  Rectangle RightArrow { get { var m = MonthBounds(Math.Min(MonthCount, Columns) - 1); return new Rectangle(m.Right - Pad - 18, 2, 18, MonthHeaderH - 4); } }
  Rectangle TodayButton => showToday ? new Rectangle(Pad, ClientSize.Height - TodayH + 2, Math.Min(ClientSize.Width, MonthW) - 2 * Pad, TodayH - 4) : Rectangle.Empty;
  DayOfWeek FirstDay => scheduler != null ? scheduler.OptionsView.ResolveFirstDay() : System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
  DateTime GridStart(DateTime month) => month.AddDays(-(((int)month.DayOfWeek - (int)FirstDay + 7) % 7));
  Rectangle DayBounds(int monthIndex, DateTime day) {
   var m = MonthBounds(monthIndex); int idx = (day - GridStart(startMonth.AddMonths(monthIndex))).Days;
   return new Rectangle(m.X + Pad + (idx % 7) * CellW, m.Y + MonthHeaderH + WeekdayH + (idx / 7) * CellH, CellW, CellH);
  }
  DateTime? DateAt(Point p) {
   for (int i = 0; i < MonthCount; i++) {
    DateTime month = startMonth.AddMonths(i);
    for (DateTime d = month; d.Month == month.Month; d = d.AddDays(1)) if (DayBounds(i, d).Contains(p)) return d;
   }
   return null;
  }
  void EnsureVisible(DateTime d) { d = d.Date; DateTime last = startMonth.AddMonths(MonthCount); if (d < startMonth || d >= last) { startMonth = new DateTime(d.Year, d.Month, 1); UpdateBoldDates(); } Invalidate(); }

  public DevExpress.XtraEditors.Calendar.CalendarHitInfo GetHitInfo(MouseEventArgs e) {
   var info = new DevExpress.XtraEditors.Calendar.CalendarHitInfo();
   var p = new Point(e.X, e.Y); DateTime hitDate = DateTime.MinValue; var type = DevExpress.XtraEditors.Calendar.CalendarHitInfoType.Unknown;
   if (LeftArrow.Contains(p)) type = DevExpress.XtraEditors.Calendar.CalendarHitInfoType.LeftArrow;
   else if (RightArrow.Contains(p)) type = DevExpress.XtraEditors.Calendar.CalendarHitInfoType.RightArrow;
   else { var d = DateAt(p); if (d.HasValue) hitDate = d.Value; }
   MemberWriter.Set(info, "HitDate", hitDate); MemberWriter.Set(info, "InfoType", type);
   return info;
  }
  /// <summary>Today button: selects today (and shows it in the bound scheduler).</summary>
  protected virtual void OnTodayButtonClick(object sender, EventArgs e) { SetSelection(DateTime.Today); EnsureVisible(DateTime.Today); SelectionToScheduler(); EditDateModified?.Invoke(this, EventArgs.Empty); }
  /// <summary>Sets the exclusive end of the selection; notify=true passes it on to the scheduler and raises EditDateModified.</summary>
  protected void UpdateSelectionEnd(DateTime selectionEnd, bool notify) {
   this.selectionEnd = selectionEnd.Date > selectionStart ? selectionEnd.Date : selectionStart.AddDays(1);
   Invalidate();
   if (notify && updateCount == 0) { SelectionToScheduler(); EditDateModified?.Invoke(this, EventArgs.Empty); } else if (notify) pendingNotify = true;
  }
  bool pendingNotify;
  /// <summary>Selects the single given day.</summary>
  protected void SetSelection(DateTime date) { selectionStart = date.Date; selectionEnd = selectionStart.AddDays(1); Invalidate(); }
  /// <summary>Shows the month of the given date first; the selection is kept.</summary>
  protected void ChangeStartDate(DateTime date) { startMonth = new DateTime(date.Year, date.Month, 1); UpdateBoldDates(); Invalidate(); }
  public void BeginUpdate() { updateCount++; }
  public void EndUpdate() {
   if (updateCount > 0) updateCount--;
   if (updateCount > 0) return;
   if (pendingNotify) { pendingNotify = false; SelectionToScheduler(); EditDateModified?.Invoke(this, EventArgs.Empty); }
   UpdateBoldDates(); Invalidate();
  }
  public void BeginInit() { BeginUpdate(); }
  public void EndInit() { EndUpdate(); }
  public override void Refresh() { UpdateBoldDates(); base.Refresh(); }
  protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateBoldDates(); }

  internal void OnSelectionCollectionChanged() {
   if (Selection.Count == 0) return;
   var dates = Selection.Dates; selectionStart = dates.Min().Date; selectionEnd = dates.Max().Date.AddDays(1); Invalidate();
  }
  void SelectionToScheduler() {
   if (scheduler == null || syncing) return;
   syncing = true;
   try {
    int days = Math.Max(1, (int)(selectionEnd - selectionStart).TotalDays);
    scheduler.BeginUpdate();
    try {
     if (days > 1 && days < 7 || (days > 7 && days <= 14)) { scheduler.Views.DayView.DayCount = days; scheduler.ActiveViewType = SchedulerViewType.Day; }
     else if (days == 7 && scheduler.ActiveViewType != SchedulerViewType.Week && scheduler.ActiveViewType != SchedulerViewType.WorkWeek) scheduler.ActiveViewType = SchedulerViewType.Week;
     else if (days > 14) scheduler.ActiveViewType = SchedulerViewType.Month;
     else if (scheduler.ActiveViewType == SchedulerViewType.Day && days == 1) scheduler.Views.DayView.DayCount = 1;
     scheduler.GoToDate(selectionStart);
    } finally { scheduler.EndUpdate(); }
   } finally { syncing = false; }
  }
  void OnSchedulerChanged(object sender, EventArgs e) {
   if (scheduler == null) return;
   if (!syncing) { var iv = scheduler.VisibleInterval; selectionStart = iv.Start; selectionEnd = multiselect ? iv.End : iv.Start.AddDays(1); EnsureVisible(iv.Start); }
   UpdateBoldDates();
  }
  void OnStorageChanged(object sender, EventArgs e) { UpdateBoldDates(); Invalidate(); }

  /// <summary>Dates drawn bold among the shown months: appointment days (BoldAppointmentDates) plus days a
  /// CustomDrawDayNumberCell handler made bold.</summary>
  public DateTime[] GetBoldDates() {
   DateTime s = startMonth, e = startMonth.AddMonths(MonthCount);
   var bold = new HashSet<DateTime>();
   if (boldAppointmentDates && scheduler?.Storage != null)
    foreach (Appointment a in scheduler.Storage.GetAppointments(s, e)) {
     DateTime last = a.End > a.Start ? a.End.AddTicks(-1).Date : a.Start.Date;
     for (DateTime d = a.Start.Date; d <= last; d = d.AddDays(1)) if (d >= s && d < e) bold.Add(d);
    }
   if (CustomDrawDayNumberCell != null)
    for (DateTime d = s; d < e; d = d.AddDays(1)) {
     var args = new DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventArgs();
     var style = new AppearanceObject { Font = bold.Contains(d) ? new Font(Font, FontStyle.Bold) : Font };
     MemberWriter.Set(args, "Date", d); MemberWriter.Set(args, "Style", style); MemberWriter.Set(args, "Cache", new DevExpress.Utils.Drawing.GraphicsCache());
     try { CustomDrawDayNumberCell(this, args); } catch { }
     if (style.Font != null && style.Font.Bold) bold.Add(d); else bold.Remove(d);
    }
   return bold.OrderBy(d => d).ToArray();
  }
  void UpdateBoldDates() {
   if (updateCount > 0) return;
   if (scheduler?.Storage != null) { scheduler.Storage.AppointmentsChanged -= OnStorageChanged; scheduler.Storage.AppointmentsChanged += OnStorageChanged; }
   try { boldDates = new HashSet<DateTime>(GetBoldDates()); } catch { }
   Invalidate();
  }

  protected override void OnPaint(PaintEventArgs e) {
   base.OnPaint(e);
   Graphics g = e.Graphics; bool en = Enabled;
   using (var bold = new Font(Font, FontStyle.Bold)) using (var selBrush = new SolidBrush(en ? Color.FromArgb(51, 153, 255) : Color.LightGray)) {
    var names = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
    for (int i = 0; i < MonthCount; i++) {
     var mb = MonthBounds(i); DateTime month = startMonth.AddMonths(i);
     var hb = new Rectangle(mb.X + 2, mb.Y + 1, mb.Width - 4, MonthHeaderH - 2);
     g.FillRectangle(SystemBrushes.Control, hb);
     TextRenderer.DrawText(g, month.ToString("MMMM yyyy"), bold, hb, en ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
     for (int k = 0; k < 7; k++) TextRenderer.DrawText(g, names[((int)FirstDay + k) % 7], Font, new Rectangle(mb.X + Pad + k * CellW, mb.Y + MonthHeaderH, CellW, WeekdayH), SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
     g.DrawLine(SystemPens.ControlDark, mb.X + Pad, mb.Y + MonthHeaderH + WeekdayH - 1, mb.X + Pad + 7 * CellW, mb.Y + MonthHeaderH + WeekdayH - 1);
     for (DateTime d = month; d.Month == month.Month; d = d.AddDays(1)) {
      var r = DayBounds(i, d);
      bool sel = d >= selectionStart && d < selectionEnd;
      if (sel) g.FillRectangle(selBrush, r);
      if (d == DateTime.Today) g.DrawRectangle(Pens.Firebrick, r.X, r.Y, r.Width - 1, r.Height - 1);
      TextRenderer.DrawText(g, d.Day.ToString(), boldDates.Contains(d) ? bold : Font, r, !en ? SystemColors.GrayText : sel ? Color.White : (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday) ? Color.Firebrick : SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
     }
    }
    DrawArrow(g, LeftArrow, true); DrawArrow(g, RightArrow, false);
    if (showToday) { var tb = TodayButton; ButtonRenderer.DrawButton(g, tb, System.Windows.Forms.VisualStyles.PushButtonState.Normal); TextRenderer.DrawText(g, "Today: " + DateTime.Today.ToShortDateString(), Font, tb, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter); }
   }
  }
  static void DrawArrow(Graphics g, Rectangle r, bool left) {
   int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
   var pts = left ? new[] { new Point(cx - 3, cy), new Point(cx + 2, cy - 5), new Point(cx + 2, cy + 5) } : new[] { new Point(cx + 3, cy), new Point(cx - 2, cy - 5), new Point(cx - 2, cy + 5) };
   g.FillPolygon(SystemBrushes.ControlText, pts);
  }
  protected override void OnMouseDown(MouseEventArgs e) {
   base.OnMouseDown(e);
   if (!Enabled || e.Button != MouseButtons.Left) return;
   Focus();
   if (LeftArrow.Contains(e.Location)) { ChangeStartDate(startMonth.AddMonths(-1)); return; }
   if (RightArrow.Contains(e.Location)) { ChangeStartDate(startMonth.AddMonths(1)); return; }
   if (TodayButton.Contains(e.Location)) { OnTodayButtonClick(this, EventArgs.Empty); return; }
   var d = DateAt(e.Location);
   if (d.HasValue) { dragAnchor = d; if ((ModifierKeys & Keys.Shift) != 0 && multiselect) { var a = selectionStart; selectionStart = d < a ? d.Value : a; selectionEnd = (d < a ? a : d.Value).AddDays(1); } else SetSelection(d.Value); Invalidate(); }
  }
  protected override void OnMouseMove(MouseEventArgs e) {
   base.OnMouseMove(e);
   if (!dragAnchor.HasValue || e.Button != MouseButtons.Left || !multiselect) return;
   var d = DateAt(e.Location); if (!d.HasValue) return;
   DateTime a = dragAnchor.Value; selectionStart = d < a ? d.Value : a; selectionEnd = (d < a ? a : d.Value).AddDays(1); Invalidate();
  }
  protected override void OnMouseUp(MouseEventArgs e) {
   base.OnMouseUp(e);
   if (!dragAnchor.HasValue) return;
   dragAnchor = null; SelectionToScheduler(); EditDateModified?.Invoke(this, EventArgs.Empty);
  }
  protected override bool IsInputKey(Keys keyData) { var k = keyData & Keys.KeyCode; return k == Keys.Left || k == Keys.Right || k == Keys.Up || k == Keys.Down || base.IsInputKey(keyData); }
  protected override void OnKeyDown(KeyEventArgs e) {
   base.OnKeyDown(e);
   int delta = e.KeyCode == Keys.Left ? -1 : e.KeyCode == Keys.Right ? 1 : e.KeyCode == Keys.Up ? -7 : e.KeyCode == Keys.Down ? 7 : 0;
   if (delta != 0) { DateTime = selectionStart.AddDays(delta); e.Handled = true; }
  }
  protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
 }
}

namespace DevExpress.XtraEditors.Controls {
 /// <summary>The navigator's selected dates (Clear/Add change the navigator's selection).</summary>
 public class DatesCollection : CollectionBase {
  readonly DevExpress.XtraScheduler.DateNavigator owner;
  public DatesCollection() {}
  internal DatesCollection(DevExpress.XtraScheduler.DateNavigator owner) { this.owner = owner; }
  public void Add(DateTime d) { List.Add(d.Date); }
  public DateTime this[int index] => (DateTime)List[index];
  internal DateTime[] Dates => InnerList.Cast<DateTime>().ToArray();
  protected override void OnInsertComplete(int index, object value) { owner?.OnSelectionCollectionChanged(); }
 }
}

namespace DevExpress.XtraScheduler.UI {
 /// <summary>Connects the scheduler ribbon items to a SchedulerControl: clicking one runs its command on Control.</summary>
 public class SchedulerBarController : Component, ISupportInitialize {
  SchedulerControl control; readonly HashSet<DevExpress.XtraBars.BarItem> bound = new HashSet<DevExpress.XtraBars.BarItem>();
  public SchedulerBarController() {}
  public SchedulerBarController(IContainer container) : this() { container?.Add(this); }
  public System.Collections.Generic.List<DevExpress.XtraBars.BarItem> BarItems { get; } = new System.Collections.Generic.List<DevExpress.XtraBars.BarItem>();
  public SchedulerControl Control { get => control; set { control = value; Bind(); } }
  public void BeginInit() {}
  public void EndInit() { Bind(); }
  /// <summary>Subscribes to ItemClick of every item in BarItems not yet bound.</summary>
  public void Bind() { foreach (var item in BarItems) if (item != null && bound.Add(item)) item.ItemClick += OnItemClick; }
  void OnItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) { Execute(sender as DevExpress.XtraBars.BarItem ?? e?.Item); }
  /// <summary>Runs the command of a scheduler item on Control (what a click on it does).</summary>
  public void Execute(DevExpress.XtraBars.BarItem item) {
   var c = control; if (c == null || item == null) return;
   switch (item) {
    case NavigateViewBackwardItem _: c.NavigateBackward(); break;
    case NavigateViewForwardItem _: c.NavigateForward(); break;
    case GotoTodayItem _: c.GoToToday(); break;
    case ViewZoomInItem _: c.ZoomIn(); break;
    case ViewZoomOutItem _: c.ZoomOut(); break;
    case SwitchToDayViewItem _: c.ActiveViewType = SchedulerViewType.Day; break;
    case SwitchToWorkWeekViewItem _: c.ActiveViewType = SchedulerViewType.WorkWeek; break;
    case SwitchToWeekViewItem _: c.ActiveViewType = SchedulerViewType.Week; break;
    case SwitchToMonthViewItem _: c.ActiveViewType = SchedulerViewType.Month; break;
   }
  }
  protected override void Dispose(bool disposing) { if (disposing) foreach (var i in bound) i.ItemClick -= OnItemClick; bound.Clear(); base.Dispose(disposing); }
 }
 public class AppointmentLabelEdit : DevExpress.XtraEditors.ImageComboBoxEdit { }
 public class ViewSelectorRibbonPage : DevExpress.XtraBars.Ribbon.RibbonPage {} public class NavigatorRibbonPageGroup : DevExpress.XtraBars.Ribbon.RibbonPageGroup {}
 public class NavigateViewBackwardItem : DevExpress.XtraBars.BarButtonItem { public NavigateViewBackwardItem() { Caption = "Backward"; } }
 public class NavigateViewForwardItem : DevExpress.XtraBars.BarButtonItem { public NavigateViewForwardItem() { Caption = "Forward"; } }
 public class GotoTodayItem : DevExpress.XtraBars.BarButtonItem { public GotoTodayItem() { Caption = "Today"; } }
 public class ViewZoomInItem : DevExpress.XtraBars.BarButtonItem { public ViewZoomInItem() { Caption = "Zoom In"; } }
 public class ViewZoomOutItem : DevExpress.XtraBars.BarButtonItem { public ViewZoomOutItem() { Caption = "Zoom Out"; } }
 public class SwitchToDayViewItem : DevExpress.XtraBars.BarButtonItem { public SwitchToDayViewItem() { Caption = "Day"; } }
 public class SwitchToWorkWeekViewItem : DevExpress.XtraBars.BarButtonItem { public SwitchToWorkWeekViewItem() { Caption = "Work Week"; } }
 public class SwitchToWeekViewItem : DevExpress.XtraBars.BarButtonItem { public SwitchToWeekViewItem() { Caption = "Week"; } }
 public class SwitchToMonthViewItem : DevExpress.XtraBars.BarButtonItem { public SwitchToMonthViewItem() { Caption = "Month"; } }
}
namespace DevExpress.XtraEditors.Calendar { public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e); }
