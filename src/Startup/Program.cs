/*
 * Starts the reminder desktop application. License validation and tracing are set up first. Main
 * then reads the arguments, which may come from a saved arguments file, migrates and upgrades the
 * settings, and may activate a license from the first argument. It then decides whether to
 * continue, exit or wait for a running copy to close, applies culture settings, shows a splash
 * screen, registers the shared services and runs the main ribbon form. A corrupted configuration
 * file is deleted and the process restarts with its arguments saved, unless an arguments file was
 * already present, in which case a message is shown. The static Log source and the splash form
 * field are shared by the methods here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LogicNP.ShellObjects;
using Polenter.DesktopReminder;
using Polenter.DesktopReminder.Appearance;
using Polenter.DesktopReminder.Design.SplashScreen;
using Polenter.DesktopReminder.Properties;
using Polenter.DesktopReminder.Services;
using Polenter.DesktopReminder.Services.Core;
using Polenter.DesktopReminder.Tools;
using Polenter.DesktopReminder.Tools.Configuration;
using Polenter.Services;
using ae;
using cp;
using App.Scheduling;
using App.Utilities;
using CalendarSync;
using ChangeMonitoring;
using Clocks;
using DateProviders;
using Dialogs;
using Licensing3;
using Licensing4;
using RecentFiles;
using ReminderFiles;
using Reminders;
using Reminders.Editing;
using Reminders.Notifications;
using Reminders2;
using SchedulerPrinting;
using Skins;
using SoundProfiles;
using StatusColors;
using Synchronization2;
using TaskActions;
using Tasks.Commands;
using TaskViews;
using TimeEvents;
using Timing2;
using Tracing;
using UpdateChecking;

namespace Startup
{
    [LicenseProvider(typeof(AppLicenseProvider))]
    internal static partial class Program
    {
        /// <summary>
        /// Key sent to the running copy by WaitForPreviousInstanceToExit before it starts waiting
        /// for that copy to exit.
        /// </summary>
        public const string CloseInstanceKeyName = "CloseInstanceKey";
        /// <summary>
        /// Splash form currently shown, or null when none is showing; ShowSplashScreen and
        /// CloseSplashScreen maintain it so that at most one exists.
        /// </summary>
        private static SplashScreenForm _splashScreenForm;

        /// <summary>
        /// Shared trace source for every message in this class; its listeners come from the
        /// application configuration unless ConfigureTrace adds a log file.
        /// </summary>
        public static TraceSource Log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Program()
        {
            // Runs when the class is first touched, before Main, using the provider named on the
            // class; a failing check throws from the type initializer, so the program stops before
            // any logging is set up.
            LicenseManager.Validate(typeof(Program));
            Log = new TraceSource("DesktopReminderLogger");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            // Written before ConfigureTrace runs, so this entry reaches only listeners that the
            // configuration already gave the source.
            TraceLogger.TraceInformation(Log, string.Format("Program started with args:{0}", string.Join("-", args)));

            Application.EnableVisualStyles();
            // Both calls must come before any window is created, which is why they precede the
            // splash screen and every dialog below.
            Application.SetCompatibleTextRenderingDefault(false);
            LicenseManager.Validate(typeof(Program));

            #region init logging
            // Resolve failures are only logged: each handler returns null, so the runtime still
            // reports the failure as usual. They are hooked early so that load problems in the
            // later startup steps are recorded.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(CurrentDomain_ResourceResolve);
            AppDomain.CurrentDomain.TypeResolve += new ResolveEventHandler(CurrentDomain_TypeResolve);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionOccured);
            ConfigureTrace();
            #endregion

            // When an earlier run saved its arguments to a file (see the
            // ConfigurationErrorsException handler below), those arguments replace the real
            // command line.
            var argumentsFile = new ReminderArgumentsFile();
            var argumentsFileExists = argumentsFile.ArgumentsFileExists();
            if (argumentsFileExists)
            {
                args = argumentsFile.LoadArguments();
                argumentsFile.CanUseArgumentsFile();
            }

            try
            {
                // Settings are migrated and upgraded before any setting is read for culture,
                // sounds or skins below.
                MigrateConfiguration();
                UpdateMigrationConfiguration();
                FontSettings.ApplyDefaultFont();

                // Only the first argument is considered, and only if it names an existing file;
                // that file is then used as a license file.
                var licenseFile = GetFirstCommandLineArgsWhichIsFile(args);
                var isActivated = false;
                if (licenseFile != null)
                {
                    isActivated = LicenseBase.Instance().ActivateFromFile(licenseFile);
                    TraceLogger.TraceInformation(Log, string.Format("License activated from file: {0}", isActivated));
                }

                // Example: with another copy running, a license file that activates gives
                // WaitForPreviousInstance and one that fails gives Exit; without a license file,
                // the restart flag gives WaitForPreviousInstance and anything else gives Exit.
                // With no other copy running, the decision stays Continue whatever the arguments
                // are.
                var decision = StartupDecision.Continue;
                if (IsAnotherInstanceRunning())
                {
                    if (licenseFile != null)
                    {
                        decision = isActivated ? StartupDecision.WaitForPreviousInstance : StartupDecision.Exit;
                    }
                    else if (IsBeingRestarted(args))
                    {
                        decision = StartupDecision.WaitForPreviousInstance;
                    }
                    else
                    {
                        decision = StartupDecision.Exit;
                    }
                }

                switch (decision)
                {
                    case StartupDecision.Exit:
                        return;
                    case StartupDecision.WaitForPreviousInstance:
                        // If the old copy is still running after the wait, the user is told to
                        // restart and this process ends without starting the UI.
                        if (!WaitForPreviousInstanceToExit())
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format(Resources.Install_PreviousVersionOfXIsStillRunning, Application.ProductName));
                            sb.AppendLine(Resources.Install_PleaseRestartTheProgramToUseTheLatestVersion);
                            AppUtilities.ShowMessageBox(sb.ToString(), Application.ProductName,
                                new[] { DialogResult.OK }, SystemIcons.Information, 0);
                            return;
                        }
                        break;
                }

                var uiCulture = GetCultureInfo(Settings.Default.UICulture);
                // GetCultureInfo returns the current culture object itself when the setting is
                // empty or invalid, so this reference check leaves the UI culture alone in that
                // case; the check must run before CurrentCulture is replaced on the next line.
                if (!ReferenceEquals(uiCulture, Thread.CurrentThread.CurrentCulture))
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
                Thread.CurrentThread.CurrentCulture = GetCultureInfo(Settings.Default.Culture);
                // Runs after both cultures are set, because it edits their DateTimeFormat objects.
                SetFirstDayOfWeek();

                var isBeingRestarted = IsBeingRestarted(args);
                // The window starts minimized, with no splash screen, only for an install run that
                // is neither a restart nor a license activation; for example, install flag plus
                // restart flag gives a normal start.
                var startMinimized = IsBeingInstalled(args) && !isBeingRestarted && !isActivated;
                ShowSplashScreen(startMinimized);

                #region register services used by the main form
                // Runs before the main form is constructed, and ends by injecting the registered
                // services.
                RegisterServices();
                #endregion

                var mainForm = new DesktopReminderMainRibbonForm();
                if (startMinimized)
                    mainForm.WindowState = FormWindowState.Minimized;
                // Blocks on the message loop until the main form closes.
                Application.Run(mainForm);
                // Application.Exit leaves the form undisposed, and with it the tray icon.
                mainForm.Dispose();
            }
            catch (ConfigurationErrorsException ex)
            {
                TraceLogger.TraceError(Log, ex);
                // The corrupted file name is taken only from an inner
                // ConfigurationErrorsException; otherwise null is passed to the delete helper.
                var innerException = ex.InnerException as ConfigurationErrorsException;
                var corruptedFile = innerException != null ? innerException.Filename : null;
                AppUtilities.DeleteFileIfExists(corruptedFile);
                // A restart is tried only when this run did not start from a saved arguments file,
                // so a configuration that is still corrupt after a restart ends in a message
                // instead of another restart. The arguments are saved first so that the restarted
                // process reads them back at startup.
                if (!argumentsFileExists)
                {
                    argumentsFile.SaveArguments(args ?? new string[0]);
                    Application.Restart();
                    return;
                }

                var message = string.Format(Resources.Errors_ConfigurationOfXWasCorruptedPleaseRestartOfContantTheManufacturer, Application.ProductName);
                MessageDialogs.ShowMessage(message);
            }
            catch (Exception ex)
            {
                // Any other startup failure is logged and shown, and Main returns, ending the
                // program.
                TraceLogger.TraceError(Log, ex);
                MessageDialogs.ShowException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        #region logging
        private static void ConfigureTrace()
        {
            var listeners = Log.Listeners.Cast<TraceListener>().ToList();
            // A log file is added only when the source holds exactly the default listener, that
            // is, when the configuration added or removed none; any other setup is left as
            // configured.
            if (listeners.Count != 1 || !(listeners.First() is DefaultTraceListener))
                return;

            var logFolder = AppUtilities.GetLocalAppSubfolderPath();
            AppUtilities.EnsureDirectoryExists(logFolder);
            var logFilePath = Path.Combine(logFolder, "Reminder.exe.log");
            // Deletes the old log, and any file whose name ends in the same text, before the new
            // listener opens it, so each run starts with a fresh log.
            AppUtilities.DeleteFilesMatching(logFolder, "*" + "Reminder.exe.log");
            var listener = new TextWriterTraceListener(logFilePath);
            Log.Listeners.Add(listener);
            // In this setup only errors reach the file; the informational traces used throughout
            // this class are filtered out by the switch.
            Log.Switch.Level = SourceLevels.Error;
            // TraceSource listeners follow these Trace-wide settings, so each entry is flushed at
            // once and writes from different threads are serialized.
            Trace.AutoFlush = true;
            Trace.UseGlobalLock = true;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UnhandledExceptionOccured(object sender, UnhandledExceptionEventArgs e)
        {
            // Only logs and flushes the exception; it does not handle it, so the runtime's usual
            // handling of an unhandled exception goes on afterwards.
            if (e.ExceptionObject != null)
            {
                TraceLogger.TraceError(Log, e.ExceptionObject.ToString());
                Log.Flush();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly CurrentDomain_TypeResolve(object sender, ResolveEventArgs args)
        {
            TraceResolveEvent(Resources.DesktopReminder2_TypeResolveEventOccured, args);

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            TraceResolveEvent(Resources.DesktopReminder2_ResourceResolveEventOccured, args);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            TraceResolveEvent(Resources.DesktopReminder2_AssemblyResolveEventOccured, args);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TraceResolveEvent(string outerException, ResolveEventArgs args)
        {
            // Builds one multi-line entry from the event kind, the requested name, the requesting
            // assembly and the current UI culture, then flushes so the entry is on disk even if
            // the failed load ends the process.
            var sb = new StringBuilder();
            sb.AppendLine(outerException);
            sb.AppendFormat(Resources.DesktopReminder2_WantedAssembly, args.Name);
            sb.AppendFormat(Resources.DesktopReminder2_WasResolvingAssemblyFrom, args.RequestingAssembly);
            sb.AppendFormat(Resources.DesktopReminder2_WasResolvingAssembly, Thread.CurrentThread.CurrentUICulture);

            TraceLogger.TraceError(Log, sb.ToString());
            Log.Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterServices()
        {
            // Each service is registered under the type given in angle brackets, and other code
            // looks it up by that type. Some instances are first stored through SharedState and
            // then registered by reading them back, so the registered object is whatever
            // SharedState returns.
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_RegisteringServices);

            var diskTaskStorage = new DiskTaskStorage();
            AppServices.Instance.AddService<ITaskStorage>(diskTaskStorage);

            SharedState.SetPrimaryStore(new SyncManager());
            AppServices.Instance.AddService<SyncManager>(SharedState.GetPrimaryStore());
            AppServices.Instance.AddService<CalendarSyncController>(new CalendarSyncController());

            SharedState.SetPageCache(new SystemClock());
            AppServices.Instance.AddService<IDateSource>(SharedState.GetPageCache());

            var timeTicker = new TimeTicker();
            AppServices.Instance.AddService<ITimeNotifier>(timeTicker);

            var minuteChangeWatcher = new MinuteChangeWatcher();
            // The check interval comes from settings and is set before the watcher is registered.
            minuteChangeWatcher.MinuteCountBetweenChecking =
                Settings.Default.MinuteCountBetweenCheckingForDatabaseChange;
            AppServices.Instance.AddService<IChangeMonitor>(minuteChangeWatcher);

            var notificationCoordinator = new NotificationCoordinator();
            AppServices.Instance.AddService<ITaskCommands>(notificationCoordinator);

            var reminderScheduler = new ReminderScheduler();
            AppServices.Instance.AddService<ReminderScheduler>(reminderScheduler);
            AppServices.Instance.AddService<EditorRegistry>(new EditorRegistry());

            var reminderSounds = new ReminderSounds();
            AppServices.Instance.AddService<ReminderSounds>(reminderSounds);
            // The sound file paths are set after registration, but still before InjectServices
            // runs at the end.
            reminderSounds.SingleSoundFile = Settings.Default.SingleSoundFile;
            reminderSounds.RepeatedSoundFile = Settings.Default.RepeatedSoundFile;
            AppServices.Instance.AddService<SoundProfileController>(new SoundProfileController());

            SharedState.SetBackupStore(new SchedulerPrinter());
            AppServices.Instance.AddService<SchedulerPrinter>(SharedState.GetBackupStore());

            SharedState.SetAppSettings(new TaskCommandHandler());
            AppServices.Instance.AddService<TaskCommandHandler>(SharedState.GetAppSettings());
            AppServices.Instance.AddService<UpdateChecker>(new UpdateChecker());

            var skinSettings = new SkinSettings();
            // The saved skin is applied here, before the main form is created.
            skinSettings.ApplySavedSkin();
            AppServices.Instance.AddService<SkinSettings>(skinSettings);
            AppServices.Instance.AddService<StatusColorProvider>(new StatusColorProvider());
            AppServices.Instance.AddService<RecentFileList>(new RecentFileList());

            SharedState.SetDataProvider(new SelectionForwarder());
            AppServices.Instance.AddService<SelectionForwarder>(SharedState.GetDataProvider());

            // must be last, because inject is called here
            AppServices.Instance.InjectServices();
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_RegisteringServicesEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAnotherInstanceRunning()
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_CheckingAlreadyRunningReminder);
            try
            {
                SingleInstanceComponent.ApplicationID = "DesktopReminder2";
                // Another copy counts as running when NotifyExistingInstance returns false; the
                // returned value is that call's negation.
                var result = !SingleInstanceComponent.NotifyExistingInstance(null);
                TraceLogger.TraceInformation(Log, string.Format(Resources.DesktopReminder2_CheckingAlreadyRunningReminderResults, result));
                return result;
            }
            catch (AbandonedMutexException ex)
            {
                TraceLogger.TraceError(Log, ex);
                return false;
            }
            catch (Exception ex)
            {
                TraceLogger.TraceError(Log, ex);

                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool WaitForPreviousInstanceToExit()
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_CheckingAlreadyRunningReminder);

            SingleInstanceComponent.ApplicationID = "DesktopReminder2";
            // The close-instance key is sent to the running copy before polling starts. The copy
            // is then checked about every 2 seconds for about 6 seconds, which gives at most four
            // checks, at 0, 2, 4 and 6 seconds.
            SingleInstanceComponent.NotifyExistingInstance(CloseInstanceKeyName);

            var retryUntil = DateTime.Now.AddSeconds(6);

            // Returns true as soon as a check finds no other copy, and false once the six-second
            // deadline passes. Each check goes through IsAnotherInstanceRunning, so an exception
            // that method rethrows leaves this loop too.
            while (retryUntil >= DateTime.Now)
            {
                if (!IsAnotherInstanceRunning())
                {
                    TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_ProgramWasNotRunningNow);
                    return true;
                }
                Thread.Sleep(new TimeSpan(0, 0, 2));
            }

            TraceLogger.TraceWarning(Log, Resources.DesktopReminder2_ProgramWasRunningNow);
            return false;
        }

        #region configuration

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MigrateConfiguration()
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_MigratingConfiguration);
            try
            {
                // Any migration failure is logged and startup continues with the settings as they
                // are.
                var migrator = new ConfigurationMigrator();
                migrator.Migrate();
            }
            catch (Exception ex)
            {
                TraceLogger.TraceError(Log, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetFirstDayOfWeek()
        {
            var firstDayOfWeek2 = Settings.Default.FirstDayOfWeek2;

            // Only 0 to 6 are applied; any other stored value, such as -1, keeps each culture's
            // own first day of the week.
            if (firstDayOfWeek2 >= 0 && firstDayOfWeek2 <= 6)
            {
                Thread.CurrentThread.CurrentUICulture.DateTimeFormat.FirstDayOfWeek =
                    DateTimeTools.GetFirstDayOfWeekFromInt(firstDayOfWeek2);
                Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek =
                    DateTimeTools.GetFirstDayOfWeekFromInt(firstDayOfWeek2);
            }

        }
        #endregion

        #region migration configuration

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateMigrationConfiguration()
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_CheckingForUpdates);
            var version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            TraceLogger.TraceInformation(Log, "Application version: " + version);

            // A matching stored version means the settings were already upgraded for this build,
            // so nothing is saved.
            if (version == Settings.Default.Version)
            {
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_NoUpdates);
                return;
            }

            #region update backup configurations
            try
            {
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_UpgradeConfiguration);
                // Upgrade copies values from the settings of the previous version. A failure is
                // only logged, and the new version is still saved below, so the upgrade is not
                // retried on the next start.
                Settings.Default.Upgrade();
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_IsConfigurationUpgraded);
            }
            catch (Exception ex)
            {
                TraceLogger.TraceError(Log, string.Format(Resources.DesktopReminder2_IsConfigurationUpgradedHasProblem,
                    ex));
            }
            #endregion

            #region update version number
            Settings.Default.Version = version;
            // Saved together with the version, so the next start of the same build returns early
            // at the version check.
            Settings.Default.UpdateVersion = string.Empty;
            Settings.Default.Save();
            TraceLogger.TraceInformation(Log, "Configuration saved.");
            #endregion
        }
        #endregion

        #region culture
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CultureInfo GetCultureInfo(string culture)
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetCultureInfo);
            // An empty setting and a name the CultureInfo constructor rejects both fall back to
            // the thread's current culture object, which Main relies on for its reference check.
            if (String.IsNullOrEmpty(culture))
            {
                var currentResult = Thread.CurrentThread.CurrentCulture;
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetCultureInfoName + currentResult);
                return currentResult;
            }

            try
            {
                var result = new CultureInfo(culture);
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetCultureInfoName + result);
                return result;
            }
            catch
            {
                // For example, a stored name that is not a known culture makes the constructor
                // throw, and the current culture is returned after the error is logged.
                TraceLogger.TraceError(Log, String.Format(Resources.DesktopReminder2_CultureNameParsingError, culture));

                var defaultResult = Thread.CurrentThread.CurrentCulture;
                TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetCultureInfoName + defaultResult);
                return defaultResult;

            }
        }
        #endregion

        #region check for other instances
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFirstCommandLineArgsWhichIsFile(IEnumerable<string> args)
        {
            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetFirstCommandLineArgsWhichIsFile);
            if (args == null)
                return null;

            var list = new List<string>(args);
            if (list.Count == 0)
                return null;

            var firstArg = list[0];
            // Example: for the arguments "a.lic", "-x" the result is "a.lic" if that file exists;
            // for "-x", "a.lic" the result is null, because later arguments are never checked.
            if (!File.Exists(firstArg))
                return null;


            TraceLogger.TraceInformation(Log, Resources.DesktopReminder2_GetFirstCommandLineArgsWhichIsFile + firstArg);
            return firstArg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsBeingInstalled(IEnumerable<string> args)
        {
            if (args == null)
                return false;

            const string arg = Constants.InstallerFlag;
            // Matching is by substring through AreCommandLineArgsContaining, so the flag may sit
            // inside a longer argument.
            var isBeingInstalled = AreCommandLineArgsContaining(args, arg);
            TraceLogger.TraceInformation(Log, string.Format(Resources.DesktopReminder2_IsBeingInstalledIs, isBeingInstalled));

            return isBeingInstalled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsBeingRestarted(IEnumerable<string> args)
        {
            if (args == null)
                return false;

            const string arg = Constants.RestartFlag;
            // Same substring test as IsBeingInstalled, with the restart flag; null arguments count
            // as not restarting.
            var isBeingRestarted = AreCommandLineArgsContaining(args, arg);
            TraceLogger.TraceInformation(Log, string.Format(Resources.DesktopReminder2_IsBeingInstalledIs, isBeingRestarted));

            return isBeingRestarted;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool AreCommandLineArgsContaining(IEnumerable<string> args, string wantedArg)
        {
            foreach (var arg in args)
            {
                // Substring match that ignores case under the current culture: with the wanted
                // text "ab", the argument "xAB1" matches. It stops at the first match, and an
                // empty sequence gives false.
                if (arg.IndexOf(wantedArg, StringComparison.CurrentCultureIgnoreCase) > -1)
                    return true;
            }
            return false;
        }


        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowSplashScreen(bool startMinimized)
        {
            // Any splash form already showing is closed first, so repeated calls leave at most one
            // on screen.
            CloseSplashScreen();

            if (startMinimized)
                return;

            TraceLogger.TraceInformation(Log, "Showing splash screen");
            _splashScreenForm = new SplashScreenForm();
            _splashScreenForm.FormBorderStyle = FormBorderStyle.None;
            _splashScreenForm.StartPosition = FormStartPosition.CenterScreen;
            _splashScreenForm.Show();
            // Refresh paints the form at once, since no message loop runs until Application.Run in
            // Main.
            _splashScreenForm.Refresh();
            TraceLogger.TraceInformation(Log, "Splash screen shown");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseSplashScreen()
        {
            if (_splashScreenForm != null)
            {
                _splashScreenForm.Close();
            }
            // Cleared even when nothing was showing, so the method can be called any number of
            // times.
            _splashScreenForm = null;
        }

        internal static bool IsEnabled()
        {
            // Returns the fixed value true; IsDisabled below returns the fixed value false.
            return true;
        }

        internal static bool IsDisabled()
        {
            return false;
        }
    }
}
