using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Events;
using BackupFiles;
using DateProviders;
using DevExpress.Xpo;
using Polenter.DesktopReminder.Design.Backup;
using Polenter.DesktopReminder.Model;
using Polenter.Services;
using Reminders2;
using Synchronization2;
using TimeEvents;
using Xunit;

namespace Reminder.Tests
{
    public class DatabaseFileTests
    {
        private class FixedClock : IDateSource
        {
            public DateTime Now = new DateTime(2026, 3, 4, 10, 20, 30);
            public DateTime GetCurrentTime() { return Now; }
            public DateTime GetCurrentTime(bool rounded) { return Now; }
            public DateTime GetLastCheck() { return Now.ToUniversalTime(); }
        }

        private class MinuteTicks : ITimeNotifier
        {
            public event EventHandler<TimeTickEventArgs> NewSecondHasCome { add { } remove { } }
            public event EventHandler<TimeTickEventArgs> NewMinuteHasCome;
            public event EventHandler<TimeTickEventArgs> NewDayHasCome { add { } remove { } }
            public bool Enabled { get; set; }
            public void Tick() { NewMinuteHasCome?.Invoke(this, new TimeTickEventArgs(DateTime.Now)); }
        }

        private static void AddTask(SyncManager syncManager, string text)
        {
            using (var unitOfWork = new UnitOfWork(syncManager.GetDataLayer()))
            {
                new Task(unitOfWork) { Text = text, StartTime = new DateTime(2026, 3, 4, 9, 0, 0), IsTimeOfDayDefined = true };
                syncManager.SaveUnitOfWork(unitOfWork);
            }
            syncManager.Refresh();
        }

        [Fact]
        public void Explore()
        {
            var syncManager = TestApp.OpenNewDatabase();
            var path = syncManager.GetConnectionName();
            AddTask(syncManager, "first");
            var clock = new FixedClock();
            var systemClock = syncManager.Service;
            syncManager.Service = clock;
            try
            {
                for (int day = 0; day < 7; day++)
                {
                    clock.Now = new DateTime(2026, 3, 1 + day, 10, 0, 0);
                    syncManager.Initialize(path);
                    syncManager.Initialize(path);
                }
            }
            finally { syncManager.Service = systemClock; }
            var files = Directory.GetFiles(Path.GetDirectoryName(path));
            File.WriteAllText("/tmp/explore.txt", string.Join("\n", files.Select(f => f + " " + File.GetLastWriteTime(f))));
        }

        [Fact]
        public void ExploreForm()
        {
            TestApp.RegisterServices();
            var first = TestApp.NewDatabasePath();
            Polenter.DesktopReminder.Properties.Settings.Default.CurrentDatabaseFilename = first;
            var form = new Polenter.DesktopReminder.DesktopReminderMainRibbonForm();
            form.Show();
            Application.DoEvents();
            File.WriteAllText("/tmp/explore2.txt", form.Text + "|" + AppServices.Instance.GetService<SyncManager>().GetConnectionName());
            form.Dispose();
        }
    }
}
