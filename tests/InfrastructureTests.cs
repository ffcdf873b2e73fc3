/*
 * Checks three pieces of program infrastructure. First, the service registry must inject a
 * registered service into members marked with the Service attribute. Second, saved settings must
 * be read back by a new settings instance. Third, TimeTicker must raise its day, minute and second
 * events with times from the injected clock. Tests that register FixedClock replace the shared
 * IDateSource, so the class captures the previous one when it is constructed and restores it in
 * Dispose, which xUnit runs after each test.
 */
using System;
using System.Windows.Forms;
using App.Events;
using DateProviders;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using Timing2;
using Xunit;

namespace Reminder.Tests
{
    public class InfrastructureTests : IDisposable
    {
        // The tests below register a fixed clock; later tests' forms take the program's clock.
        private readonly IDateSource oldClock = AppServices.Instance.GetService<IDateSource>();

        public void Dispose()
        {
            AppServices.Instance.AddService<IDateSource>(oldClock);
        }

        private class FixedClock : IDateSource
        {
            /// <summary>
            /// Every method returns this one value, so any time the code under test reads can be
            /// compared exactly.
            /// </summary>
            public DateTime Now = new DateTime(2026, 3, 4, 10, 20, 30);
            public DateTime GetCurrentTime() { return Now; }
            public DateTime GetCurrentTime(bool rounded) { return Now; }
            public DateTime GetLastCheck() { return Now; }
        }

        /// <summary>
        /// One private field and one property carry the Service attribute and one field does not,
        /// which covers both member kinds and the unmarked case.
        /// </summary>
        private class Consumer
        {
            [Service] private IDateSource clock;
            [Service] public IDateSource Property { get; set; }
            public IDateSource Unmarked;
            public IDateSource Clock { get { return clock; } }
        }

        [Fact]
        public void InjectServicesFillsEveryMarkedMemberOfARegisteredType()
        {
            var clock = new FixedClock();
            AppServices.Instance.AddService<IDateSource>(clock);
            var consumer = new Consumer();

            AppServices.Instance.InjectServices(consumer);

            Assert.Same(clock, consumer.Clock);
            Assert.Same(clock, consumer.Property);
            Assert.Null(consumer.Unmarked);
        }

        [Fact]
        public void SettingsSurviveSaveInANewInstance()
        {
            var token = Guid.NewGuid().ToString();
            Settings.Default.ProgramToken = token;
            Settings.Default.Save();

            // SettingsBase.Synchronized returns the instance it is given, so the cast holds. The
            // new instance reads the saved values instead of the in-memory ones of
            // Settings.Default.
            var reloaded = (Settings) System.Configuration.SettingsBase.Synchronized(new Settings());

            Assert.Equal(token, reloaded.ProgramToken);
        }

        [Fact]
        public void ASettingNeverChangedKeepsItsDefaultAfterASaveAndReload()
        {
            Settings.Default.ProgramToken = Guid.NewGuid().ToString();
            Settings.Default.Save();

            var reloaded = (Settings) System.Configuration.SettingsBase.Synchronized(new Settings());

            // Only ProgramToken was changed before the save; the other setting, read back, must
            // still be "g".
            Assert.Equal("g", reloaded.LastModifiedFormat);
        }

        [Fact]
        public void TimeTickerRaisesDayMinuteAndSecondFromTheInjectedClockWhileEnabled()
        {
            var clock = new FixedClock();
            AppServices.Instance.AddService<IDateSource>(clock);
            var ticker = new TimeTicker();
            AppServices.Instance.InjectServices(ticker);
            // Nullable so the asserts can tell an event that never fired from one that did.
            DateTime? day = null, minute = null, second = null;
            ticker.NewDayHasCome += (s, e) => day = e.GetTime();
            ticker.NewMinuteHasCome += (s, e) => minute = e.GetTime();
            ticker.NewSecondHasCome += (s, e) => second = e.GetTime();

            ticker.Enabled = true;
            // The deadline uses the real clock, because the fixed clock never advances. DoEvents
            // lets queued messages run on this thread while the loop waits up to 5 seconds.
            var until = DateTime.Now.AddSeconds(5);
            // The loop waits only for the second event; day and minute are expected to have fired
            // by then as well.
            while (second == null && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            ticker.Enabled = false;

            Assert.Equal(clock.Now, day);
            Assert.Equal(clock.Now, minute);
            Assert.Equal(clock.Now, second);
        }
    }
}
