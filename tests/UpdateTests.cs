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
        public void ManualCheckAgainstTheServiceReportsANewerVersion()
        {
            var current = new Version(AppUtilities.GetAppVersion());
            var newer = new Version(current.Major, current.Minor + 1, 0).ToString();
            using (new SettingsSnapshot())
            {
                var box = CheckForUpdatesAgainst(newer);

                Assert.Equal(Resources.Captions_UpdateInfo, box.Caption);
                Assert.Contains(Resources.NewProgramVersionIsAvailable, box.Text);
                Assert.Contains(newer, box.Text);
                Assert.Equal(newer, Settings.Default.UpdateVersion);
                Assert.StartsWith("http://127.0.0.1:", Settings.Default.UpdateUrl);
            }
        }

        [Fact]
        public void ManualCheckAgainstTheServiceWithTheSameVersionSaysThisIsTheLatest()
        {
            using (new SettingsSnapshot())
            {
                var box = CheckForUpdatesAgainst(AppUtilities.GetAppVersion());

                Assert.Contains(Resources.ThisIsTheLatestProgramVersion, box.Text);
                Assert.DoesNotContain(Resources.NewProgramVersionIsAvailable, box.Text);
                Assert.Equal(AppUtilities.GetAppVersion(), Settings.Default.UpdateVersion);
            }
        }

        [Fact]
        public void ManualCheckWithNoServiceShowsTheErrorAndKeepsTheLastCheckDate()
        {
            using (new SettingsSnapshot())
            {
                var lastCheck = new DateTime(2001, 2, 3);
                Settings.Default.UpdateLastCheck = lastCheck;

                var box = CheckForUpdatesAgainst(null);

                Assert.Equal(Resources.Captions_UpdateError, box.Caption);
                Assert.Equal(lastCheck, Settings.Default.UpdateLastCheck);
            }
        }

        [Fact]
        public void KeyFileIsRefusedAndTheStatusStaysFree()
        {
            using (new SettingsSnapshot())
            using (var box = new MessageBoxAnswer(DialogResult.OK))
            {
                Settings.Default.IsProActive = false;
                LicenseBase.Instance().ResetStatus();
                var keyFile = Path.Combine(Path.GetDirectoryName(TestApp.NewDatabasePath()), "key.license");
                File.WriteAllText(keyFile, "<License>not a key</License>");

                var activated = LicenseBase.Instance().ActivateFromFile(keyFile);

                Assert.False(activated);
                Assert.True(box.Answered);
                Assert.Equal(Resources.Captions_ActivationError, box.Caption);
                Assert.Equal(LicenseStatus.Free, LicenseBase.Instance().GetStatus());
                Assert.False(Settings.Default.IsProActive);
            }
        }

        [Fact]
        public void TrialButtonEndsInTheStatusFileLicenseComputesWithoutATrialKey()
        {
            TestApp.RegisterServices();
            using (new SettingsSnapshot())
            using (var box = new MessageBoxAnswer(DialogResult.OK))
            {
                Settings.Default.IsProActive = false;
                LicenseBase.Instance().ResetStatus();
                bool freeKeyButton = false, testedKeyButton = true;
                string testedText = null;

                ShowActivation(form =>
                {
                    freeKeyButton = OptionsTests.Field<SimpleButton>(form, "btEnterLicKey").Enabled;
                    OptionsTests.Click(form, "btEnterLicKey");
                });
                var status = LicenseBase.Instance().GetStatus();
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
        /// Starts the stand-in service with the given newest version (none for null), runs the main
        /// form's manual update check against it and returns the message it shows.
        /// </summary>
        private static MessageBoxAnswer CheckForUpdatesAgainst(string latestVersion)
        {
            TestApp.RegisterServices();
            var address = Settings.Default.Polenter_Support_UpdateProviderService;
            var mainRibbon = SharedState.GetMainRibbon();
            var tasks = SharedState.TasksXtraUserControl;
            var calendar = SharedState.CalendarXtraUserControl;
            var notepad = SharedState.NotepadXtraUserControl;
            var port = FreePort();
            using (var service = latestVersion == null ? null : UpdateServiceProcess.Start(port, latestVersion))
            using (var form = new DesktopReminderMainRibbonForm())
            using (var box = new MessageBoxAnswer(DialogResult.No))
            {
                try
                {
                    Settings.Default.Polenter_Support_UpdateProviderService = "http://127.0.0.1:" + port + "/UpdateProviderService.asmx";
                    Polenter.Services.AppServices.Instance.InjectServices(form);
                    var checker = AppServicesGet<UpdateChecking.UpdateChecker>();
                    // WireEvents joins the check's end to the form's handler this way.
                    var handler = (EventHandler) Delegate.CreateDelegate(typeof(EventHandler), form,
                        typeof(DesktopReminderMainRibbonForm).GetMethod("CheckForUpdates", BindingFlags.Instance | BindingFlags.NonPublic));
                    checker.CheckCompleted += handler;
                    try
                    {
                        Invoke(form, "ToggleSchedulerClick", null, null);
                        WaitFor(() => box.Answered && !checker.GetIsChecking(), 20000);
                    }
                    finally
                    {
                        checker.CheckCompleted -= handler;
                    }
                }
                finally
                {
                    Settings.Default.Polenter_Support_UpdateProviderService = address;
                    SharedState.SetMainRibbon(mainRibbon);
                    SharedState.TasksXtraUserControl = tasks;
                    SharedState.CalendarXtraUserControl = calendar;
                    SharedState.NotepadXtraUserControl = notepad;
                }
                Assert.True(box.Answered, "no message was shown");
                return box;
            }
        }

        private static T AppServicesGet<T>() where T : class
        {
            return Polenter.Services.AppServices.Instance.GetService<T>();
        }

        private static void Invoke(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        internal static void WaitFor(Func<bool> done, int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Builds and starts the stand-in update service (stubs/UpdateService) on 127.0.0.1; stops it
    /// on Dispose.
    /// </summary>
    internal sealed class UpdateServiceProcess : IDisposable
    {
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
                var root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UpdateServiceProcess).Assembly.Location), "../../../.."));
                var project = Path.Combine(root, "stubs/UpdateService/UpdateService.csproj");
                Run("dotnet", "build \"" + project + "\" -nologo -v q -clp:ErrorsOnly");
                exe = Path.Combine(root, "stubs/UpdateService/bin/Debug/net48/UpdateService.exe");
            }
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2} http://127.0.0.1:{1}/download", exe, port, latestVersion))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            var started = new ManualResetEventSlim();
            var process = new Process { StartInfo = info };
            process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) started.Set(); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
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
    internal sealed class MessageBoxAnswer : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        public bool Answered { get; private set; }
        public string Text { get; private set; }
        public string Caption { get; private set; }

        public MessageBoxAnswer(DialogResult answer)
        {
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null || Answered) return;
                Answered = true;
                timer.Stop();
                Text = (string) box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                Caption = box.Text;
                box.DialogResult = answer;
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
