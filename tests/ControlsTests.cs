/*
 * Creates every concrete control type in the program's assembly that has a parameterless
 * constructor, shows it briefly and closes it, and collects the names of the types that throw. A
 * control that is not a form is hosted in a temporary form. A few screens that need the object
 * they edit are then built by hand and checked the same way.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Printing;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Design.Printing;
using Polenter.DesktopReminder.Model;
using Xunit;

namespace Reminder.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void EveryFormAndControlOfTheProgramCanBeCreatedAndShown()
        {
            var sync = TestApp.OpenNewDatabase();
            var types = typeof(Startup.Program).Assembly.GetTypes()
                .Where(t => typeof(Control).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                            // the main form has its own tests; a reminder pop-up is always made with its task
                            && t != typeof(Polenter.DesktopReminder.DesktopReminderMainRibbonForm)
                            && t != typeof(Polenter.DesktopReminder.Design.Notifications.NotificationForm)
                            // the print style part is made inside a print options view, which gives it its style
                            && t != typeof(Polenter.DesktopReminder.Design.Printing.Controls.PrintStyleControl))
                .ToList();
            // Each type is tried on its own so one failing control does not hide the others.
            // Failures are reported by full name.
            var failed = types.Where(t => !Shows(() => (Control) Activator.CreateInstance(t))).Select(t => t.FullName).ToList();

            // Guards against a filter that matches almost nothing, which would let the
            // empty-failure check pass.
            Assert.True(types.Count > 10);
            Assert.Empty(failed);
            // screens made with what they edit
            var scheduler = new SchedulerControl();
            var link = new PrintableComponentLink { Component = scheduler };
            // The urgency editor needs a task that lives in a unit of work on the test database.
            Assert.True(Shows(() => new UrgencyEditXtraForm(new Task(new UnitOfWork(sync.GetDataLayer())))));
            Assert.True(Shows(() => new MonthlyPrintOptionsControl(link, scheduler, new MonthlyPrintStyle())));
            Assert.True(Shows(() => new WeeklyPrintOptionsControl(link, scheduler, new WeeklyPrintStyle())));
        }

        private static bool Shows(Func<Control> make)
        {
            try
            {
                using (var control = make())
                {
                    // A Form is shown as itself. Any other control goes into a new Form, which is
                    // disposed separately because disposing the control leaves its host alive.
                    var form = control as Form ?? new Form { Controls = { control } };
                    form.Show();
                    // DoEvents lets the load and paint messages run, so errors raised while
                    // painting surface inside the try.
                    Application.DoEvents();
                    form.Close();
                    if (form != control) form.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is written to the output so the cause of a failing type can be
                // seen.
                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
