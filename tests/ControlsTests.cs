using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Reminder.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void EveryFormAndControlOfTheProgramCanBeCreatedAndShown()
        {
            TestApp.OpenNewDatabase();
            var types = typeof(Startup.Program).Assembly.GetTypes()
                .Where(t => typeof(Control).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                            // the main form has its own tests; a reminder pop-up is always made with its task
                            && t != typeof(Polenter.DesktopReminder.DesktopReminderMainRibbonForm)
                            && t != typeof(Polenter.DesktopReminder.Design.Notifications.NotificationForm))
                .ToList();
            var failed = types.Where(t => !Shows(t)).Select(t => t.FullName).ToList();

            Assert.True(types.Count > 10);
            Assert.Empty(failed);
        }

        private static bool Shows(Type type)
        {
            try
            {
                using (var control = (Control) Activator.CreateInstance(type))
                {
                    var form = control as Form ?? new Form { Controls = { control } };
                    form.Show();
                    Application.DoEvents();
                    form.Close();
                    if (form != control) form.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(type.FullName + ": " + ex);
                return false;
            }
        }
    }
}
