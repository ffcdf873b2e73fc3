/*
 * Handles the main ribbon form's startup, tab switching, license checks and file-menu commands.
 * The constructor publishes the form and its tab controls through SharedState and restores the
 * window. Tab changes run each page's listener exit and enter calls, then start a one-shot timer
 * on unlicensed copies. That timer may pull the user off the calendar tab or check task grouping.
 * Database opening runs through a retry loop driven by a resolver's chosen action, and the import
 * and export handlers refresh the database service after they finish.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using Polenter.DesktopReminder.Design;
using Polenter.DesktopReminder.Design.Backup;
using Polenter.DesktopReminder.Design.ExitConfirmation;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using ae;
using App.Calendar;
using App.Import;
using App.Scheduling2;
using App.Utilities;
using Autostart;
using bg;
using CalendarSync;
using Counting;
using Database;
using DateUtilities;
using Dialogs;
using dm;
using Import;
using Licensing4;
using ProfileModels;
using Resources3;
using RibbonTabs;
using Scheduling3;
using Startup;
using Startup3;
using TaskConversion;
using TaskStorage;
using Tracing;

namespace Polenter.DesktopReminder
{
    /// <summary>
	/// The main form with the ribbon menu.
	/// </summary>
	public partial class DesktopReminderMainRibbonForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		#region Constructors

		/// <summary>
		/// Builds the layout, gives its items the names the form's code uses and restores the
		/// saved window state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DesktopReminderMainRibbonForm()
		{
			// The form registers itself before the layout exists. The controls are copied into
			// SharedState only after BuildLayout, because that is where they are assigned.
			SharedState.SetMainRibbon(this);
			BuildLayout();
			SharedState.TasksXtraUserControl = tasksControl;
			SharedState.CalendarXtraUserControl = calendarControl;
			SharedState.NotepadXtraUserControl = notepadControl;

			// The layout's items under the names the form's code uses.
			minimizeToTrayButton = minimizeBarItem;
			// These fields alias layout items that already exist, so an item and its alias always
			// refer to the same object.
			showItem = bbtnShowMenuItem;
			exitItem = bbtnHideMenuItem;
			soundButton = soundBarItem;
			listPopup = recentDatabasesPopupMenu;
			profileList = recentDatabasesListItem;
			downloadUpdateButton = downloadBarItem;
			checkUpdateItem = downloadHelpBarItem;
			exportButton = favoriteBarItem;
			exitAppButton = bookmarkBarItem;
			refreshViewItem = refreshBarItem;
			categoryMenu = contextSubItem;
			noteMenu = moreSubItem;
			optionsMenu = databaseSubItem;
			backupMenu = exportSubItem;
			proButton = organizeBarItem;
			importICalButton = importDataBarItem;
			exportTasksButton = exportBarItem;
			restoreBackupButton = databaseInfoBarItem;
			restoreLayoutButton = updateBarItem;

			// Runs last, after every item is built and aliased, so the restored state applies to a
			// complete form.
			RestoreWindowState();
		}

		/// <summary>
		/// Registers the reminder scheduler as a service.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RegisterServices()
		{
			// The scheduler is registered before injection, so it is already available from
			// AppServices while its own dependencies are injected. OnExitClicked later looks it up
			// by type.
			ReminderScheduler scheduler = new ReminderScheduler();
			AppServices.Instance.AddService<ReminderScheduler>(scheduler);
			AppServices.Instance.InjectServices(scheduler);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Disables the start with windows entries
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyDesktopSettings()
		{
			// Two startup registry entries, keyed by table strings, are switched off. Any failure
			// is swallowed so the caller always continues.
			try
			{
				StartupRegistry startupRegistry = new StartupRegistry(StringTable.GetString(3280));
				startupRegistry.StartWithWindows = false;
				startupRegistry = new StartupRegistry(StringTable.GetString(3284));
				startupRegistry.StartWithWindows = false;
			}
			catch
			{
				// ignore any exception
			}
		}

		/// <summary>
		/// Resets the sound profile if the application is not licensed
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckReminders()
		{
			// Licensed copies keep whatever sound profile the user chose.
			if (LicenseBase.Instance().IsLicensed())
			{
				return;
			}
			// Any mode other than zero is replaced by a newly constructed SoundProfile, so
			// unlicensed copies fall back to the default mode.
			if ((int)reminderService.GetProfile().GetMode() != 0)
			{
				reminderService.SetProfile(new SoundProfile());
			}
		}

		/// <summary>
		/// Exits the application
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExitApplication()
		{
			TraceLogger.TraceInformation(Program.Log, StringTable.GetString(3288));
			// Blocks the calling thread for one second before exiting.
			System.Threading.Thread.Sleep(1000);
			Application.Exit();
			// Application.Exit returns to this method, so this second trace line still runs.
			TraceLogger.TraceInformation(Program.Log, StringTable.GetString(3292));
		}

		/// <summary>
		/// Selects the task list and raises the tab change if the page stayed the same.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RaiseTabPageChanged()
		{
			// The previous page is captured first, so it can be compared after the assignment.
			XtraTabPage previousPage = tabControl.SelectedTabPage;
			tabControl.SelectedTabPage = tasksTabPage;
			// When the tasks page was already selected, the handler is invoked directly with that
			// page as both previous and new page, so its listener still gets TabExit followed by
			// TabEnter.
			if (previousPage == tabControl.SelectedTabPage)
			{
				OnTabPageChanged(this, new TabPageChangedEventArgs(previousPage, tabControl.SelectedTabPage));
			}
		}

		/// <summary>
		/// Will be called when the active tab page has been changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnTabPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// In the designer the pages hold no live listeners, so nothing is notified.
			if (DesignMode)
			{
				return;
			}
			if (e.PrevPage != null)
			{
				// Assumes the first control on every tab page implements IRibbonTabListener. Any
				// other control throws an InvalidCastException here. The old page is notified
				// before the new one is entered.
				IRibbonTabListener oldListener = (IRibbonTabListener)e.PrevPage.Controls[0];
				oldListener.TabExit();
			}
			if (e.Page != null)
			{
				IRibbonTabListener listener = (IRibbonTabListener)e.Page.Controls[0]; // get the user control of the target page
				listener.TabEnter(new RibbonTabContext { Ribbon = Ribbon, StatusBar = StatusBar });
			}
			// After the listeners run, menu visibility is updated and the ribbon returns to its
			// main page.
			UpdateMenuVisibility();
			ribbonControl.SelectedPage = ribbonPage;
			// Called on every tab change, but StartRefreshTimer creates at most one pending timer
			// at a time.
			StartRefreshTimer();
		}

		/// <summary>
		/// Starts the timer which checks the license.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void StartRefreshTimer()
		{
			// A timer that has not fired yet is left alone, so repeated tab changes do not stack
			// timers.
			if (tickTimer != null)
			{
				return;
			}
			if (LicenseBase.Instance().IsLicensed())
			{
				return;
			}
			tickTimer = new System.Windows.Forms.Timer();
			// The check runs once, 5000 ms after the tab change that started it.
			tickTimer.Interval = 5000;
			tickTimer.Tick += new EventHandler(OnRefreshTick);
			tickTimer.Start();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnRefreshTick(object sender, EventArgs e)
		{
			// The timer is stopped at once, which makes it one-shot.
			System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
			timer.Stop();
			try
			{
				// Checks run in order: license, then the calendar tab, then pending tasks. The
				// first check that succeeds ends the tick.
				if (LicenseBase.Instance().IsLicensed())
				{
					return;
				}
				if (ConfirmProLicense())
				{
					return;
				}
				if (AreTasksPending())
				{
					tasksControl.CheckGroupingLicense();
				}
			}
			finally
			{
				// The timer is disposed and cleared even if a check throws. A cleared field lets
				// the next tab change start a fresh check.
				if (tickTimer != null)
				{
					tickTimer.Dispose();
					tickTimer = null;
				}
			}
		}

		/// <summary>
		/// Returns whether the task list has pending tasks
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool AreTasksPending()
		{
			// True as soon as the task list holds at least one task, whatever state those tasks
			// are in.
			bool anyTasksPending = tasksControl.GetAllTasks().Length > 0;
			return anyTasksPending;
		}

		/// <summary>
		/// Shows the activate form if the calendar tab is selected.
		/// </summary>
		/// <returns>True, if the task list was selected instead of the calendar</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool ConfirmProLicense()
		{
			// Nothing happens unless the calendar tab is showing.
			if (tabControl.SelectedTabPage != calendarTabPage)
			{
				return false;
			}

			// calendar tab is selected
			string message = string.Format(Resources.License_CalendarIsEnabledOnlyInXPro,
			                               Application.ProductName);

			using (ActivateProForm activateForm = new ActivateProForm(message, false))
			{
				activateForm.ShowDialog();

				// The user may activate a license in the dialog. In that case the calendar stays
				// selected and false is returned.
				if (LicenseBase.Instance().IsLicensed())
				{
					return false;
				}
			}

			// Without a license, the selection moves back to the task list.
			tabControl.SelectedTabPage = tasksTabPage;
			return true;
		}

		/// <summary>
		/// Updates the time of the clock
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateClockCaption(DateTime dateTime)
		{
			string day = DateHelper.DescribeDate(dateTime, true, true);
			// The caption is built from a table format string, filling in the day description and
			// the long time string.
			clockBarItem.Caption = string.Format(StringTable.GetString(132), day, dateTime.ToLongTimeString());
		}

		/// <summary>
		/// Opens the database file by its path
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DatabaseOpenResult OpenDatabaseFile(string path, bool mustExist)
		{
			// Null or empty paths and, when mustExist is set, missing files both return Undefined
			// without touching the database service.
			if (string.IsNullOrEmpty(path) == true)
			{
				return DatabaseOpenResult.Undefined;
			}

			if (mustExist == true)
			{ // path must exist 
				if (System.IO.File.Exists(path) == false)
				{
					return DatabaseOpenResult.Undefined;
				}
			}

			DatabaseOpenResult result;

			// Any exception from initialising or from recording the recent file is logged and
			// reported as InsufficientUserRights, whatever its real cause. For example, a corrupt
			// file also yields InsufficientUserRights.
			try
			{
				databaseService.Initialize(path);

				SaveLastUsedFiles(path);

				result = DatabaseOpenResult.Successful;
			}
			catch (Exception ex)
			{
				TraceLogger.TraceError(traceSource, ex);
				result = DatabaseOpenResult.InsufficientUserRights;
			}

			return result;
		}

		/// <summary>
		/// Opens the database and asks the user what to do if it cannot be opened.
		/// </summary>
		/// <param name="path">the path to the database</param>
		/// <param name="mustExist">true, if the database file must exist. otherwise false </param>
		/// <returns>
		/// false if the user canceled the operation.
		/// true if the database was opened or the backup was successfully restored
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool RestoreBackup(string path, bool mustExist)
		{
			// The documents-folder path is the fallback database location.
			string defaultPath = AppUtilities.GetDocumentsFilePath();

			if (string.IsNullOrEmpty(path))
			{
				path = defaultPath;
			}

			// The comparison ignores case. For example, a path that differs from the default only
			// in letter case is treated as the default, and is allowed to be created when it does
			// not yet exist.
			if (StringComparer.CurrentCultureIgnoreCase.Equals(path, defaultPath))
			{
				mustExist = false;
			}

			DatabaseOpenResult openResult = OpenDatabaseFile(path, mustExist);

			// The loop repeats until an open succeeds or an action returns. Retry and CreateNew
			// loop again; Continue, Cancel, RestoreBackup and unknown actions leave the method.
			while (openResult != DatabaseOpenResult.Successful)
			{
				// A new context is built on each pass, so the resolver sees the latest status and
				// path. Both can change after CreateNew.
				DatabaseContext context = new DatabaseContext();
				context.Status = openResult;
				context.DatabasePath = path;
				context.DefaultDatabasePath = defaultPath;

				DatabaseResolver resolver = new DatabaseResolver(context);
				BackupAction action = resolver.Resolve();

				switch (action)
				{
					case BackupAction.Continue:
						// Continue returns true without a successful open and without saving
						// settings.
						return true;

					case BackupAction.Retry:
						openResult = OpenDatabaseFile(path, mustExist);
						break;

					case BackupAction.Cancel:
						return false;

					case BackupAction.CreateNew:
						// An existing default database file is deleted only when the current path
						// equals the default path exactly. The method then switches to the default
						// path and allows it to be created.
						if (path == defaultPath)
						{
							AppUtilities.DeleteFileIfExists(path);
						}
						mustExist = false;
						path = defaultPath;
						openResult = OpenDatabaseFile(path, mustExist);
						break;

					case BackupAction.RestoreBackup:
						using (RestoreBackupForm restoreForm = new RestoreBackupForm(path))
						{
							if (restoreForm.ShowDialog() == DialogResult.OK)
							{
								// A restored backup is recorded as the last used file under the
								// original path. No further open is attempted here.
								SaveLastUsedFiles(path);
								return true;
							}
							return false;
						}

					default:
						return false;
				}
			}

			// Settings are saved only when the loop ends through a successful open.
			Settings.Default.Save();
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnExitClicked(object sender, ItemClickEventArgs e)
		{
			using (ExitConfirmationForm exitForm = new ExitConfirmationForm())
			{
				exitForm.ShowDialog();

				// Results other than Exit and Minimize close the dialog and change nothing.
				switch (exitForm.Result)
				{
					case ExitConfirmationResult.Exit:
						Application.Exit();
						break;

					case ExitConfirmationResult.Minimize:
						mainWindow.HideWindow();
						// The tasks balloon appears only the first time the window is minimized
						// this way, because exitRequested is never reset in this method.
						if (!exitRequested)
						{
							exitRequested = true;
							ReminderScheduler scheduler = AppServices.Instance.GetService<ReminderScheduler>();
							TaskCounts counts = scheduler.GetCounts();
							mainWindow.ShowTasksBalloon(counts, 2000);
						}
						break;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MinimizeToTray(object sender, ItemClickEventArgs e)
		{
			mainWindow.HideWindow();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnPrintClicked(object sender, ItemClickEventArgs e)
		{
			calendarControl.Print();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnExportTasksClicked(object sender, ItemClickEventArgs e)
		{
			Task[] selectedTasks = SharedState.GetDataProvider().TaskSelection.GetSelectedTasks();
			// The question shows the number of selected tasks. If none are selected, the user is
			// still asked, with a count of zero.
			string question = string.Format(Resources.Question_ExportXTasks, selectedTasks.Length);

			if (MessageDialogs.ShowQuestion(question, MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			try
			{
				// The exporter works on the current scheduler view, primary store and data
				// provider, all read from SharedState.
				SchedulerHost host = new SchedulerHost();
				host.SchedulerControl = SharedState.GetSchedulerView();
				host.Document = SharedState.GetPrimaryStore();
				host.Storage = SharedState.GetDataProvider();

				CalendarExporter exporter = new CalendarExporter(host);
				exporter.ExportFilter = string.Format(StringTable.GetString(3296), Resources.Captions_ICalFiles);
				exporter.DefaultExtension = StringTable.GetString(3300);
				exporter.Export2();

				// The database service is refreshed only after a successful export. Failures are
				// shown to the user and skip the refresh.
				databaseService.Refresh();
			}
			catch (Exception ex)
			{
				MessageDialogs.ShowException(ex);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnImportICalClicked(object sender, ItemClickEventArgs e)
		{
			try
			{
				TaskImporter importer = new TaskImporter();
				// The file filter is built from a table format string with the iCal and all-files
				// captions. The task selector supplies tasks from the calendar storage.
				importer.Filter = string.Format(StringTable.GetString(3304), Resources.Captions_ICalFiles, Resources.Captions_AllFiles);
				importer.TaskSelector = new CalendarImporter(calendarService.Storage());
				importer.Import();

				// After a successful import the database service is refreshed and settings are
				// saved. Any exception skips both steps.
				databaseService.Refresh();
				Settings.Default.Save();
			}
			catch (Exception ex)
			{
				MessageDialogs.ShowException(ex);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnImportDatabaseClicked(object sender, ItemClickEventArgs e)
		{
			try
			{
				TaskImporter importer = new TaskImporter();
				importer.Filter = string.Format(StringTable.GetString(3308), Resources.Captions_DatabaseFiles, Resources.Captions_AllFiles);
				// Same flow as the iCal import, but tasks are loaded through the database service.
				importer.TaskSelector = new TaskLoader(databaseService);
				importer.Import();

				databaseService.Refresh();
				Settings.Default.Save();
			}
			catch (Exception ex)
			{
				MessageDialogs.ShowException(ex);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnExportDatabaseClicked(object sender, ItemClickEventArgs e)
		{
			try
			{
				TaskImporter importer = new TaskImporter();
				importer.Filter = string.Format(StringTable.GetString(3312), Resources.Captions_DatabaseFiles, Resources.Captions_AllFiles);
				// Uses the importer flow as well, with StorageTaskImporter over the database
				// service as the task selector. The database service is then refreshed and
				// settings are saved.
				importer.TaskSelector = new StorageTaskImporter(databaseService);
				importer.Import();

				databaseService.Refresh();
				Settings.Default.Save();
			}
			catch (Exception ex)
			{
				MessageDialogs.ShowException(ex);
			}
		}
		#endregion
	}
}
