using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Design.Editing;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Synchronization2;
using TaskScheduling;
using Tasks.Commands;
using Xunit;

namespace Reminder.Tests
{
    public class TaskCommandTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Stores a task as the program does and reloads the database, so the calendar builds its
        /// appointment (and recurrence) as it does for tasks read from the file.
        /// </summary>
        private static Task Seed(SyncManager sync, Action<Task> setup)
        {
            string id;
            using (var unitOfWork = new UnitOfWork(sync.GetDataLayer(), new IDisposable[0]))
            {
                var task = new Task(unitOfWork) { Text = "Seeded" };
                setup(task);
                sync.SaveUnitOfWork(unitOfWork);
                id = task.Id;
            }
            sync.Synchronize(true);
            return sync.Tasks.First(t => t.Id == id);
        }

        // 2030-01-07 is a Monday.
        [Theory]
        [InlineData(TimeUnit.Day, 1, DaysOfWeek.Nothing, "2030-01-07 10:00", "2030-01-08 10:00")]
        [InlineData(TimeUnit.Week, 1, DaysOfWeek.Monday | DaysOfWeek.Thursday, "2030-01-07 10:00", "2030-01-10 10:00")]
        [InlineData(TimeUnit.Month, 1, DaysOfWeek.Nothing, "2030-01-31 10:00", "2030-02-28 10:00")]
        [InlineData(TimeUnit.Year, 1, DaysOfWeek.Nothing, "2030-03-15 10:00", "2031-03-15 10:00")]
        [InlineData(TimeUnit.Week, 2, DaysOfWeek.Nothing, "2030-01-07 10:00", "2030-01-21 10:00")]
        public void NextOccurrenceFollowsTheRepeatRule(TimeUnit unit, int frequency, DaysOfWeek days, string start, string expected)
        {
            var sync = TestApp.OpenNewDatabase();
            var task = Seed(sync, t =>
            {
                t.StartTime = DateTime.Parse(start);
                t.IsTimeOfDayDefined = true;
                t.IsRepeated = true;
                t.RepeatInterval = unit;
                t.RepeatFrequency = frequency;
                t.RepeatDaysOfWeek = days;
            });

            Assert.Equal(DateTime.Parse(expected), TaskScheduleHelpers.FindNextOccurrence(task, task.StartTime));
        }
    }
}
