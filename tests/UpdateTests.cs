/*
 * Tests for the update check, the About box and licence activation. The update tests run inside
 * ProgramDomain under a settings snapshot. RunCheck starts a local update service process on a
 * free port unless no version is given, points the service setting at it and invokes a private
 * handler on a MainFormUnderTest. It then waits for the checker and reports the message box and
 * the download button's state. MessageBoxReader and DialogAnswer answer dialogs from timer ticks,
 * so modal calls return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ae;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using dl;
using Licensing4;
using Polenter.DesktopReminder.Design.About;
using Polenter.DesktopReminder.Design.Licensing;
using App.Utilities;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Properties;
using Xunit;

namespace Reminder.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void ManualCheckAgainstTheServiceReportsANewerVersionAndOffersTheDownload()
        {
            // Static state such as Settings.Default and the registered services belongs to the
            // separate domain while the body runs.
            ProgramDomain.Run(() =>
            {
                using (new OptionsTests.SettingsSnapshot())
                {
                    var newer = NewerVersion();

                    // RunCheck calls ToggleSchedulerClick with two null arguments, as a click
                    // handler.
                    var check = RunCheck(newer, "ToggleSchedulerClick");

                    Assert.Equal(Resources.Captions_UpdateInfo, check.Box.Caption);
                    Assert.Contains(Resources.NewProgramVersionIsAvailable, check.Box.Text);
                    Assert.Contains(Resources.Question_StartUpdateNow, check.Box.Text);
                    // The check stores the service's version and download URL. The URL is the one
                    // RunCheck passed to the service on 127.0.0.1.
                    Assert.Equal(newer, Settings.Default.UpdateVersion);
                    Assert.StartsWith("http://127.0.0.1:", Settings.Default.UpdateUrl);
                    Assert.True(check.DownloadItemShown);
                    Assert.True(check.DownloadTooltip);
                }
            });
        }

        [Fact]
        public void ManualCheckAgainstTheServiceWithTheSameVersionSaysThisIsTheLatest()
        {
            ProgramDomain.Run(() =>
            {
                using (new OptionsTests.SettingsSnapshot())
                {
                    // When the service reports the program's own version, no update is offered.
                    var check = RunCheck(AppUtilities.GetAppVersion(), "ToggleSchedulerClick");

                    Assert.Contains(Resources.ThisIsTheLatestProgramVersion, check.Box.Text);
                    Assert.DoesNotContain(Resources.NewProgramVersionIsAvailable, check.Box.Text);
                    Assert.Equal(AppUtilities.GetAppVersion(), Settings.Default.UpdateVersion);
                    Assert.False(check.DownloadItemShown);
                    Assert.False(check.DownloadTooltip);
                }
            });
        }

        [Fact]
        public void ManualCheckWithNoServiceShowsTheErrorAndKeepsTheLastCheckDate()
        {
            ProgramDomain.Run(() =>
            {
                using (new OptionsTests.SettingsSnapshot())
                {
                    // A fixed old date shows that a failed check leaves the last-check date alone.
                    var lastCheck = new DateTime(2001, 2, 3);
                    Settings.Default.UpdateLastCheck = lastCheck;

                    // With null no service starts, so nothing listens on the chosen port.
                    var check = RunCheck(null, "ToggleSchedulerClick");

                    Assert.Equal(Resources.Captions_UpdateError, check.Box.Caption);
                    Assert.Equal(lastCheck, Settings.Default.UpdateLastCheck);
                }
            });
        }

        [Fact]
        public void WeeklyCheckAtStartRunsOnlyWhenEnabledAndDueAndStoresTheVersionWithoutAMessage()
        {
            ProgramDomain.Run(() =>
            {
                using (new OptionsTests.SettingsSnapshot())
                {
                    TestApp.RegisterServices();
                    // Today is read from the registered date source, and the stored last-check
                    // date is expected to equal it afterwards.
                    var today = Polenter.Services.AppServices.Instance.GetService<DateProviders.IDateSource>().GetCurrentTime().Date;
                    var newer = NewerVersion();
                    Settings.Default.UpdateVersion = string.Empty;
                    // Six days since the last check is not yet due, so the first run must not
                    // complete.
                    Settings.Default.UpdateLastCheck = today.AddDays(-6);
                    Settings.Default.AutoCheckForUpdates = true;

                    var notDue = RunCheck(newer, "CheckForUpdatesIfDue");
                    // Eight days is due, but with auto-check off the check must still not run.
                    Settings.Default.UpdateLastCheck = today.AddDays(-8);
                    Settings.Default.AutoCheckForUpdates = false;
                    var disabled = RunCheck(newer, "CheckForUpdatesIfDue");
                    // Enabled and eight days old is the one case where the check runs.
                    Settings.Default.AutoCheckForUpdates = true;
                    var due = RunCheck(newer, "CheckForUpdatesIfDue");

                    Assert.False(notDue.Completed);
                    Assert.False(disabled.Completed);
                    Assert.True(due.Completed);
                    // A check at start stores its result without any message box, so the reader
                    // never answers.
                    Assert.False(due.Box.Answered);
                    Assert.Equal(newer, Settings.Default.UpdateVersion);
                    Assert.Equal(today, Settings.Default.UpdateLastCheck);
                    Assert.True(due.DownloadTooltip);
                }
            });
        }

        [Fact]
        public void AboutShowsTheVersionAndCopyrightFromAppUtilities()
        {
            // This test uses no separate domain: it checks only that the About labels contain
            // AppUtilities' values, whatever version they give here.
            using (var main = new MainFormUnderTest())
            {
                string text = null;
                using (var answer = new DialogAnswer<AboutForm>(form =>
                    {
                        // All labels are joined so the test does not depend on which label holds
                        // which text.
                        text = string.Join("\n", form.Controls.OfType<Label>().Select(l => l.Text));
                        form.Close();
                    }))
                {
                    Invoke(main.Form, "ShowAboutClick", null, null);
                    Assert.True(answer.Answered);
                }

                Assert.Contains(AppUtilities.GetAppVersion(), text);
                Assert.Contains(AppUtilities.GetCopyrightText(), text);
            }
        }

        [Fact]
        public void KeyFileIsRefusedAndTheStatusStaysFree()
        {
            // OK answers the activation error box.
            using (new OptionsTests.SettingsSnapshot())
            using (var box = new MessageBoxReader(DialogResult.OK))
            {
                // Pro is turned off and the status reset so activation starts from Free.
                Settings.Default.IsProActive = false;
                LicenseBase.Instance().ResetStatus();
                // The key file goes into the folder of a new database path.
                var keyFile = Path.Combine(Path.GetDirectoryName(TestApp.NewDatabasePath()), "key.license");
                File.WriteAllText(keyFile, "<License>not a key</License>");

                // The written content is not a valid key, so activation must be refused.
                var activated = LicenseBase.Instance().ActivateFromFile(keyFile);

                Assert.False(activated);
                Assert.True(box.Answered);
                Assert.Equal(Resources.Captions_ActivationError, box.Caption);
                // The refusal must leave the status Free and IsProActive false.
                Assert.Equal(LicenseStatus.Free, LicenseBase.Instance().GetStatus());
                Assert.False(Settings.Default.IsProActive);
            }
        }

        [Fact]
        public void TrialButtonEndsInTheStatusFileLicenseComputesWithoutATrialKey()
        {
            TestApp.RegisterServices();
            using (new OptionsTests.SettingsSnapshot())
            using (var box = new MessageBoxReader(DialogResult.OK))
            {
                Settings.Default.IsProActive = false;
                LicenseBase.Instance().ResetStatus();
                // The flags start opposite to their expected values, so an action that never ran
                // fails the asserts.
                bool freeKeyButton = false, testedKeyButton = true;
                string testedText = null;

                // In the first dialog the key button is enabled and clicked. The asserts below
                // expect a success box and the status TrialExpired afterwards.
                ShowActivation(form =>
                {
                    freeKeyButton = OptionsTests.Field<SimpleButton>(form, "btEnterLicKey").Enabled;
                    OptionsTests.Click(form, "btEnterLicKey");
                });
                var status = LicenseBase.Instance().GetStatus();
                // In the second dialog the button must be disabled, and the label must show the
                // tested-over-days text with the product name and expiration days.
                ShowActivation(form =>
                {
                    testedKeyButton = OptionsTests.Field<SimpleButton>(form, "btEnterLicKey").Enabled;
                    testedText = OptionsTests.Field<SimpleLabelItem>(form, "lbFreeLicUsageDescription1").Text;
                    form.Close();
                });

                Assert.True(box.Answered);
                Assert.Equal(Resources.Captions_ActivationSuccess, box.Caption);
                Assert.Equal(LicenseStatus.TrialExpired, status);
                Assert.True(freeKeyButton);
                Assert.False(testedKeyButton);
                Assert.Equal(string.Format(Resources.License_YouHaveTestedXProOverYDaysLongIfYouLikeItPleaseBuyIt,
                    Application.ProductName, LicenseBase.Instance().GetExpirationDays()), testedText);
            }
        }

        /// <summary>
        /// The answer exists before ShowDialog, so it is already waiting when the modal form
        /// appears. Answered confirms the action ran.
        /// </summary>
        private static void ShowActivation(Action<ActivateProForm> action)
        {
            using (var answer = new DialogAnswer<ActivateProForm>(action))
            using (var form = new ActivateProForm(string.Empty, false))
            {
                form.ShowDialog();
                Assert.True(answer.Answered);
            }
        }

        /// <summary>
        /// Completed comes from the checker's CheckCompleted event. The download flags are read
        /// from downloadUpdateButton after the wait.
        /// </summary>
        private sealed class CheckResult
        {
            public MessageBoxReader Box;
            public bool Completed;
            public bool DownloadItemShown;
            public bool DownloadTooltip;
        }

        private static string NewerVersion()
        {
            var current = new Version(AppUtilities.GetAppVersion());
            return new Version(current.Major, current.Minor + 1, 0).ToString();
        }

        /// <summary>
        /// Starts the stand-in service with the given newest version (none for null), has the main
        /// form start an update check through the given handler and waits for its end.
        /// </summary>
        private static CheckResult RunCheck(string latestVersion, string handler)
        {
            TestApp.RegisterServices();
            var result = new CheckResult();
            // The configured address is saved and put back in finally, so later tests see the
            // original.
            var address = Settings.Default.Polenter_Support_UpdateProviderService;
            // A port that is free on loopback at this moment, for the service process.
            var port = FreePort();
            // With no version the service is null, and using accepts a null resource.
            using (var service = latestVersion == null ? null : UpdateServiceProcess.Start(port, latestVersion))
            using (var main = new MainFormUnderTest())
            using (var box = new MessageBoxReader(DialogResult.No))
            {
                var form = main.Form;
                var checker = Polenter.Services.AppServices.Instance.GetService<UpdateChecking.UpdateChecker>();
                EventHandler completed = (s, e) => result.Completed = true;
                // WireEvents joins the end of a check to the form's handler.
                main.Join(checker, "CheckCompleted", "CheckForUpdates");
                // Completed records only that the checker raised CheckCompleted.
                checker.CheckCompleted += completed;
                try
                {
                    Settings.Default.Polenter_Support_UpdateProviderService = "http://127.0.0.1:" + port + "/UpdateProviderService.asmx";
                    // ToggleSchedulerClick takes an event's two arguments, while
                    // CheckForUpdatesIfDue takes none.
                    Invoke(form, handler, handler == "ToggleSchedulerClick" ? new object[] { null, null } : new object[0]);
                    // Waits up to 20 seconds, pumping messages, until the check completes or the
                    // checker is idle. A check that never starts ends the wait at once, which is
                    // how the not-due and disabled cases return.
                    WaitFor(() => result.Completed || !checker.GetIsChecking(), 20000);
                    var download = OptionsTests.Field<DevExpress.XtraBars.BarItem>(form, "downloadUpdateButton");
                    // The item counts as shown only when its visibility is Always.
                    result.DownloadItemShown = download.Visibility == DevExpress.XtraBars.BarItemVisibility.Always;
                    result.DownloadTooltip = download.SuperTip != null;
                }
                finally
                {
                    checker.CheckCompleted -= completed;
                    Settings.Default.Polenter_Support_UpdateProviderService = address;
                }
                // The reader is disposed when the using block ends, but the text and caption it
                // read stay available to the caller.
                result.Box = box;
                return result;
            }
        }

        /// <summary>
        /// Calls a private instance method by name. An exception from that method arrives wrapped
        /// in TargetInvocationException.
        /// </summary>
        private static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Polls every 20 ms while pumping the message loop, so timers and events on this thread
        /// keep running. On timeout it returns without failing and leaves the verdict to the
        /// caller's asserts.
        /// </summary>
        private static void WaitFor(Func<bool> done, int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Port 0 lets the system pick a free port. The listener stops at once so the service can
        /// bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs a test body in an application domain of its own with no entry assembly, so that
        /// Application.ProductVersion (AppUtilities.GetAppVersion) is the program's version, as when
        /// Reminder.exe runs, rather than the test runner's. The domain is made once and kept.
        /// </summary>
        internal static class ProgramDomain
        {
            /// <summary>
            /// Created on the first Run and reused by every later one.
            /// </summary>
            private static AppDomain domain;

            /// <summary>
            /// Serializable so DoCallBack can carry the instance and its delegate into the other
            /// domain.
            /// </summary>
            [Serializable]
            private sealed class Guarded
            {
                public CrossAppDomainDelegate Body;

                public void Run()
                {
                    // A failure is stored as text in the domain's data, which Run reads back,
                    // instead of being thrown across the domain boundary.
                    try { Body(); }
                    catch (Exception ex) { AppDomain.CurrentDomain.SetData("error", ex.ToString()); }
                }
            }

            public static void Run(CrossAppDomainDelegate body)
            {
                if (domain == null)
                {
                    // The domain gets the test assembly's folder and config file, so it finds the
                    // same assemblies and settings.
                    var folder = Path.GetDirectoryName(typeof(ProgramDomain).Assembly.Location);
                    var setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = typeof(ProgramDomain).Assembly.Location + ".config" };
                    domain = AppDomain.CreateDomain("program", null, setup);
                }
                // Cleared before each run so an error from an earlier body is not reported again.
                domain.SetData("error", null);
                domain.DoCallBack(new Guarded { Body = body }.Run);
                var error = (string) domain.GetData("error");
                // Rethrown as an xUnit failure carrying the body's exception text.
                if (error != null) throw new Xunit.Sdk.XunitException(error);
            }
        }

        /// <summary>
        /// A main form, built and given its services as OnLoad does, without loading a database;
        /// Dispose puts back the shared state its constructor sets and the event handlers joined.
        /// </summary>
        internal sealed class MainFormUnderTest : IDisposable
        {
            /// <summary>
            /// Field initialisers run before the constructor body builds the form, so these capture
            /// the shared state as it was beforehand.
            /// </summary>
            private readonly DesktopReminderMainRibbonForm mainRibbon = SharedState.GetMainRibbon();
            private readonly Polenter.DesktopReminder.Design.TaskList.TasksXtraUserControl tasks = SharedState.TasksXtraUserControl;
            private readonly Polenter.DesktopReminder.Design.Calendar.CalendarXtraUserControl calendar = SharedState.CalendarXtraUserControl;
            private readonly Polenter.DesktopReminder.Design.Notepad.NotepadXtraUserControl notepad = SharedState.NotepadXtraUserControl;
            private readonly System.Collections.Generic.List<Action> unjoin = new System.Collections.Generic.List<Action>();
            public readonly DesktopReminderMainRibbonForm Form;

            public MainFormUnderTest()
            {
                TestApp.RegisterServices();
                Form = new DesktopReminderMainRibbonForm();
                // Services are injected by hand because the form is never shown here.
                Polenter.Services.AppServices.Instance.InjectServices(Form);
            }

            /// <summary>Subscribes the form's private handler to an event, as WireEvents does.</summary>
            public void Join(object source, string eventName, string handlerName)
            {
                // The handler is bound to Form by name, and its signature must match the event's
                // delegate type or CreateDelegate throws.
                var info = source.GetType().GetEvent(eventName);
                var handler = Delegate.CreateDelegate(info.EventHandlerType, Form,
                    typeof(DesktopReminderMainRibbonForm).GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic));
                info.AddEventHandler(source, handler);
                // Each removal is kept so Dispose detaches exactly what was joined.
                unjoin.Add(() => info.RemoveEventHandler(source, handler));
            }

            public void Dispose()
            {
                // Handlers are removed before the form closes, so the source no longer calls into
                // the closed form.
                foreach (var remove in unjoin) remove();
                TestApp.CloseMainForm(Form);
                SharedState.SetMainRibbon(mainRibbon);
                SharedState.TasksXtraUserControl = tasks;
                SharedState.CalendarXtraUserControl = calendar;
                SharedState.NotepadXtraUserControl = notepad;
            }
        }

        /// <summary>
        /// Builds and starts the stand-in update service (stubs/UpdateService) on 127.0.0.1; stops it
        /// on Dispose.
        /// </summary>
        internal sealed class UpdateServiceProcess : IDisposable
        {
            /// <summary>
            /// Built once and reused by every later start in the same domain.
            /// </summary>
            private static string exe;
            private readonly Process process;

            private UpdateServiceProcess(Process process)
            {
                this.process = process;
            }

            public static UpdateServiceProcess Start(int port, string latestVersion)
            {
                if (exe == null)
                {
                    // Four folders up from the test assembly is taken as the root that holds
                    // stubs/UpdateService.
                    var root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UpdateServiceProcess).Assembly.Location), "../../../.."));
                    var project = Path.Combine(root, "stubs/UpdateService/UpdateService.csproj");
                    // Quiet build that reports errors only. A non-zero exit throws.
                    Run("dotnet", "build \"" + project + "\" -nologo -v q -clp:ErrorsOnly");
                    exe = Path.Combine(root, "stubs/UpdateService/bin/Debug/net48/UpdateService.exe");
                }
                // Runs under mono with the executable, the port, the newest version and a download
                // URL on the same port.
                var info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2} http://127.0.0.1:{1}/download", exe, port, latestVersion))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                var started = new ManualResetEventSlim();
                var process = new Process { StartInfo = info };
                // Startup is judged by an output line containing "listening". The event fires off
                // the test thread, hence the ManualResetEventSlim.
                process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) started.Set(); };
                process.Start();
                process.BeginOutputReadLine();
                // Standard error is read too, so its redirected pipe is drained.
                process.BeginErrorReadLine();
                // Waits up to 20 seconds. A process that never reports listening is killed before
                // the exception is thrown.
                if (!started.Wait(20000))
                {
                    process.Kill();
                    throw new InvalidOperationException("the update service did not start");
                }
                return new UpdateServiceProcess(process);
            }

            private static void Run(string file, string arguments)
            {
                using (var build = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
                {
                    build.WaitForExit();
                    if (build.ExitCode != 0) throw new InvalidOperationException(file + " " + arguments + " failed");
                }
            }

            public void Dispose()
            {
                // Only a running process is killed, and the bounded wait lets it exit before its
                // handle is released.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                process.Dispose();
            }
        }

        /// <summary>
        /// Reads and answers the next message box (Mono's MessageBoxForm, which XtraMessageBox shows).
        /// </summary>
        internal sealed class MessageBoxReader : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the message loop, so it also fires while a modal
            /// box runs its own loop.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            public bool Answered { get; private set; }
            public string Text { get; private set; }
            public string Caption { get; private set; }

            public MessageBoxReader(DialogResult answer)
            {
                timer.Tick += (s, e) =>
                {
                    // The box is found by its type name because its class is not referenced here.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    // Only the first box is read and answered; the timer stops after it.
                    if (box == null || Answered) return;
                    Answered = true;
                    timer.Stop();
                    // The message is read from the private field msgbox_text, and the caption is
                    // the form's title.
                    Text = (string) box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    Caption = box.Text;
                    // Setting DialogResult on a modal form closes it, and the box returns this
                    // answer.
                    box.DialogResult = answer;
                };
                timer.Start();
            }

            public void Dispose()
            {
                // If no box ever appeared, Answered stays false after the timer is disposed.
                timer.Dispose();
            }
        }
    }
}
