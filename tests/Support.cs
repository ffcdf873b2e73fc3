using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Polenter.Services;
using Synchronization2;
using Xunit;

// The program keeps its services in one process-wide registry, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reminder.Tests
{
    /// <summary>
    /// Starts the program's services as Program.RegisterServices does, once per test run, and
    /// opens databases in a folder of their own.
    /// </summary>
    internal static class TestApp
    {
        private static bool registered;

        public static void RegisterServices()
        {
            if (registered) return;
            registered = true;
            typeof(Startup.Program).GetMethod("RegisterServices", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        public static string NewDatabasePath()
        {
            var folder = Path.Combine(Path.GetTempPath(), "reminder-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "Reminder.db3");
        }

        /// <summary>
        /// Registers the services and opens a new database through the program's SyncManager.
        /// </summary>
        public static SyncManager OpenNewDatabase()
        {
            RegisterServices();
            var syncManager = AppServices.Instance.GetService<SyncManager>();
            syncManager.Initialize(NewDatabasePath());
            return syncManager;
        }

        /// <summary>
        /// Tears down a main form a test opened. Its licence check timer, started on a tab change
        /// and not among the form's components, is disposed with it, so it cannot fire in the
        /// message loop of a later test.
        /// </summary>
        public static void CloseMainForm(Polenter.DesktopReminder.DesktopReminderMainRibbonForm form)
        {
            var timer = Members.Field<Timer>(form, "tickTimer");
            if (timer != null) timer.Dispose();
            form.Dispose();
        }
    }

    /// <summary>
    /// Reads a private field, or else a private property, of the program's objects.
    /// </summary>
    internal static class Members
    {
        public static T Field<T>(object owner, string name)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var field = owner.GetType().GetField(name, flags);
            return (T) (field != null ? field.GetValue(owner) : owner.GetType().GetProperty(name, flags).GetValue(owner, null));
        }
    }

    /// <summary>
    /// Clicks the left button at a point of a control (client coordinates): the control's window
    /// gets the mouse messages of a click on the screen.
    /// </summary>
    internal static class Mouse
    {
        public static void Click(Control control, System.Drawing.Point point)
        {
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            var at = (IntPtr) ((point.Y << 16) | point.X);
            // WM_MOUSEMOVE, WM_LBUTTONDOWN, WM_LBUTTONUP
            foreach (var message in new[] { 0x200, 0x201, 0x202 })
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, message, (IntPtr) (message == 0x202 ? 0 : 1), at) });
        }
    }

    /// <summary>
    /// Answers the next modal dialog of type T while the code under test waits in ShowDialog.
    /// </summary>
    internal sealed class DialogAnswer<T> : IDisposable where T : Form
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        public bool Answered { get; private set; }

        public DialogAnswer(Action<T> answer)
        {
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null || Answered) return;
                Answered = true;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
