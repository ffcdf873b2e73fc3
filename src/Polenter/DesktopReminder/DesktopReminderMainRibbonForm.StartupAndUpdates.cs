/*
 * Runs the ribbon form's startup, periodic refresh and update-check flow. OnLoad injects services,
 * initializes the child controls, loads the reminder profile and restores the database. It then
 * posts ReloadAfterStart, which finishes the heavier setup once loading is done. That method ends
 * by calling CheckForUpdatesIfDue, which may start an asynchronous check on dataChangeNotifier.
 * CheckForUpdates reports the outcome, stores the version data in Settings and refreshes the
 * download button's tooltip. The isClosing flag, which CheckForUpdatesIfDue sets, decides whether
 * CheckForUpdates shows any message boxes.
 */
namespace Polenter.DesktopReminder {
    using System;
    using System.IO;
    using System.ServiceModel;
    using System.Text;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;

    using LogicNP.ShellObjects;

    using Polenter.DesktopReminder.Properties;
    using Polenter.Services;
    using System.Net.NetworkInformation;

    using App.Events;
    using App.Utilities;
    using Licensing4;
    using Resources2;
    using Resources3;
    using Startup;
    using Tracing;

    public partial class DesktopReminderMainRibbonForm : RibbonForm
    {
        #region Control action handlers
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSyncTasksClick(object sender, EventArgs e)
        {
            // While the database service reports itself active, the click does nothing, so
            // contexts are not recomputed on top of a running operation.
            if (databaseService.IsActive())
            {
                return;
            }

            // Contexts are recomputed from the clock's current time, using the overload called
            // with true, and then the menu is refreshed to match the new state.
            databaseService.Tasks.UpdateContexts(
                clock.GetCurrentTime(true));

            UpdateMenuVisibility();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnHelpClick(object sender, EventArgs e)
        {
            StartRefreshTimer();
        }
        #endregion
        #region Control handlers
        #region Updates
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckForUpdates(object sender, EventArgs e)
        {
            StringBuilder messageBuilder = null;

            string currentVersion = null;

            try
            {
                // On a failed check the method returns before UpdateLastCheck is written and
                // before Settings.Default.Save runs. The last-check date therefore stays old, so
                // the next CheckForUpdatesIfDue still treats a check as due.
                if (dataChangeNotifier.GetUpdateError() != null)
                {
                    if (!isClosing)
                    {
                        XtraMessageBox.Show(
                            dataChangeNotifier.GetUpdateError().Message,
                            Resources.Captions_UpdateError,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    return;
                }

                // Only the date part is stored, so the seven-day test in CheckForUpdatesIfDue
                // compares against midnight of the check day.
                Settings.Default.UpdateLastCheck =
                    clock.GetCurrentTime().Date;

                // StoreUpdateInfo and the tooltip refresh run only when a response exists, because
                // StoreUpdateInfo dereferences the response without a null test.
                if (dataChangeNotifier.GetUpdateResponse() != null)
                {
                    StoreUpdateInfo();

                    RefreshUpdateTooltip();
                }

                // When isClosing is set, no dialog is shown, but the settings are still saved and
                // the menu is still refreshed.
                if (!isClosing)
                {
                    messageBuilder = new StringBuilder();

                    currentVersion = AppUtilities.GetAppVersion();

                    // Availability is judged by AppUtilities against the stored data, which
                    // StoreUpdateInfo has just written when a response arrived.
                    if (AppUtilities.IsUpdateAvailable())
                    {
                        messageBuilder.AppendLine(Resources.NewProgramVersionIsAvailable);

                        messageBuilder.AppendLine(string.Format(
                            StringTable.DecodeString(3264),
                            Resources.Captions_CurrentVersion,
                            currentVersion));

                        messageBuilder.AppendLine(string.Format(
                            StringTable.DecodeString(3264),
                            Resources.Captions_LatestVersion,
                            Settings.Default.UpdateVersion));

                        messageBuilder.AppendLine();

                        messageBuilder.AppendLine(Resources.Question_StartUpdateNow);

                        DialogResult dialogResult =
                            XtraMessageBox.Show(
                                messageBuilder.ToString(),
                                Resources.Captions_UpdateInfo,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information);

                        // Answering Yes reuses the download button's own click handler rather than
                        // starting the download here.
                        if (dialogResult == DialogResult.Yes)
                        {
                            downloadUpdateButton.PerformClick();
                        }
                    }
                    else
                    {
                        messageBuilder.AppendLine(string.Format(
                            Resources.YouAreWorkingWithDesktopReminderVX,
                            currentVersion));

                        messageBuilder.AppendLine(Resources.ThisIsTheLatestProgramVersion);

                        XtraMessageBox.Show(
                            messageBuilder.ToString(),
                            Resources.Captions_UpdateInfo,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }

                Settings.Default.Save();

                UpdateMenuVisibility();
            }
            finally
            {
                // The check command is re-enabled whether the check failed, succeeded or threw.
                // CheckForUpdatesIfDue disables it before starting a check.
                checkUpdateItem.Enabled = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshUpdateTooltip()
        {
            SuperToolTipSetupArgs setupArgs = null;

            StringBuilder messageBuilder = null;

            SuperToolTip superToolTip = null;

            // Any existing tooltip is disposed and cleared first, so each call replaces it rather
            // than stacking a new one. When no update is available, the button is left with no
            // tooltip at all.
            if (downloadUpdateButton.SuperTip != null)
            {
                downloadUpdateButton.SuperTip.Dispose();

                downloadUpdateButton.SuperTip = null;
            }

            if (!AppUtilities.IsUpdateAvailable())
            {
                return;
            }

            setupArgs = new SuperToolTipSetupArgs();

            setupArgs.Title.Text = Resources.Captions_DownloadUpdate;

            messageBuilder = new StringBuilder();

            // The content has two lines, current and latest version, built with the same format
            // string that CheckForUpdates uses for its dialog.
            messageBuilder.AppendLine(string.Format(
                StringTable.DecodeString(3264),
                Resources.Captions_CurrentVersion,
                AppUtilities.GetAppVersion()));

            messageBuilder.AppendLine(string.Format(
                StringTable.DecodeString(3264),
                Resources.Captions_LatestVersion,
                Settings.Default.UpdateVersion));

            setupArgs.Contents.Text = messageBuilder.ToString();

            superToolTip = new SuperToolTip();

            superToolTip.Setup(setupArgs);

            downloadUpdateButton.SuperTip = superToolTip;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StoreUpdateInfo()
        {
            // The response is read twice, once per field, and both values are copied into the
            // application settings. They are written to disk only by a later
            // Settings.Default.Save.
            Settings.Default.UpdateVersion =
                dataChangeNotifier.GetUpdateResponse().Version;

            Settings.Default.UpdateUrl =
                dataChangeNotifier.GetUpdateResponse().UpdateUrl;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshCaption()
        {
            // The ribbon caption is set first and the window text is copied from it, so both
            // always show the same string before subscribers are notified.
            ribbonControl.ApplicationCaption = GetApplicationCaption();

            this.Text = ribbonControl.ApplicationCaption;

            OnApplicationCaptionChanged();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetApplicationCaption()
        {
            // A null, empty or whitespace connection name falls back to the bare product name.
            if (string.IsNullOrWhiteSpace(databaseService.GetConnectionName()))
            {
                return Application.ProductName;
            }

            // Only the file name without extension is used, for example a connection name of
            // C:\data\Work.db gives Work, which is then formatted together with the product name.
            string databaseName =
                Path.GetFileNameWithoutExtension(databaseService.GetConnectionName());

            return string.Format(
                StringTable.DecodeString(2768),
                databaseName,
                Application.ProductName);
        }

        internal event EventHandler CaptionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscription: the loop reads the handler, builds a combined delegate
                // and swaps it in only if the field still holds the value it read. If another
                // thread changed the field in between, CompareExchange returns a different
                // delegate and the loop retries.
                do
                {
                    EventHandler deleg = this.captionChangedHandler;

                    EventHandler deleg1 = deleg;

                    EventHandler deleg2 = System.Delegate.Combine(deleg1, value) as EventHandler;

                    deleg = System.Threading.Interlocked.CompareExchange(ref this.captionChangedHandler, deleg2, deleg1);

                    if (deleg == deleg1)
                    {
                        return;
                    }
                }
                while (true);
            }
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-swap retry as in add, but with Delegate.Remove. Removing a
                // handler that is not subscribed leaves the chain unchanged.
                do
                {
                    EventHandler current = this.captionChangedHandler;

                    EventHandler deleg = current;

                    EventHandler deleg2 = System.Delegate.Remove(deleg, value) as EventHandler;

                    current = System.Threading.Interlocked.CompareExchange(ref this.captionChangedHandler, deleg2, deleg);

                    if (current == deleg)
                    {
                        return;
                    }
                }
                while (true);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnApplicationCaptionChanged()
        {
            // The handler is copied to a local first, so a concurrent unsubscribe between the null
            // test and Invoke cannot cause a null dereference.
            EventHandler deleg = this.captionChangedHandler;

            if (deleg != null)
            {
                deleg.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshSoundModeButton(object sender, EventArgs e)
        {
            ch.ProfileMode value = reminderService.GetProfile().GetMode();

            // Any mode other than BeQuiet or RepeatSound falls through to the single-sound glyphs
            // and hint.
            if (value == ch.ProfileMode.BeQuiet)
            {
                soundButton.LargeGlyph = Glyphs.sound_mute_32_32_32;

                soundButton.Glyph = Glyphs.sound_mute_16_16_32;

                soundButton.Hint = Resources.SoundMode_BeQuiet;
            }
            else if (value == ch.ProfileMode.RepeatSound)
            {
                soundButton.LargeGlyph = Glyphs.sound_repeat_32_32_32;

                soundButton.Glyph = Glyphs.sound_repeat_16_16_32;

                soundButton.Hint = Resources.SoundMode_RepeatSound;
            }
            else
            {
                soundButton.LargeGlyph = Glyphs.sound_32_32_32;

                soundButton.Glyph = Glyphs.sound_16_16_32;

                soundButton.Hint = Resources.SoundMode_SingleSound;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnScheduleCheck(object sender, TimeTickEventArgs e)
        {
            UpdateClockCaption(e.GetTime());
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnStartupTimer(object sender, EventArgs e)
        {
            RefreshCaption();

            UpdateMenuVisibility();

            RefreshSyncButtonState();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshSyncButtonState()
        {
            // The file watcher is switched on only while the license reports the program as
            // licensed, and it is re-evaluated at startup and after ReloadAfterStart.
            fileWatcher.Enabled = LicenseBase.Instance().IsLicensed();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnNewInstanceRequested(
      object sender, NewInstanceEventArgs e)
        {
            TraceLogger.TraceInformation(Program.Log, StringTable.DecodeString(3268));

            // A second instance is always refused, and its request is handled by this running
            // instance instead.
            e.AllowInstance = false;

            if (e.Data != null &&
                e.Data.ToString() == StringTable.DecodeString(3272))
            {
                // The exit is posted with BeginInvoke, so this handler returns to its caller
                // before the application starts shutting down.
                BeginInvoke((MethodInvoker)ExitApplication);
                return;
            }

            // Any other request, including one with null data, brings the existing window forward.
            mainWindow.ShowWindow();

            TraceLogger.TraceInformation(
                Program.Log,
                StringTable.DecodeString(3276) + e.AllowInstance);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            const int WM_SYSCOMMAND = 0x0112;

            const int SC_MINIMIZE = 0xF020;

            int returnValue;

            if (WM_SYSCOMMAND == m.Msg)
            {
                // In WM_SYSCOMMAND the low four bits of wParam are used by the system, so they are
                // masked off. For example, 0xF022 & 0xFFF0 = 0xF020, which still matches
                // SC_MINIMIZE.
                returnValue =
                    m.WParam.ToInt32() & 0xFFF0;

                if (SC_MINIMIZE == returnValue)
                {
                    // Minimize is redirected to the tray button, and returning here without
                    // calling base stops the normal minimize.
                    minimizeToTrayButton.PerformClick();
                    return;
                }
            }

            base.WndProc(ref m);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            // The exitMode guard makes initialization run only once: a second OnLoad, or one after
            // exit has begun, is ignored.
            if (exitMode != ExitMode.None)
            {
                return;
            }

            exitMode = ExitMode.Loading;

            try
            {
                AppServices.Instance.InjectServices(this);

                notepadControl.Initialize(refreshViewItem);

                calendarControl.Initialize();

                tasksControl.Initialize(categoryMenu, noteMenu, refreshViewItem);

                CreateSoundProfilePopup();

                ConfigureToolTipDelay();

                // WireEvents runs after the tray controller exists, and before the profile is
                // loaded and the clock caption is drawn.
                mainWindow = CreateTrayController();

                WireEvents();

                reminderService.LoadProfile();

                UpdateClockCaption(clock.GetCurrentTime());

                string databaseFilename =
                   Settings.Default.CurrentDatabaseFilename;

                // If the database cannot be restored, the form closes and exitMode stays at
                // Loading, never reaching Loaded.
                if (!RestoreBackup(databaseFilename, true))
                {
                    Close();

                    return;
                }

                RaiseTabPageChanged();

                // Posting ReloadAfterStart defers the remaining work until the message loop runs,
                // which is after OnLoad has returned and the splash screen is closed.
                BeginInvoke((MethodInvoker)ReloadAfterStart);

                exitMode = ExitMode.Loaded;

                return;
            }
            finally
            {
                // The splash screen is closed on every path, including the early return after a
                // failed restore and any exception.
                Program.CloseSplashScreen();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            tasksControl.Focus();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReloadAfterStart()
        {
            // Repainting first makes the form visible before the slower steps below.
            this.Refresh();

            // instanceNotifier is enabled only here, after load. The first schedule tick is then
            // simulated manually a few lines below so the clock caption is current without waiting
            // for the timer.
            instanceNotifier.Enabled = true;

            CheckReminders();

            databaseService.Tasks.UpdateContexts(
                clock.GetCurrentTime(true));

            UpdateMenuVisibility();

            RefreshSyncButtonState();

            OnScheduleCheck(instanceNotifier, new TimeTickEventArgs(clock.GetCurrentTime()));

            ApplyDesktopSettings();

            RegisterServices();

            RefreshUpdateTooltip();

            // The automatic update check comes last, after services are registered and the tooltip
            // shows any update already known from Settings.
            CheckForUpdatesIfDue();
        }

        #endregion

        #region Updates
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckForUpdatesIfDue()
        {
            if (!Settings.Default.AutoCheckForUpdates)
            {
                return;
            }

            // A check is due only when the last check is at least seven days old. With a last
            // check three days ago it is later than now minus seven days, so the method returns.
            // With one eight days ago it proceeds.
            if (Settings.Default.UpdateLastCheck > clock.GetCurrentTime().AddDays(-7d))
            {
                return;
            }

            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return;
            }

            // An update check already in progress is not started a second time.
            if (dataChangeNotifier.GetIsChecking())
            {
                return;
            }

            // Setting isClosing before starting the check makes CheckForUpdates skip all of its
            // dialogs for this automatic check. It still saves the results and refreshes the
            // tooltip.
            isClosing = true;

            // The menu command stays disabled until the finally block in CheckForUpdates turns it
            // back on.
            checkUpdateItem.Enabled = false;

            dataChangeNotifier.CheckForUpdates();
        }
        #endregion

    }

}
