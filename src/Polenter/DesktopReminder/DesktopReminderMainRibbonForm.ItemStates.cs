/*
 * Creates the form's shared trace source when the type is first initialized and supplies static
 * checks for item enabled states.
 */
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Notepad;

namespace Polenter.DesktopReminder
{
    public partial class DesktopReminderMainRibbonForm : RibbonForm
    {
        static DesktopReminderMainRibbonForm()
        {
            // Every instance shares this one static "DesktopReminder" source.
            traceSource = new TraceSource("DesktopReminder");
        }

        private static bool IsNoteEditorValid(EditNoteXtraForm editor)
        {
            // Both conditions must hold, so a note with unsaved changes and saving disabled yields
            // false.
            return editor.HasUnsavedChanges() && editor.IsSaveEnabled();
        }

        /// <summary>
        /// The result ignores all state.
        /// </summary>
        internal static bool IsAlwaysEnabled()
        {
            return true;
        }

        internal static bool IsNeverEnabled()
        {
            return false;
        }
    }
}
