/*
 * Holds one shared reference each to the calendar, notepad and task controls, the scheduler
 * control, the main ribbon form and several helper objects, so any code in the assembly can reach
 * them through static properties or Get/Set method pairs. Every accessor simply reads or
 * overwrites a private static field with no checks. A getter returns null until its setter has
 * run, and a later setter replaces the earlier object. Only the UsageCounter is created here; the
 * other references depend on other code calling their setters first.
 */
namespace ae
{
    using Clocks;
    using Synchronization2;
    using TaskViews;
    using Usage;
    using SchedulerPrinting;
    using Tasks.Commands;
    using DevExpress.UserSkins;
    using DevExpress.XtraScheduler;
    using Polenter.DesktopReminder;
    using Polenter.DesktopReminder.Design.Calendar;
    using Polenter.DesktopReminder.Design.Notepad;
    using Polenter.DesktopReminder.Design.TaskList;
    using System.Management;
    using System.ServiceModel;

    internal static class SharedState
    {
        /// <summary>
        /// Public and writable, so any code can replace the counter that the static constructor
        /// creates.
        /// </summary>
        public static UsageCounter DefaultGateway;
        private static TaskCommandHandler appSettings;
        private static CalendarXtraUserControl calendarControl;
        private static SyncManager primaryStore;
        private static SystemClock pageCache;
        private static CustomSchedulerControl schedulerView;
        private static DesktopReminderMainRibbonForm mainRibbon;
        private static SelectionForwarder dataProvider;
        private static NotepadXtraUserControl notepadControl;
        private static TasksXtraUserControl tasksControl;
        private static SchedulerPrinter backupStore;

        /// <summary>
        /// Runs once before SharedState is first used, so DefaultGateway is not null unless code
        /// later assigns null to it.
        /// </summary>
        static SharedState()
        {
            DefaultGateway = new UsageCounter();
        }

        /// <summary>
        /// Setting null clears the stored control, and later reads then return null.
        /// </summary>
        public static CalendarXtraUserControl CalendarXtraUserControl
        {
            get
            {
                return calendarControl;
            }
            set
            {
                calendarControl = value;
            }
        }

        public static NotepadXtraUserControl NotepadXtraUserControl
        {
            get
            {
                return notepadControl;
            }
            set
            {
                notepadControl = value;
            }
        }

        public static TasksXtraUserControl TasksXtraUserControl
        {
            get
            {
                return tasksControl;
            }
            set
            {
                tasksControl = value;
            }
        }

        /// <summary>
        /// Returns whatever SetPrimaryStore last stored, or null if it has not been called yet;
        /// every Get method below follows the same pattern with its own field.
        /// </summary>
        public static SyncManager GetPrimaryStore()
        {
            return primaryStore;
        }

        public static void SetPrimaryStore(SyncManager c)
        {
            primaryStore = c;
        }

        public static SchedulerPrinter GetBackupStore()
        {
            return backupStore;
        }

        public static void SetBackupStore(SchedulerPrinter c)
        {
            backupStore = c;
        }

        public static SystemClock GetPageCache()
        {
            return pageCache;
        }

        public static void SetPageCache(SystemClock c)
        {
            pageCache = c;
        }

        public static CustomSchedulerControl GetSchedulerView()
        {
            return schedulerView;
        }

        public static void SetSchedulerView(CustomSchedulerControl c)
        {
            schedulerView = c;
        }

        public static DesktopReminderMainRibbonForm GetMainRibbon()
        {
            return mainRibbon;
        }

        public static void SetMainRibbon(DesktopReminderMainRibbonForm c)
        {
            mainRibbon = c;
        }

        public static SelectionForwarder GetDataProvider()
        {
            return dataProvider;
        }

        public static void SetDataProvider(SelectionForwarder c)
        {
            dataProvider = c;
        }

        /// <summary>
        /// Returns the TaskCommandHandler stored by SetAppSettings, or null before that call.
        /// </summary>
        public static TaskCommandHandler GetAppSettings()
        {
            return appSettings;
        }

        public static void SetAppSettings(TaskCommandHandler c)
        {
            appSettings = c;
        }

        /// <summary>
        /// Returns true regardless of any state held in this class, just as IsDisabled below always
        /// returns false.
        /// </summary>
        internal static bool IsEnabled()
        {
            return true;
        }

        internal static bool IsDisabled()
        {
            return false;
        }
    }
}
