/*
 * Moves the main window between the taskbar and the notification area, and shows reminder counts
 * as a balloon on the tray icon. HideWindow minimizes the form, remembers whether it was
 * maximized, removes it from the taskbar and shows the icon. ShowWindow reverses this: it restores
 * the saved bounds and maximized state and hides the icon. Left clicks, double clicks, balloon
 * clicks and the Show menu item all lead to ShowWindow, and the Exit item ends the application.
 * The balloon appears only while the tray icon is visible, which HideWindow turns on and
 * ShowWindow turns off.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Polenter.DesktopReminder.Properties;

namespace Tray
{
    internal class MainTrayHandler : TrayMinimization.ITrayHost
    {
        /// <summary>
        /// Set by HideWindow just before it minimizes and read by ShowWindow to choose between
        /// Maximized and Normal; false until the first hide.
        /// </summary>
        private bool wasMaximized;

        private readonly TrayIcons.TrayIconHost trayIconHost;

        private EventHandler minimizeToTrayCompleted;

        /// <summary>
        /// The host must already hold the form, the tray icon and both menu items: the icon's
        /// clicks and the menu items are wired here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MainTrayHandler(TrayIcons.TrayIconHost trayIconHost)
        {
            this.trayIconHost = trayIconHost;
            // The host is read only here, so an icon or menu item that is replaced on the host
            // later stays unwired.
            this.trayIconHost.GetTrayIcon().DoubleClick += new EventHandler(this.OnTrayIconDoubleClick);
            this.trayIconHost.GetTrayIcon().MouseClick += new MouseEventHandler(this.OnTrayIconMouseClick);
            this.trayIconHost.GetTrayIcon().BalloonTipClicked += new EventHandler(this.OnBalloonTipClicked);
            this.trayIconHost.GetShowMenuItem().Click += new EventHandler(this.OnShowMenuItemClick);
            this.trayIconHost.GetExitMenuItem().Click += new EventHandler(this.OnExitMenuItemClick);
        }

        public event EventHandler MinimizeToTrayCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                EventHandler comparand = this.minimizeToTrayCompleted;
                while (true)
                {
                    EventHandler previous = comparand;
                    EventHandler eventHandler = (EventHandler) Delegate.Combine(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler>(ref this.minimizeToTrayCompleted, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler comparand = this.minimizeToTrayCompleted;
                while (true)
                {
                    EventHandler previous = comparand;
                    EventHandler eventHandler = (EventHandler) Delegate.Remove(previous, value);
                    comparand = Interlocked.CompareExchange<EventHandler>(ref this.minimizeToTrayCompleted, eventHandler, previous);
                    {
                        if ((object)comparand == (object)previous)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so a derived class can change how the notification is raised. HideWindow raises
        /// it only when it actually minimizes the form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnMinimizeToTrayCompleted()
        {
            // Copied to a local so an unsubscribe on another thread between the check and the call
            // cannot leave a null delegate to invoke.
            EventHandler eventHandler = this.minimizeToTrayCompleted;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowWindow()
        {
            // Bounds and state are restored only on a minimized form. A form that is already
            // showing is just brought forward, so a click followed by a double click does not
            // reset its size.
            if (this.trayIconHost.GetMainForm().WindowState == FormWindowState.Minimized)
            {
                // Location and size come from the MainFormLocation and MainFormSize settings,
                // which this class reads but never writes.
                this.trayIconHost.GetMainForm().Bounds = new Rectangle(Settings.Default.MainFormLocation, Settings.Default.MainFormSize);
                if (this.wasMaximized)
                {
                    this.trayIconHost.GetMainForm().WindowState = FormWindowState.Maximized;
                }
                else
                {
                    this.trayIconHost.GetMainForm().WindowState = FormWindowState.Normal;
                }
            }
            this.trayIconHost.GetMainForm().ShowInTaskbar = true;
            this.trayIconHost.GetTrayIcon().Visible = false;
            this.trayIconHost.GetMainForm().BringToFront();
            this.trayIconHost.GetMainForm().Activate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void HideWindow()
        {
            // Only a form that is not minimized is recorded and minimized. A second HideWindow
            // therefore neither overwrites wasMaximized with false nor raises
            // MinimizeToTrayCompleted again, while the taskbar and icon steps below run either
            // way.
            if (this.trayIconHost.GetMainForm().WindowState != FormWindowState.Minimized)
            {
                this.wasMaximized = this.trayIconHost.GetMainForm().WindowState == FormWindowState.Maximized;
                this.trayIconHost.GetMainForm().WindowState = FormWindowState.Minimized;
                this.OnMinimizeToTrayCompleted();
            }
            this.trayIconHost.GetMainForm().ShowInTaskbar = false;
            this.trayIconHost.GetTrayIcon().Visible = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ShowTasksBalloon(Counting.TaskCounts message, int timeout)
        {
            // Returns false and shows nothing while the icon is hidden, for example while the
            // window is on screen after ShowWindow.
            if (!this.trayIconHost.GetTrayIcon().Visible)
            {
                return false;
            }

            string str = this.trayIconHost.GetMainForm().ProductName;
            StringBuilder builder = new StringBuilder();
            // The missed line is always added; the today and urgent lines appear only for counts
            // above zero. Example: missed 0, today 3, urgent 0 gives two lines, missed first, then
            // today.
            builder.AppendLine(Resources.Captions_MissedTasks + Resources3.StringTable.MdSjGGxXpi(8896) + message.MissedCount);
            if (message.TodayCount > 0)
            {
                builder.AppendLine(Resources.Captions_TodayTasks + Resources3.StringTable.MdSjGGxXpi(8896) + message.TodayCount);
            }
            if (message.UrgentCount > 0)
            {
                builder.AppendLine(Resources.Captions_UrgentTasks + Resources3.StringTable.MdSjGGxXpi(8896) + message.UrgentCount);
            }
            // The balloon title is the form's ProductName; timeout is in milliseconds and is
            // passed straight to the icon.
            this.trayIconHost.GetTrayIcon().ShowBalloonTip(timeout, str, builder.ToString(), ToolTipIcon.Info);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DisplayReminders()
        {
            // Counts come from the scheduler registered in the application services. The bool
            // result is dropped, so nothing appears while the window is visible.
            this.ShowTasksBalloon(Polenter.Services.AppServices.Instance.GetService<Scheduling3.ReminderScheduler>().GetCounts(), 2000);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTrayIconDoubleClick(object c, EventArgs e)
        {
            this.ShowWindow();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnTrayIconMouseClick(object c, MouseEventArgs e)
        {
            // Only the left button opens the window here; this handler ignores other buttons.
            if (e.Button == MouseButtons.Left)
            {
                this.ShowWindow();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExitMenuItemClick(object c, EventArgs e)
        {
            this.ExitApplication();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnShowMenuItemClick(object c, EventArgs e)
        {
            this.ShowWindow();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnBalloonTipClicked(object c, EventArgs e)
        {
            this.ShowWindow();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExitApplication()
        {
            // Application.Exit closes the open forms and ends the application's message loops.
            Application.Exit();
        }
    }
}
