/*
 * Holds the main form, its tray icon and the Show and Exit menu items for the tray code. It has a
 * getter and a setter for each object and no checks, so each value is null until its setter runs.
 * MainTrayHandler reads the icon and both menu items once in its constructor, so those must be set
 * before it is built. The form is read again on every show, hide and balloon call.
 */
using System.Windows.Forms;

namespace TrayIcons
{
    internal class TrayIconHost
    {
        /// <summary>
        /// MainTrayHandler reads this on every call, so a form replaced later takes effect at once.
        /// </summary>
        private System.Windows.Forms.Form mainForm;

        /// <summary>
        /// An icon set after MainTrayHandler is built gets no click or balloon handlers.
        /// </summary>
        private System.Windows.Forms.NotifyIcon trayIcon;

        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;

        private System.Windows.Forms.ToolStripMenuItem showMenuItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Windows.Forms.NotifyIcon GetTrayIcon()
        {
            return this.trayIcon;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTrayIcon(System.Windows.Forms.NotifyIcon value)
        {
            this.trayIcon = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Windows.Forms.Form GetMainForm()
        {
            return this.mainForm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetMainForm(System.Windows.Forms.Form value)
        {
            this.mainForm = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Windows.Forms.ToolStripMenuItem GetShowMenuItem()
        {
            return this.showMenuItem;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetShowMenuItem(System.Windows.Forms.ToolStripMenuItem value)
        {
            this.showMenuItem = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Windows.Forms.ToolStripMenuItem GetExitMenuItem()
        {
            return this.exitMenuItem;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetExitMenuItem(System.Windows.Forms.ToolStripMenuItem value)
        {
            this.exitMenuItem = value;
        }
    }
}
