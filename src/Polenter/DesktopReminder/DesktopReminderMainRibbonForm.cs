/*
 * The main ribbon window of the reminder application. It restores and saves its bounds and
 * maximized flag through Settings.Default, builds a tray controller that it registers with
 * AppServices, and shows, hides or enables ribbon items from the update, license and data-store
 * state. WireEvents connects the injected [Service] fields and the form's controls to handlers, so
 * those fields must be set before it runs. When a file change is detected while
 * SharedState.DefaultGateway is busy, the sync is postponed through isUpdatePending and run when
 * the gateway becomes idle. When the sync service's busy state changes, OnTasksChanged detaches or
 * rebinds the task grid and stores the current database filename.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using App.Events;
using ae;
using App.Utilities;
using CalendarSync;
using ChangeMonitoring;
using DateProviders;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTab;
using dl;
using Licensing4;
using LogicNP.ShellObjects;
using Polenter.DesktopReminder.Design.Backup;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Design.Notepad;
using Polenter.DesktopReminder.Design.Sounds;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Properties;
using Polenter.Services;
using RecentFiles;
using Skins;
using SoundProfiles;
using StatusColors;
using Synchronization2;
using TaskActions;
using Tasks.Commands;
using TaskViews;
using TimeEvents;
using Tray;
using TrayIcons;
using TrayMinimization;
using UpdateChecking;

namespace Polenter.DesktopReminder {
  public partial class DesktopReminderMainRibbonForm : DevExpress.XtraBars.Ribbon.RibbonForm {
    /// <summary>
    /// These values match the Win32 WM_SYSCOMMAND message (0x0112) and its SC_MINIMIZE command
    /// (0xF020).
    /// </summary>
    private const int WindowsMessageSysCommand = 274;
    private const int ScMinimizeCode = 61472;

    private static TraceSource traceSource;

    [Service]
    StatusColorProvider appService;

    private Boolean isClosing;
    private Boolean exitRequested;

    [Service]
    CalendarSyncController calendarService;

    [Service]
    SoundProfileController reminderService;

    [Service]
    SkinSettings backupService;

    [Service]
    TaskCommandHandler licenseService;

    [Service]
    SyncManager databaseService;

    [Service]
    ITaskCommands trayMinimizer;

    [Service]
    IDateSource clock;

    [Service]
    ITimeNotifier instanceNotifier;

    [Service]
    ITrayHost mainWindow;

    [Service]
    UpdateChecker dataChangeNotifier;

    [Service]
    IChangeMonitor fileWatcher;

    [Service]
    SelectionForwarder reminderNotifier;

    private Timer tickTimer;
    /// <summary>
    /// OnFileChangeDetected sets this while the gateway is busy, and OnTrayRefresh clears it and
    /// runs the postponed sync. Because it is a single flag, several changes during one busy period
    /// lead to only one sync.
    /// </summary>
    private Boolean isUpdatePending;
    private ExitMode exitMode;
    private EventHandler captionChangedHandler;
    private IContainer components;
    private RibbonControl ribbonControl;
    private RibbonPage ribbonPage;
    private RibbonStatusBar statusBar;
    private XtraTabControl tabControl;
    private XtraTabPage tasksTabPage;
    private XtraTabPage calendarTabPage;
    private TasksXtraUserControl tasksControl;
    private CalendarXtraUserControl calendarControl;
    private NotifyIcon trayIcon;
    private ApplicationMenu appMenu;
    private BarButtonItem minimizeToTrayButton;
    private BarButtonItem editTaskButton;
    private ContextMenuStrip trayMenu;
    private ToolStripMenuItem showItem;
    private ToolStripMenuItem exitItem;
    private BarButtonItem downloadUpdateButton;
    private BarButtonItem exportButton;
    private BarButtonItem clockBarItem;
    private BarButtonItem aboutButton;
    private BarSubItem optionsMenu;
    private BarButtonItem helpButton;
    private BarButtonItem websiteButton;
    private BarButtonItem restoreLayoutButton;
    private BarButtonItem refreshViewItem;
    private BarButtonItem calendarButton;
    private BarButtonItem checkUpdateItem;
    private BarButtonItem syncButton;
    private BarButtonItem backupButton;
    private RibbonPage tasksPage;
    private RibbonPageGroup tasksGroup;
    private BarButtonItem profileButton;
    private BarButtonItem soundButton;
    private PopupMenu soundPopup;
    private PopupMenu trayPopup;
    private RibbonPageGroup notepadGroup;
    private BarButtonItem newNoteButton;
    private BarButtonItem deleteNoteButton;
    private RibbonPage notepadPage;
    private RibbonPageGroup settingsGroup;
    private BarButtonItem languageButton;
    private BarButtonItem proButton;
    private RibbonPageGroup toolsGroup;
    private BarSubItem categoryMenu;
    private BarButtonItem importICalButton;
    private PopupMenu listPopup;
    private BarListItem profileList;
    private BarButtonItem restoreBackupButton;
    private BarSubItem backupMenu;
    private BarButtonItem exportTasksButton;
    private XtraTabPage notepadTabPage;
    private NotepadXtraUserControl notepadControl;
    private BarButtonItem exitAppButton;
    private BarSubItem noteMenu;
    private ApplicationMenu applicationMenu;
    private BarButtonItem printBarItem;
    private BarButtonItem optionsBarItem;
    private BarButtonItem minimizeBarItem;
    private BarButtonItem exitBarItem;
    private BarButtonItem downloadBarItem;
    private BarButtonItem favoriteBarItem;
    private BarSubItem databaseSubItem;
    private BarButtonItem databaseInfoBarItem;
    private BarButtonItem importDatabaseBarItem;
    private BarButtonItem exportDatabaseBarItem;
    private BarButtonItem updateBarItem;
    private BarButtonItem refreshBarItem;
    private BarButtonItem downloadHelpBarItem;
    private BarButtonItem infoBarItem;
    private BarButtonItem emailBarItem;
    private BarButtonItem internetBarItem;
    private BarButtonItem soundBarItem;
    private BarButtonItem newDatabaseBarItem;
    private BarButtonItem openDatabaseBarItem;
    private PopupMenu recentDatabasesPopupMenu;
    private BarListItem recentDatabasesListItem;
    private BarButtonItem findBarItem;
    private BarButtonItem organizeBarItem;
    private BarSubItem contextSubItem;
    private BarButtonItem importDataBarItem;
    private BarSubItem exportSubItem;
    private BarButtonItem exportBarItem;
    private BarButtonItem bookmarkBarItem;
    private RibbonPage databaseRibbonPage;
    private RibbonPageGroup databaseGroup;
    private RibbonPageGroup organizeGroup;
    private RibbonPage helpRibbonPage;
    private RibbonPageGroup webGroup;
    private RibbonPageGroup infoGroup;
    private RibbonStatusBar ribbonStatusBar;
    private ToolStripMenuItem bbtnShowMenuItem;
    private ToolStripMenuItem bbtnHideMenuItem;
    private PopupMenu contextPopupMenu;
    private PopupMenu refreshPopupMenu;
    private BarSubItem moreSubItem;

    /// <summary>
    /// When PositionFormOnScreen returns true, the form's resulting Location and Size are written
    /// back and saved, so the stored bounds match the placement now applied. Maximizing comes after
    /// positioning, so the normal bounds are set first.
    /// </summary>
    private void RestoreWindowState() {
      if (AppUtilities.PositionFormOnScreen(this, Settings.Default.MainFormSize, Settings.Default.MainFormLocation)) {
        Settings.Default.MainFormLocation = Location;
        Settings.Default.MainFormSize = Size;
        Settings.Default.Save();
      }
      if (Settings.Default.MainFormMaximized) {
        WindowState = FormWindowState.Maximized;
      }
    }

    private void SaveWindowState() {
      // A hidden or minimized window has no useful bounds, so nothing is saved and the last stored
      // values stay in place.
      if (!Visible || (WindowState == FormWindowState.Minimized)) {
        return;
      }
      Settings.Default.MainFormMaximized = (WindowState == FormWindowState.Maximized);

      // The maximized flag is saved in both the maximized and normal states. Location and Size are
      // saved only in the normal state, so a maximized window does not overwrite the bounds it
      // restores to.
      if (WindowState == FormWindowState.Normal) {
        Settings.Default.MainFormLocation = Location;
        Settings.Default.MainFormSize = Size;
      }

      Settings.Default.Save();
    }

    /// <summary>
    /// The tray host receives the form, the Show and Exit menu items and the icon. It is then
    /// wrapped in MainTrayHandler, which becomes the ITrayHost service and the return value.
    /// </summary>
    private ITrayHost CreateTrayController() {
      TrayIconHost trayIconHost = new TrayIconHost();
      trayIconHost.SetMainForm(this);
      trayIconHost.SetShowMenuItem(showItem);
      trayIconHost.SetExitMenuItem(exitItem);
      trayIconHost.SetTrayIcon(trayIcon);
      MainTrayHandler trayHandler = new MainTrayHandler(trayIconHost);
      AppServices.Instance.AddService<ITrayHost>(trayHandler);
      // The tray state follows the window's current state: a form that starts minimized is hidden
      // to the tray, and any other state is shown.
      if (WindowState == FormWindowState.Minimized) {
        trayHandler.HideWindow();
      } else {
        trayHandler.ShowWindow();
      }
      return trayHandler;
    }

    /// <summary>
    /// Each pair of items is switched so that exactly one is visible. For example, when an update
    /// is available, the download item is shown and the check item is hidden; otherwise it is the
    /// reverse.
    /// </summary>
    private void UpdateMenuVisibility() {
      if (AppUtilities.IsUpdateAvailable()) {
        downloadUpdateButton.Visibility = BarItemVisibility.Always;
        checkUpdateItem.Visibility = BarItemVisibility.Never;
      } else {
        downloadUpdateButton.Visibility = BarItemVisibility.Never;
        checkUpdateItem.Visibility = BarItemVisibility.Always;
      }

      // A licensed status hides exportButton and shows exitAppButton. Any other status reverses
      // them.
      if (LicenseBase.Instance().GetStatus() == LicenseStatus.Licensed) {
        exportButton.Visibility = BarItemVisibility.Never;
        exitAppButton.Visibility = BarItemVisibility.Always;
      } else {
        exportButton.Visibility = BarItemVisibility.Always;
        exitAppButton.Visibility = BarItemVisibility.Never;
      }

      // A null Tasks collection in the primary store disables the refresh, options and backup
      // menus. proButton is enabled separately, based on whether categories are present.
      Boolean TasksExists = (SharedState.GetPrimaryStore().Tasks != null);

      refreshViewItem.Enabled = TasksExists;
      optionsMenu.Enabled = TasksExists;
      backupMenu.Enabled = TasksExists;
      proButton.Enabled = (SharedState.GetPrimaryStore().GetCategories() != null);
    }

    private void ConfigureToolTipDelay() {
      // 15000 ms keeps tooltips open for 15 seconds. The setting changes the shared default
      // controller, so it affects every control that uses it.
      ToolTipController.DefaultController.AutoPopDelay = 15000;
    }

    /// <summary>
    /// The popup container is sized to the selector control's own size before the control is docked
    /// to fill it. The container then becomes the sound button's drop-down.
    /// </summary>
    private void CreateSoundProfilePopup() {
      SoundProfilSelectorControl control = new SoundProfilSelectorControl();
      PopupControlContainer container = new PopupControlContainer();
      container.Ribbon = Ribbon;
      container.ClientSize = new System.Drawing.Size(control.Size.Width, control.Size.Height);
      container.Controls.Add(control);
      control.Dock = DockStyle.Fill;
      control.PopupContainer = container;
      soundButton.DropDownControl = container;
      // The license check runs every time the popup closes, not only after a profile change.
      container.CloseUp += new EventHandler(ShowSoundProfileLicenseDialog);
    }

    private void ShowSoundProfileLicenseDialog(object sender, EventArgs e) {
      // Licensed users return here. Unlicensed users get the Pro activation dialog after each
      // close, with a message that includes the product name.
      if (LicenseBase.Instance().IsLicensed()) {
        return;
      }
      string message = String.Format(Polenter.DesktopReminder.Properties.Resources.License_CustomSoundProfilesAreEnabledOnlyInXPro, Application.ProductName);
      // The using block disposes the modal dialog once it closes.
      using (ActivateProForm dlg = new ActivateProForm(message, false)) {
        dlg.ShowDialog();
      }
    }

    private void WireEvents() {
      tabControl.SelectedPageChanged += new TabPageChangedEventHandler(OnTabPageChanged);
      tasksControl.EndGrouping += new EventHandler(OnHelpClick);
      importICalButton.ItemClick += new ItemClickEventHandler(OnImportICalClicked);
      exportTasksButton.ItemClick += new ItemClickEventHandler(OnExportTasksClicked);
      SingleInstanceComponent.NewInstance += new NewInstanceEventHandler(OnNewInstanceRequested);
      LicenseBase.Instance().StatusChanged += new EventHandler(OnStartupTimer);
      reminderNotifier.Changed += new EventHandler(OnReminderUpdated);
      instanceNotifier.NewSecondHasCome += new EventHandler<TimeTickEventArgs>(OnScheduleCheck);
      reminderService.ProfileChanged += new EventHandler(RefreshSoundModeButton);
      databaseService.BusyChanged += new EventHandler(OnTasksChanged);
      databaseService.QueuedChanged += new EventHandler(OnSyncTasksClick);
      dataChangeNotifier.CheckCompleted += new EventHandler(CheckForUpdates);
      fileWatcher.ChangeDetected += new EventHandler(OnFileChangeDetected);
      mainWindow.MinimizeToTrayCompleted += new EventHandler(OnMinimizedToTray);
      // BecameIdle pairs with the deferral in OnFileChangeDetected: it lets a sync that was
      // postponed while the gateway was busy run later.
      SharedState.DefaultGateway.BecameIdle += new EventHandler(OnTrayRefresh);
      listPopup.BeforePopup += new CancelEventHandler(OnPopupBeforeShow);
      profileList.ListItemClick += new ListItemClickEventHandler(OnProfileListItemClick);
      restoreBackupButton.ItemClick += new ItemClickEventHandler(OnRestoreBackupClick);
      restoreLayoutButton.ItemClick += new ItemClickEventHandler(RestoreLayoutClick);

      // RibbonControl Tabs Event handling
      ribbonControl.SelectedPageChanged += new EventHandler(OnSelectedPageChanged);
    }

    /// <summary>
    /// Every ribbon page switch re-evaluates item visibility and enabled states.
    /// </summary>
    private void OnSelectedPageChanged(object sender, EventArgs e) {
      UpdateMenuVisibility();
    }

    /// <summary>
    /// Nothing happens unless a file change arrived while the gateway was busy. The flag is cleared
    /// before synchronizing, so a change reported during this sync can set it again instead of
    /// being lost.
    /// </summary>
    private void OnTrayRefresh(object sender, EventArgs e) {
      if (!isUpdatePending) {
        return;
      }
      isUpdatePending = false;
      databaseService.Synchronize(true);
    }

    private void OnMinimizedToTray(object sender, EventArgs e) {
      // After the window finishes minimizing to the tray, ClearAll is called on the trayMinimizer
      // service.
      trayMinimizer.ClearAll();
    }

    /// <summary>
    /// The dialog is given the current connection name. Only an OK result shows the main page and
    /// refreshes the settings' item states; cancelling changes nothing.
    /// </summary>
    private void OnRestoreBackupClick(object sender, ItemClickEventArgs e) {
      using (RestoreBackupForm dialog = new RestoreBackupForm(databaseService.GetConnectionName())) {
        if (dialog.ShowDialog() == DialogResult.OK) {
          ShowMainPage();
          SharedState.GetAppSettings().UpdateItemStates();
        }
      }
    }

    private void OnReminderUpdated(object sender, EventArgs e) {
      UpdateMenuVisibility();
    }

    private void OnFileChangeDetected(object sender, EventArgs e) {
      // A busy gateway only marks the sync as pending. Otherwise the sync runs at once.
      if (SharedState.DefaultGateway.IsBusy()) {
        isUpdatePending = true;
      } else {
        databaseService.Synchronize(true);
      }
    }

    private void OnProfileListItemClick(object sender, ListItemClickEventArgs e) {
      // If ConfirmSaveNotes returns false, no file is opened and the ribbon page stays as it is.
      if (!ConfirmSaveNotes()) {
        return;
      }
      // e.Index refers to the list OnPopupBeforeShow built, which leaves out the current
      // connection.
      string fileName = profileList.Strings[e.Index];
      // The ribbon switches to ribbonPage only when TryOpenFile reports success.
      if (TryOpenFile(fileName, true)) {
        ribbonControl.SelectedPage = ribbonPage;
      }
    }

    /// <summary>
    /// The list is rebuilt each time before the popup opens, leaving out the open database. For
    /// example, recent files [A, B, C] with B open give [A, C], and index 1 then selects C.
    /// </summary>
    private void OnPopupBeforeShow(object sender, CancelEventArgs e) {
      RecentFileList recentFiles = AppServices.Instance.GetService<RecentFileList>();
      profileList.Strings.Clear();

      foreach (String fileName in recentFiles.GetRecentFiles()) {
        if (fileName != databaseService.GetConnectionName()) {
          profileList.Strings.Add(fileName);
        }
      }
    }

    /// <summary>
    /// While the sync service is busy, the grid is given a null source and nothing else runs, so no
    /// caption, menu or settings update uses half-loaded data.
    /// </summary>
    private void OnTasksChanged(object sender, EventArgs e) {
      if (databaseService.IsBusy()) {
        tasksControl.SetTaskDataSource(null);
        return;
      }
      // Once the service is no longer busy, the steps run in order: bind the tasks, refresh the
      // caption, update task contexts with the current time, and re-evaluate the menus.
      tasksControl.SetTaskDataSource(databaseService.Tasks);
      RefreshCaption();
      databaseService.Tasks.UpdateContexts(clock.GetCurrentTime(true));
      UpdateMenuVisibility();
      // Each completed load saves the active connection name as the current database filename.
      Settings.Default.CurrentDatabaseFilename = databaseService.GetConnectionName();
      Settings.Default.Save();
    }

  }
}
