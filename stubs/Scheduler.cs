using System; using System.ComponentModel; using System.Windows.Forms; using System.Drawing; using System.Collections; using System.Collections.Generic;
using DevExpress.Utils; using DevExpress.XtraScheduler.Printing;
namespace DevExpress.Utils { public class DXCollectionBase<T> : CollectionBase, IEnumerable<T> { public int Add(T item) => 0; public void Remove(T item) {} public int IndexOf(T item) => -1; public T this[int index] => default(T); public void AddRange(ICollection collection) {} public new IEnumerator<T> GetEnumerator() => null; public void BeginUpdate() {} public void EndUpdate() {} } }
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
 public class TimeInterval { public DateTime Start { get; set; } public DateTime End { get; set; } public TimeSpan Duration { get; set; } }
 public class RecurrenceInfo { public bool AllDay { get; set; } public int DayNumber { get; set; } public TimeSpan Duration { get; set; } public int Month { get; set; } public int Periodicity { get; set; } public RecurrenceRange Range { get; set; } public DateTime Start { get; set; } public RecurrenceType Type { get; set; } public WeekDays WeekDays { get; set; } public WeekOfMonth WeekOfMonth { get; set; } public void BeginUpdate() {} public void EndUpdate() {} }
 public class Appointment {
  public Appointment() {} public Appointment(AppointmentType type) {} public Appointment(DateTime start, TimeSpan duration, string subject) {} public Appointment(AppointmentType type, DateTime start, TimeSpan duration, string subject) {} public Appointment(AppointmentType type, DateTime start, TimeSpan duration, string subject, object id) {} public Appointment(AppointmentType type, DateTime start, DateTime end, string subject) {} public Appointment(AppointmentType type, DateTime start, TimeSpan duration) {} public Appointment(AppointmentType type, DateTime start, DateTime end) {} public Appointment(DateTime start, DateTime end, string subject) {} public Appointment(DateTime start, DateTime end) {} public Appointment(DateTime start, TimeSpan duration) {}
  public bool AllDay { get; set; } public string Description { get; set; } public string Subject { get; set; } public DateTime Start { get; set; } public DateTime End { get; set; } public TimeSpan Duration { get; set; } public int LabelId { get; set; } public AppointmentType Type { get; } public RecurrenceInfo RecurrenceInfo { get; }
  public bool IsRecurring { get; } public bool IsOccurrence { get; } public bool IsBase { get; } public Appointment RecurrencePattern { get; } public Appointment GetOccurrence(int recurrenceIndex) => null;
  public void BeginUpdate() {} public void EndUpdate() {} protected virtual void Assign(Appointment src) {}
 }
 public class AppointmentBaseCollection : DXCollectionBase<Appointment> { }
 public class AppointmentCollection : AppointmentBaseCollection { }
 public class AppointmentLabelBase { public Color Color { get; set; } public string DisplayName { get; set; } public string MenuCaption { get; set; } }
 public class AppointmentLabel : AppointmentLabelBase { public AppointmentLabel() {} public AppointmentLabel(string displayName) {} public AppointmentLabel(string displayName, string menuCaption) {} public AppointmentLabel(Color color, string displayName) {} public AppointmentLabel(Color color, string displayName, string menuCaption) {} }
 public class AppointmentLabelCollection : DXCollectionBase<AppointmentLabelBase> { public new AppointmentLabel this[int index] => null; public void LoadDefaults() {} }
 public interface IAppointmentFactory { Appointment CreateAppointment(AppointmentType type); }
 public class AppointmentStorage { public AppointmentCollection Items { get; } public AppointmentLabelCollection Labels { get; } public void Clear() {} public int Add(Appointment apt) => 0; public void Remove(Appointment apt) {} }
 public class SchedulerStorage : Component { public SchedulerStorage() {} public SchedulerStorage(IContainer container) {} public AppointmentStorage Appointments { get; } public Appointment CreateAppointment(AppointmentType type) => null; public void SetAppointmentFactory(IAppointmentFactory factory) {} public void BeginUpdate() {} public void EndUpdate() {} public void ImportFromICalendar(string path) {} public void ImportFromICalendar(System.IO.Stream stream) {} }
 public class AppearanceCollectionBase { public AppearanceObject AlternateHeaderCaption { get; } public AppearanceObject HeaderCaption { get; } public AppearanceObject Selection { get; } }
 public class SchedulerAppearance : AppearanceCollectionBase { }
 public class SchedulerOptionsBehavior { public RecurrentAppointmentAction RecurrentAppointmentDeleteAction { get; set; } public RecurrentAppointmentAction RecurrentAppointmentEditAction { get; set; } public bool SelectOnRightClick { get; set; } public bool ShowRemindersForm { get; set; } }
 public class SchedulerOptionsCustomization { public UsedAppointmentType AllowAppointmentDrag { get; set; } public UsedAppointmentType AllowAppointmentDragBetweenResources { get; set; } public UsedAppointmentType AllowAppointmentResize { get; set; } public UsedAppointmentType AllowInplaceEditor { get; set; } public UsedAppointmentType AllowAppointmentDelete { get; set; } }
 public class NavigationButtonOptions { public string NextCaption { get; set; } public string PrevCaption { get; set; } }
 public class SchedulerOptionsView { public FirstDayOfWeek FirstDayOfWeek { get; set; } public bool HideSelection { get; set; } public NavigationButtonOptions NavigationButtons { get; } public ToolTipVisibility ToolTipVisibility { get; set; } }
 public class SchedulerOptionsPrint { public SchedulerPrintStyleKind PrintStyle { get; set; } }
 public class AppointmentDisplayOptions { public AppointmentTimeVisibility StartTimeVisibility { get; set; } public AppointmentTimeVisibility EndTimeVisibility { get; set; } public AppointmentStatusDisplayType StatusDisplayType { get; set; } }
 public class SchedulerViewBase { public bool Enabled { get; set; } public AppointmentDisplayOptions AppointmentDisplayOptions { get; } public TimeInterval SelectedInterval { get; } public void SelectAppointment(Appointment apt) {} }
 public class TimeRuler { public TimeRuler() {} }
 public class TimeRulerCollection : CollectionBase { public int Add(TimeRuler r) => 0; public void AddRange(TimeRuler[] r) {} }
 public class DayView : SchedulerViewBase { public TimeRulerCollection TimeRulers { get; } public bool AllDayAreaScrollBarVisible { get; set; } public TimeSpan TopRowTime { get; set; } }
 public class WorkWeekView : DayView { }
 public class WeekView : SchedulerViewBase { }
 public class MonthView : WeekView { public bool CompressWeekend { get; set; } }
 public class TimelineView : SchedulerViewBase { }
 public class GanttView : SchedulerViewBase { }
 public class SchedulerViewRepository { public DayView DayView { get; } public WorkWeekView WorkWeekView { get; } public WeekView WeekView { get; } public MonthView MonthView { get; } public TimelineView TimelineView { get; } public GanttView GanttView { get; } }
 public class SchedulerPrintStyleCollection : CollectionBase { public SchedulerPrintStyle this[SchedulerPrintStyleKind kind] => null; }
 public class AppointmentFormEventArgs : EventArgs { public Appointment Appointment { get; } public DialogResult DialogResult { get; set; } public bool Handled { get; set; } }
 public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);
 public class AppointmentImageInfo { public Image Image { get; set; } }
 public class AppointmentImageInfoCollection : CollectionBase { public int Add(AppointmentImageInfo info) => 0; }
 public class AppointmentImagesEventArgs : EventArgs { public Appointment Appointment { get; } public AppointmentImageInfoCollection ImageInfoList { get; } }
 public delegate void AppointmentImagesEventHandler(object sender, AppointmentImagesEventArgs e);
 public class AppointmentDisplayTextEventArgs : EventArgs { public Appointment Appointment { get; } public string Text { get; set; } }
 public delegate void AppointmentDisplayTextEventHandler(object sender, AppointmentDisplayTextEventArgs e);
 public class CustomDrawObjectEventArgs : EventArgs { public Rectangle Bounds { get; } public DevExpress.Utils.Drawing.GraphicsCache Cache { get; } public Graphics Graphics { get; } public bool Handled { get; set; } public object ObjectInfo { get; } public void DrawDefault() {} }
 public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);
 public enum SchedulerMenuItemId { DefaultMenu, AppointmentMenu, RulerMenu, StatusSubMenu, LabelSubMenu, NewAppointment, NewAllDayEvent, NewRecurringAppointment, OpenAppointment, EditSeries, RestoreOccurrence, DeleteAppointment, CustomizeCurrentView }
 public class SchedulerMenuItem : DevExpress.Utils.Menu.DXMenuItem { public SchedulerMenuItem() {} public SchedulerMenuItem(string caption, EventHandler click) {} }
 public class SchedulerPopupMenu : DevExpress.Utils.Menu.DXPopupMenu { public SchedulerMenuItemId Id { get; } public SchedulerMenuItem GetMenuItemById(SchedulerMenuItemId id) => null; public SchedulerPopupMenu GetPopupMenuById(SchedulerMenuItemId id) => null; }
 public class PopupMenuShowingEventArgs : EventArgs { public SchedulerPopupMenu Menu { get; } }
 public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
 public class SchedulerControl : Control, ISupportInitialize {
  public SchedulerControl() {} public SchedulerControl(SchedulerStorage storage) {}
  public SchedulerViewType ActiveViewType { get; set; } public SchedulerViewBase ActiveView { get; } public SchedulerAppearance Appearance { get; } public SchedulerOptionsBehavior OptionsBehavior { get; } public SchedulerOptionsCustomization OptionsCustomization { get; } public SchedulerOptionsView OptionsView { get; } public SchedulerOptionsPrint OptionsPrint { get; }
  public SchedulerPrintStyleCollection PrintStyles { get; } public AppointmentBaseCollection SelectedAppointments { get; } public DateTime Start { get; set; } public SchedulerStorage Storage { get; set; } public ToolTipController ToolTipController { get; set; } public SchedulerViewRepository Views { get; } public object MenuManager { get; set; }
  public void BeginUpdate() {} public void EndUpdate() {} public void CreateNewAppointment() {} public void GoToDate(DateTime date) {} public void GoToToday() {}
  public event CustomDrawObjectEventHandler CustomDrawDayHeader; public event AppointmentFormEventHandler EditAppointmentFormShowing; public event AppointmentDisplayTextEventHandler InitAppointmentDisplayText; public event AppointmentImagesEventHandler InitAppointmentImages; public event PopupMenuShowingEventHandler PopupMenuShowing; public event EventHandler SelectionChanged; public event EventHandler VisibleIntervalChanged;
  public void SaveLayoutToXml(string xmlFile) {} public void RestoreLayoutFromXml(string xmlFile) {} public void SaveLayoutToStream(System.IO.Stream stream) {} public void RestoreLayoutFromStream(System.IO.Stream stream) {} public void BeginInit() {} public void EndInit() {}
 }
 public class DateNavigator : Control, ISupportInitialize {
  public bool BoldAppointmentDates { get; set; } public DateTime DateTime { get; set; } public DateTime? HotDate { get; set; } public bool Multiselect { get; set; } public SchedulerControl SchedulerControl { get; set; } public bool ShowTodayButton { get; set; } public DateTime SelectionStart { get; } public DateTime SelectionEnd { get; } public DateTime StartDate { get; } public DevExpress.XtraEditors.Controls.DatesCollection Selection { get; }
  public event EventHandler EditDateModified; public event DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell;
  public DevExpress.XtraEditors.Calendar.CalendarHitInfo GetHitInfo(MouseEventArgs e) => null; protected virtual void OnTodayButtonClick(object sender, EventArgs e) {} protected void UpdateSelectionEnd(DateTime selectionEnd, bool notify) {} protected void SetSelection(DateTime date) {} protected void ChangeStartDate(DateTime date) {} public void BeginUpdate() {} public void EndUpdate() {} public void BeginInit() {} public void EndInit() {}
 }
}
namespace DevExpress.XtraEditors.Controls { public class DatesCollection : CollectionBase { public void Add(DateTime d) {} } }
namespace DevExpress.XtraEditors.Calendar { public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e); }
namespace DevExpress.XtraScheduler.Drawing { public class AppointmentViewInfo { public DevExpress.XtraScheduler.Appointment Appointment { get; } } public class DayHeader { public DevExpress.XtraScheduler.TimeInterval Interval { get; } public DevExpress.XtraScheduler.AppearanceCollectionBase Appearance { get; } } }
namespace DevExpress.XtraScheduler.UI {
 public class SchedulerBarController : Component { public System.Collections.Generic.List<DevExpress.XtraBars.BarItem> BarItems { get; } public DevExpress.XtraScheduler.SchedulerControl Control { get; set; } }
 public class AppointmentLabelEdit : DevExpress.XtraEditors.ImageComboBoxEdit { }
 public class ViewSelectorRibbonPage : DevExpress.XtraBars.Ribbon.RibbonPage {} public class NavigatorRibbonPageGroup : DevExpress.XtraBars.Ribbon.RibbonPageGroup {}
 public class NavigateViewBackwardItem : DevExpress.XtraBars.BarButtonItem {} public class NavigateViewForwardItem : DevExpress.XtraBars.BarButtonItem {} public class GotoTodayItem : DevExpress.XtraBars.BarButtonItem {} public class ViewZoomInItem : DevExpress.XtraBars.BarButtonItem {} public class ViewZoomOutItem : DevExpress.XtraBars.BarButtonItem {}
 public class SwitchToDayViewItem : DevExpress.XtraBars.BarButtonItem {} public class SwitchToWorkWeekViewItem : DevExpress.XtraBars.BarButtonItem {} public class SwitchToWeekViewItem : DevExpress.XtraBars.BarButtonItem {} public class SwitchToMonthViewItem : DevExpress.XtraBars.BarButtonItem {}
}
namespace DevExpress.XtraScheduler.Printing {
 public enum SchedulerPrintStyleKind { Default, Daily, Weekly, Monthly, TriFold, CalendarDetails, Memo }
 public class TimeOfDayInterval { public TimeSpan Start { get; set; } public TimeSpan End { get; set; } }
 public class PrintColorConverter { public static PrintColorConverter FullColor { get; } public static PrintColorConverter GrayScaleColor { get; } public static PrintColorConverter BlackAndWhiteColor { get; } }
 public class SchedulerPrintStyle { }
 public class PrintColorConverterBase {} public class GrayScaleColorConverter : PrintColorConverter {} public class BlackAndWhiteColorConverter : PrintColorConverter {}
 public class LayoutPrintStyle : SchedulerPrintStyle { public Font AppointmentFont { get; set; } public PrintColorConverter ColorConverter { get; set; } }
 public class PrintStyleWithAppointmentHeight : LayoutPrintStyle { public bool CalendarHeaderVisible { get; set; } }
 public class TimelinePrintStyle : PrintStyleWithAppointmentHeight {}
 public class DailyPrintStyle : PrintStyleWithAppointmentHeight { public TimeOfDayInterval PrintTime { get; set; } }
 public enum ArrangeDaysKind { LeftToRight, TopToBottom, FixedDayCount, DayOfWeek }
 public enum PageLayout { OnePage, TwoPages }
 public class WeeklyPrintStyle : PrintStyleWithAppointmentHeight { public ArrangeDaysKind ArrangeDays { get; set; } public PageLayout Layout { get; set; } public TimeOfDayInterval PrintTime { get; set; } public bool PrintWeekends { get; set; } }
 public class MonthlyPrintStyle : PrintStyleWithAppointmentHeight { public bool CompressWeekend { get; set; } public DateTime StartRangeDate { get; set; } public DateTime EndRangeDate { get; set; } public PageLayout Layout { get; set; } public bool OneMonthPerPage { get; set; } public bool PrintWeekends { get; set; } }
}
namespace DevExpress.XtraScheduler.iCalendar { public class iCalendarExporter { public iCalendarExporter(DevExpress.XtraScheduler.SchedulerStorage storage, DevExpress.XtraScheduler.AppointmentBaseCollection appointments) {} public void Export(string path) {} } }
namespace DevExpress.XtraScheduler.Internal { } namespace DevExpress.XtraScheduler.Commands { }
namespace DevExpress.XtraPrinting {
 public class PageArea { public System.Collections.Specialized.StringCollection Content { get; } }
 public class PageHeaderFooter { public PageHeaderFooter() {} public PageArea Header { get; } public PageArea Footer { get; } }
 public class LinkBase : Component { public void CreateDocument() {} }
 public class PrintPreviewForm : Form { public PrintPreviewForm(PrintableComponentLink link) {} }
 public class PrintableComponentLink : LinkBase { public PrintableComponentLink() {} public IComponent Component { get; set; } public object PageHeaderFooter { get; set; } }
}
namespace DevExpress.XtraPrinting.Localization { public enum PreviewStringId { PageInfo_PageDate, PageInfo_PageTime, PageInfo_PageNumberOfTotal } public class PreviewLocalizer { public static PreviewLocalizer Active { get; } public string GetLocalizedString(PreviewStringId id) => null; } }
