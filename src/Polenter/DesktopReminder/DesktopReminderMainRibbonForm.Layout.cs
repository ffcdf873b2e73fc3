/*
 * Builds the main reminder window by creating every ribbon item, menu, tab page and tray
 * component, configuring each one and attaching click handlers defined elsewhere in the partial
 * class. Captions, sizes and other localizable values are not set in code. They come from the
 * form's resource file through ApplyResources, and in several places the resource key differs from
 * the field name. Bar items are registered once on the ribbon and then linked into page groups,
 * menus, the quick access toolbar and the status bar, so one item can appear in several places and
 * share a single handler. All configuration sits between BeginInit/SuspendLayout at the start and
 * EndInit/ResumeLayout/PerformLayout at the end, so the ribbon, tab control and form apply their
 * settings together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Polenter.DesktopReminder.Design.TaskList;
using Polenter.DesktopReminder.Design.Calendar;
using Polenter.DesktopReminder.Design.Notepad;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

namespace Polenter.DesktopReminder
{
    public partial class DesktopReminderMainRibbonForm : RibbonForm
    {

        /// <summary>
        /// Tworzie wszystkie elementy okna
        /// </summary>
        private void BuildLayout()
        {
            // components gathers non-control components such as trayIcon so that they can be
            // disposed together. It has to exist before anything is added to it further down.
            this.components = new System.ComponentModel.Container();
            // The manager reads the resources stored for this form's type and chooses the entries
            // for the current UI culture. Every ApplyResources and GetObject call below looks up
            // its key here. An ApplyResources key with no matching entries sets nothing.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopReminder.DesktopReminderMainRibbonForm));
            // Every field is created before any of them is configured, because the settings below
            // refer to each other: menus point at the ribbon, the ribbon lists every item, and tab
            // pages hold the user controls.
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
            this.printBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.optionsBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.minimizeBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.exitBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.downloadBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.favoriteBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.clockBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.databaseSubItem = new DevExpress.XtraBars.BarSubItem();
            this.databaseInfoBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.importDatabaseBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportDatabaseBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.updateBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.downloadHelpBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.infoBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.emailBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.internetBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.soundBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.newDatabaseBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.openDatabaseBarItem = new DevExpress.XtraBars.BarButtonItem();
            // This is a DevExpress PopupMenu, not a WinForms menu. Further down it becomes the
            // drop-down of openDatabaseBarItem.
            this.recentDatabasesPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.recentDatabasesListItem = new DevExpress.XtraBars.BarListItem();
            this.findBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.organizeBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.contextSubItem = new DevExpress.XtraBars.BarSubItem();
            this.importDataBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportSubItem = new DevExpress.XtraBars.BarSubItem();
            this.exportBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.bookmarkBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.databaseRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.databaseGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.organizeGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.helpRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.webGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.infoGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tasksTabPage = new DevExpress.XtraTab.XtraTabPage();
            // The three content controls come from the Design namespaces. Each one is placed on
            // its own tab page below.
            this.tasksControl = new TasksXtraUserControl();
            this.calendarTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.calendarControl = new CalendarXtraUserControl();
            this.notepadTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.notepadControl = new NotepadXtraUserControl();
            // The tray icon and its menu are plain WinForms types, unlike the DevExpress bar items
            // around them.
            this.trayIcon = new System.Windows.Forms.NotifyIcon();
            this.trayMenu = new System.Windows.Forms.ContextMenuStrip();
            this.bbtnShowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bbtnHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.refreshPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.moreSubItem = new DevExpress.XtraBars.BarSubItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentDatabasesPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            // The tab control, its pages and the tray menu suspend layout so that the many
            // property sets below trigger no layout passes until ResumeLayout at the end.
            // BeginInit on the ribbon, menus and tab control similarly defers their internal
            // updates until the matching EndInit.
            this.tabControl.SuspendLayout();
            this.tasksTabPage.SuspendLayout();
            this.calendarTabPage.SuspendLayout();
            this.notepadTabPage.SuspendLayout();
            this.trayMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPopupMenu)).BeginInit();
            // The form is suspended last and resumed last. Its single PerformLayout therefore sees
            // every child already configured.
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonDropDownControl = this.applicationMenu;
            // The resource key ribbonControl1 is not the field name. Resource entries are found by
            // this key, so it must stay in step with the resource file and with the Name set
            // below.
            resources.ApplyResources(this.ribbonControl, "ribbonControl1");
            // Seven categories are read from resources. The bar items below refer to them through
            // CategoryGuid.
            this.ribbonControl.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("resource.CategoryName6")))});
            // The ribbon's built-in expand/collapse item is given Id 0 and is registered in Items
            // along with the rest.
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            // Registers the 29 bar items created above, plus the expand/collapse item, with the
            // ribbon. The groups, menus, toolbar and status bar below hold only links to these
            // objects.
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.minimizeBarItem,
            this.exitBarItem,
            this.downloadBarItem,
            this.favoriteBarItem,
            this.clockBarItem,
            this.printBarItem,
            this.databaseSubItem,
            this.importDatabaseBarItem,
            this.exportDatabaseBarItem,
            this.updateBarItem,
            this.refreshBarItem,
            this.optionsBarItem,
            this.downloadHelpBarItem,
            this.infoBarItem,
            this.emailBarItem,
            this.internetBarItem,
            this.soundBarItem,
            this.newDatabaseBarItem,
            this.openDatabaseBarItem,
            this.findBarItem,
            this.organizeBarItem,
            this.contextSubItem,
            this.databaseInfoBarItem,
            this.recentDatabasesListItem,
            this.importDataBarItem,
            this.exportSubItem,
            this.exportBarItem,
            this.bookmarkBarItem,
            this.moreSubItem});
            // MaxItemId stays one above the highest Id in use. The highest here is 36 on
            // moreSubItem, so 37 is the next free value. A new item needs an unused Id, and
            // MaxItemId must be raised past it.
            this.ribbonControl.MaxItemId = 37;
            this.ribbonControl.Name = "ribbonControl1";
            // updateBarItem is placed in the page header area beside the page tabs, not in any
            // page group.
            this.ribbonControl.PageHeaderItemLinks.Add(this.updateBarItem);
            // The order of this array is the order of the ribbon's page tabs. ribbonPage receives
            // no groups in this method.
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage,
            this.databaseRibbonPage,
            this.helpRibbonPage});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
            // StatusBar ties ribbonStatusBar to this ribbon. The status bar also points back
            // through its own Ribbon property further down.
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            // The quick access toolbar holds links to the same sound and print items used
            // elsewhere. Changing their glyph or handler changes every place they appear.
            this.ribbonControl.Toolbar.ItemLinks.Add(this.soundBarItem);
            this.ribbonControl.Toolbar.ItemLinks.Add(this.printBarItem);
            // 
            // applicationMenu
            // 
            this.applicationMenu.ItemLinks.Add(this.printBarItem, true);
            // The true passed with print above, and with minimize next, starts a new group with a
            // separator. The menu therefore reads as two pairs: print and options, then minimize
            // and exit.
            this.applicationMenu.ItemLinks.Add(this.optionsBarItem);
            this.applicationMenu.ItemLinks.Add(this.minimizeBarItem, true);
            this.applicationMenu.ItemLinks.Add(this.exitBarItem);
            this.applicationMenu.Name = "applicationMenu1";
            // Like each PopupMenu below, the menu gets its Ribbon set so it draws and behaves as
            // part of that ribbon.
            this.applicationMenu.Ribbon = this.ribbonControl;
            // 
            // printBarItem
            // 
            resources.ApplyResources(this.printBarItem, "printBarItem");
            // This CategoryGuid places the item in one of the seven categories loaded from
            // resources. Several items below use the same value.
            this.printBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            // Glyph is the small image and LargeGlyph the large one. The ribbon picks between them
            // according to the size it gives the item.
            this.printBarItem.Glyph = global::Resources2.Glyphs.print_16_16_32;
            this.printBarItem.Id = 10;
            // Ctrl+P raises the same ItemClick as a click does. OnPrintClicked therefore runs from
            // the application menu, the quick access toolbar and the keyboard alike.
            this.printBarItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
            this.printBarItem.LargeGlyph = global::Resources2.Glyphs.print_32_32_32;
            this.printBarItem.Name = "printBarItem";
            this.printBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintClicked);
            // 
            // optionsBarItem
            // 
            resources.ApplyResources(this.optionsBarItem, "optionsBarItem");
            this.optionsBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            // Options, minimize and exit are linked only into the application menu in this method.
            this.optionsBarItem.Id = 16;
            this.optionsBarItem.Name = "optionsBarItem";
            this.optionsBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowOptionsClick);
            // 
            // minimizeBarItem
            // 
            resources.ApplyResources(this.minimizeBarItem, "minimizeBarItem");
            this.minimizeBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.minimizeBarItem.Id = 5;
            this.minimizeBarItem.Name = "minimizeBarItem";
            // Further down the form turns off MinimizeBox, so minimizing from the controls built
            // here goes through MinimizeToTray.
            this.minimizeBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MinimizeToTray);
            // 
            // exitBarItem
            // 
            resources.ApplyResources(this.exitBarItem, "exitBarItem");
            this.exitBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.exitBarItem.Id = 6;
            this.exitBarItem.Name = "exitBarItem";
            this.exitBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExitClicked);
            // 
            // downloadBarItem
            // 
            resources.ApplyResources(this.downloadBarItem, "downloadBarItem");
            this.downloadBarItem.CategoryGuid = new System.Guid("80b7df46-3ab6-4eae-861d-c31821faf52a");
            this.downloadBarItem.Glyph = global::Resources2.Glyphs.download_16_16_32;
            this.downloadBarItem.Id = 7;
            this.downloadBarItem.LargeGlyph = global::Resources2.Glyphs.download_32_32_32;
            this.downloadBarItem.Name = "downloadBarItem";
            // downloadBarItem is linked into both webGroup and the status bar, so CheckUpdateClick
            // runs from either place. The handler attached here, not the item name, decides what a
            // click does.
            this.downloadBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckUpdateClick);
            // 
            // favoriteBarItem
            // 
            this.favoriteBarItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.favoriteBarItem, "favoriteBarItem");
            this.favoriteBarItem.CategoryGuid = new System.Guid("80b7df46-3ab6-4eae-861d-c31821faf52a");
            this.favoriteBarItem.Glyph = global::Resources2.Glyphs.favorite_16_16_32;
            this.favoriteBarItem.Id = 8;
            this.favoriteBarItem.LargeGlyph = global::Resources2.Glyphs.favorite_32_32_32;
            this.favoriteBarItem.Name = "favoriteBarItem";
            // favoriteBarItem runs ActivateProClick and is linked into infoGroup.
            this.favoriteBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ActivateProClick);
            // 
            // clockBarItem
            // 
            this.clockBarItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            // Right alignment pushes the clock link to the right end of ribbonStatusBar.
            // downloadBarItem stays at the left.
            resources.ApplyResources(this.clockBarItem, "clockBarItem");
            this.clockBarItem.CategoryGuid = new System.Guid("f80291b3-9cbf-4480-9da1-b2c28d9f9353");
            this.clockBarItem.Glyph = global::Resources2.Glyphs.home_16_16_32;
            this.clockBarItem.Id = 9;
            // The font loaded from resources takes effect only because UseFont is set on the next
            // line. A DevExpress appearance ignores any property whose Use flag is false.
            this.clockBarItem.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("clockBarItem.ItemAppearance.Normal.Font")));
            this.clockBarItem.ItemAppearance.Normal.Options.UseFont = true;
            this.clockBarItem.LargeGlyph = global::Resources2.Glyphs.home_32_32_32;
            this.clockBarItem.Name = "clockBarItem";
            // GoToTodayClick runs when the status-bar clock item is clicked.
            this.clockBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GoToTodayClick);
            // 
            // databaseSubItem
            // 
            resources.ApplyResources(this.databaseSubItem, "databaseSubItem");
            this.databaseSubItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.databaseSubItem.Glyph = global::Resources2.Glyphs.document_import_16_16_32;
            this.databaseSubItem.Id = 11;
            this.databaseSubItem.LargeGlyph = global::Resources2.Glyphs.document_import_32_32_32;
            // The sub item opens a menu made of these three links in this order. The items
            // themselves are registered on the ribbon above.
            this.databaseSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.databaseInfoBarItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.importDatabaseBarItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportDatabaseBarItem)});
            this.databaseSubItem.Name = "databaseSubItem";
            // Allowing only the two small styles means this item is never drawn large in its
            // group. When the group runs short of width, it can drop its caption and show the icon
            // alone.
            this.databaseSubItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // databaseInfoBarItem
            // 
            resources.ApplyResources(this.databaseInfoBarItem, "databaseInfoBarItem");
            // Ids do not follow creation order here: this item has 30, its siblings have 12 and
            // 13. Only uniqueness matters.
            this.databaseInfoBarItem.Id = 30;
            this.databaseInfoBarItem.Name = "databaseInfoBarItem";
            // 
            // importDatabaseBarItem
            // 
            resources.ApplyResources(this.importDatabaseBarItem, "importDatabaseBarItem");
            this.importDatabaseBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.importDatabaseBarItem.Id = 12;
            this.importDatabaseBarItem.Name = "importDatabaseBarItem";
            // Importing and exporting through the database sub menu run OnImportDatabaseClicked
            // and OnExportDatabaseClicked.
            this.importDatabaseBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnImportDatabaseClicked);
            // 
            // exportDatabaseBarItem
            // 
            resources.ApplyResources(this.exportDatabaseBarItem, "exportDatabaseBarItem");
            this.exportDatabaseBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.exportDatabaseBarItem.Id = 13;
            this.exportDatabaseBarItem.Name = "exportDatabaseBarItem";
            this.exportDatabaseBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExportDatabaseClicked);
            // 
            // updateBarItem
            // 
            resources.ApplyResources(this.updateBarItem, "updateBarItem");
            this.updateBarItem.CategoryGuid = new System.Guid("00000000-0000-0000-0000-000000000001");
            this.updateBarItem.Glyph = global::Resources2.Glyphs.application_update_16_16_32;
            this.updateBarItem.Id = 14;
            this.updateBarItem.LargeGlyph = global::Resources2.Glyphs.application_update_32_32_32;
            this.updateBarItem.Name = "updateBarItem";
            // 
            // refreshBarItem
            // 
            resources.ApplyResources(this.refreshBarItem, "refreshBarItem");
            this.refreshBarItem.CategoryGuid = new System.Guid("1f0c0a85-95bc-47c2-8df5-698ae9720b15");
            this.refreshBarItem.Glyph = global::Resources2.Glyphs.refresh_16_16_32;
            this.refreshBarItem.Id = 15;
            this.refreshBarItem.LargeGlyph = global::Resources2.Glyphs.refresh_32_32_32;
            this.refreshBarItem.Name = "refreshBarItem";
            // refreshBarItem is linked into databaseGroup, contextPopupMenu and refreshPopupMenu.
            // All three links point at this one item, so ReminderServiceClick runs from any of
            // them.
            this.refreshBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReminderServiceClick);
            // 
            // downloadHelpBarItem
            // 
            resources.ApplyResources(this.downloadHelpBarItem, "downloadHelpBarItem");
            this.downloadHelpBarItem.CategoryGuid = new System.Guid("2ea4a8a2-7557-4095-a122-b04c1a7280f8");
            this.downloadHelpBarItem.Glyph = global::Resources2.Glyphs.download_ov_help_16_16_32;
            this.downloadHelpBarItem.Id = 17;
            this.downloadHelpBarItem.LargeGlyph = global::Resources2.Glyphs.download_ov_help_32_32_32;
            this.downloadHelpBarItem.Name = "downloadHelpBarItem";
            // ToggleSchedulerClick is bound to the item placed first in webGroup.
            this.downloadHelpBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToggleSchedulerClick);
            // 
            // infoBarItem
            // 
            resources.ApplyResources(this.infoBarItem, "infoBarItem");
            this.infoBarItem.CategoryGuid = new System.Guid("80b7df46-3ab6-4eae-861d-c31821faf52a");
            this.infoBarItem.Glyph = global::Resources2.Glyphs.info_16_16_32;
            this.infoBarItem.Id = 18;
            this.infoBarItem.LargeGlyph = global::Resources2.Glyphs.info_32_32_32;
            this.infoBarItem.Name = "infoBarItem";
            this.infoBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowAboutClick);
            // 
            // emailBarItem
            // 
            resources.ApplyResources(this.emailBarItem, "emailBarItem");
            this.emailBarItem.CategoryGuid = new System.Guid("80b7df46-3ab6-4eae-861d-c31821faf52a");
            this.emailBarItem.Glyph = global::Resources2.Glyphs.email_16_16_32;
            this.emailBarItem.Id = 19;
            this.emailBarItem.LargeGlyph = global::Resources2.Glyphs.email_32_32_32;
            this.emailBarItem.Name = "emailBarItem";
            // emailBarItem runs OpenHelpClick and internetBarItem runs OpenSiteClick. Both sit in
            // webGroup.
            this.emailBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenHelpClick);
            // 
            // internetBarItem
            // 
            resources.ApplyResources(this.internetBarItem, "internetBarItem");
            this.internetBarItem.CategoryGuid = new System.Guid("80b7df46-3ab6-4eae-861d-c31821faf52a");
            this.internetBarItem.Glyph = global::Resources2.Glyphs.internet_16_16_32;
            this.internetBarItem.Id = 20;
            this.internetBarItem.LargeGlyph = global::Resources2.Glyphs.internet_32_32_32;
            this.internetBarItem.Name = "internetBarItem";
            this.internetBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenSiteClick);
            // 
            // soundBarItem
            // 
            this.soundBarItem.ActAsDropDown = true;
            this.soundBarItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.soundBarItem, "soundBarItem");
            this.soundBarItem.Glyph = global::Resources2.Glyphs.sound_16_16_32;
            this.soundBarItem.Id = 21;
            this.soundBarItem.LargeGlyph = global::Resources2.Glyphs.sound_32_32_32;
            this.soundBarItem.Name = "soundBarItem";
            // Large together with SmallWithoutText lets the item appear large in a group and as a
            // bare icon where only small items fit, such as the quick access toolbar.
            this.soundBarItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // newDatabaseBarItem
            // 
            resources.ApplyResources(this.newDatabaseBarItem, "newDatabaseBarItem");
            this.newDatabaseBarItem.Glyph = global::Resources2.Glyphs.database_new_16_16_32;
            this.newDatabaseBarItem.Id = 23;
            this.newDatabaseBarItem.LargeGlyph = global::Resources2.Glyphs.database_new_32_32_32;
            this.newDatabaseBarItem.Name = "newDatabaseBarItem";
            this.newDatabaseBarItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // newDatabaseBarItem runs ExportFileClick.
            this.newDatabaseBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportFileClick);
            // 
            // openDatabaseBarItem
            // 
            this.openDatabaseBarItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.openDatabaseBarItem, "openDatabaseBarItem");
            this.openDatabaseBarItem.DropDownControl = this.recentDatabasesPopupMenu;
            this.openDatabaseBarItem.Glyph = global::Resources2.Glyphs.folder_open_16_16_32;
            this.openDatabaseBarItem.Id = 24;
            this.openDatabaseBarItem.LargeGlyph = global::Resources2.Glyphs.folder_open_32_32_32;
            this.openDatabaseBarItem.Name = "openDatabaseBarItem";
            this.openDatabaseBarItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.openDatabaseBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BrowseFileClick);
            // 
            // recentDatabasesPopupMenu
            // 
            this.recentDatabasesPopupMenu.ItemLinks.Add(this.recentDatabasesListItem);
            this.recentDatabasesPopupMenu.Name = "recentDatabasesPopupMenu";
            this.recentDatabasesPopupMenu.Ribbon = this.ribbonControl;
            // 
            // recentDatabasesListItem
            // 
            resources.ApplyResources(this.recentDatabasesListItem, "recentDatabasesListItem");
            this.recentDatabasesListItem.Id = 31;
            this.recentDatabasesListItem.Name = "recentDatabasesListItem";
            // 
            // findBarItem
            // 
            resources.ApplyResources(this.findBarItem, "findBarItem");
            this.findBarItem.Glyph = global::Resources2.Glyphs.window_find_16_16_32;
            this.findBarItem.Id = 26;
            this.findBarItem.LargeGlyph = global::Resources2.Glyphs.window_find_32_32_32;
            this.findBarItem.Name = "findBarItem";
            // findBarItem runs ExportTasksClick.
            this.findBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportTasksClick);
            // 
            // organizeBarItem
            // 
            resources.ApplyResources(this.organizeBarItem, "organizeBarItem");
            this.organizeBarItem.Glyph = global::Resources2.Glyphs.organization_edit_16_16_32;
            this.organizeBarItem.Id = 27;
            this.organizeBarItem.LargeGlyph = global::Resources2.Glyphs.organization_edit_32_32_32;
            this.organizeBarItem.Name = "organizeBarItem";
            // organizeBarItem runs ShowCategoriesClick and is the only link in organizeGroup.
            this.organizeBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowCategoriesClick);
            // 
            // contextSubItem
            // 
            resources.ApplyResources(this.contextSubItem, "contextSubItem");
            // contextSubItem and moreSubItem get no child links in this method. Both are linked
            // into contextPopupMenu.
            this.contextSubItem.Id = 29;
            this.contextSubItem.Name = "contextSubItem";
            // 
            // importDataBarItem
            // 
            resources.ApplyResources(this.importDataBarItem, "importDataBarItem");
            this.importDataBarItem.CategoryGuid = new System.Guid("00000000-0000-0000-0000-000000000002");
            this.importDataBarItem.Glyph = global::Resources2.Glyphs.database_import_16_16_32;
            this.importDataBarItem.Id = 32;
            this.importDataBarItem.LargeGlyph = global::Resources2.Glyphs.database_import_32_32_32;
            this.importDataBarItem.Name = "importDataBarItem";
            this.importDataBarItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // exportSubItem
            // 
            resources.ApplyResources(this.exportSubItem, "exportSubItem");
            this.exportSubItem.Glyph = global::Resources2.Glyphs.save_export_16_16_32;
            this.exportSubItem.Id = 33;
            this.exportSubItem.LargeGlyph = global::Resources2.Glyphs.save_export_32_32_32;
            // exportSubItem opens a menu whose only entry is exportBarItem.
            this.exportSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.exportBarItem)});
            this.exportSubItem.Name = "exportSubItem";
            this.exportSubItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // exportBarItem
            // 
            resources.ApplyResources(this.exportBarItem, "exportBarItem");
            this.exportBarItem.Id = 34;
            this.exportBarItem.Name = "exportBarItem";
            // 
            // bookmarkBarItem
            // 
            resources.ApplyResources(this.bookmarkBarItem, "bookmarkBarItem");
            this.bookmarkBarItem.CategoryGuid = new System.Guid("00000000-0000-0000-0000-000000000002");
            this.bookmarkBarItem.Glyph = global::Resources2.Glyphs.favorite_16_16_32;
            this.bookmarkBarItem.Id = 35;
            this.bookmarkBarItem.LargeGlyph = global::Resources2.Glyphs.favorite_32_32_32;
            this.bookmarkBarItem.Name = "bookmarkBarItem";
            // bookmarkBarItem reuses the favorite glyphs of favoriteBarItem but runs
            // ResumeReminderClick. Both sit in infoGroup.
            this.bookmarkBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ResumeReminderClick);
            // 
            // ribbonPage
            // 
            this.ribbonPage.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage, "ribbonPage1");
            // 
            // databaseRibbonPage
            // 
            this.databaseRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.databaseGroup,
            this.organizeGroup});
            // The group order in the AddRange above fixes the left-to-right order on the page:
            // database first, then organize.
            this.databaseRibbonPage.Name = "databaseRibbonPage";
            resources.ApplyResources(this.databaseRibbonPage, "databaseRibbonPage");
            // 
            // databaseGroup
            // 
            this.databaseGroup.ItemLinks.Add(this.refreshBarItem);
            // Link order here is display order, starting with refreshBarItem on the line above.
            this.databaseGroup.ItemLinks.Add(this.newDatabaseBarItem);
            this.databaseGroup.ItemLinks.Add(this.openDatabaseBarItem);
            this.databaseGroup.ItemLinks.Add(this.importDataBarItem);
            this.databaseGroup.ItemLinks.Add(this.findBarItem);
            this.databaseGroup.ItemLinks.Add(this.databaseSubItem);
            this.databaseGroup.ItemLinks.Add(this.exportSubItem);
            this.databaseGroup.Name = "databaseGroup";
            resources.ApplyResources(this.databaseGroup, "databaseGroup");
            // 
            // organizeGroup
            // 
            this.organizeGroup.ItemLinks.Add(this.organizeBarItem);
            this.organizeGroup.Name = "organizeGroup";
            resources.ApplyResources(this.organizeGroup, "organizeGroup");
            // 
            // helpRibbonPage
            // 
            this.helpRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.webGroup,
            this.infoGroup});
            // helpRibbonPage shows webGroup and then infoGroup.
            this.helpRibbonPage.Name = "helpRibbonPage";
            resources.ApplyResources(this.helpRibbonPage, "helpRibbonPage");
            // 
            // webGroup
            // 
            this.webGroup.ItemLinks.Add(this.downloadHelpBarItem);
            this.webGroup.ItemLinks.Add(this.downloadBarItem);
            this.webGroup.ItemLinks.Add(this.internetBarItem);
            this.webGroup.ItemLinks.Add(this.emailBarItem);
            this.webGroup.Name = "webGroup";
            resources.ApplyResources(this.webGroup, "webGroup");
            // 
            // infoGroup
            // 
            this.infoGroup.ItemLinks.Add(this.infoBarItem);
            // infoGroup holds, in order, the about item, the favorite item and the bookmark item.
            this.infoGroup.ItemLinks.Add(this.favoriteBarItem);
            this.infoGroup.ItemLinks.Add(this.bookmarkBarItem);
            this.infoGroup.Name = "infoGroup";
            resources.ApplyResources(this.infoGroup, "infoGroup");
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.downloadBarItem);
            // The status bar shows downloadBarItem, followed by the right-aligned clockBarItem.
            this.ribbonStatusBar.ItemLinks.Add(this.clockBarItem);
            // The status bar is stored under the resource key stbarMain, which is also its Name
            // and differs from the field name.
            resources.ApplyResources(this.ribbonStatusBar, "stbarMain");
            this.ribbonStatusBar.Name = "stbarMain";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "xtraTabRemainders");
            // xtraTabRemainders is the key under which the tab control's resources are stored.
            this.tabControl.Name = "xtraTabRemainders";
            // The tasks tab is the one selected initially.
            this.tabControl.SelectedTabPage = this.tasksTabPage;
            // Array order sets tab order: tasks, calendar, notepad.
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tasksTabPage,
            this.calendarTabPage,
            this.notepadTabPage});
            // 
            // tasksTabPage
            // 
            this.tasksTabPage.Controls.Add(this.tasksControl);
            // Each tab page hosts exactly one user control. The hosted control's placement is left
            // to the resource entries applied to it.
            this.tasksTabPage.Name = "xtraTabPage1";
            resources.ApplyResources(this.tasksTabPage, "xtraTabPage1");
            // 
            // tasksControl
            // 
            resources.ApplyResources(this.tasksControl, "taskListXtraUserControl1");
            // The resource keys for the hosted controls, such as taskListXtraUserControl1, differ
            // from their field names.
            this.tasksControl.Name = "taskListXtraUserControl1";
            // 
            // calendarTabPage
            // 
            this.calendarTabPage.Controls.Add(this.calendarControl);
            this.calendarTabPage.Name = "xtraTabPage2";
            resources.ApplyResources(this.calendarTabPage, "xtraTabPage2");
            // 
            // calendarControl
            // 
            resources.ApplyResources(this.calendarControl, "calendarUserControl1");
            this.calendarControl.Name = "calendarUserControl1";
            // 
            // notepadTabPage
            // 
            this.notepadTabPage.Controls.Add(this.notepadControl);
            this.notepadTabPage.Name = "xtraTabPage3";
            resources.ApplyResources(this.notepadTabPage, "xtraTabPage3");
            // 
            // notepadControl
            // 
            resources.ApplyResources(this.notepadControl, "notepadControl1");
            this.notepadControl.Name = "notepadControl1";
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.trayMenu;
            // Added by hand: Mono's NotifyIcon(IContainer) does not add itself to the container.
            this.components.Add(this.trayIcon);
            // The tray icon's text and image come from the trayIcon resource key. Because it was
            // added to components above, disposing that container also disposes the icon.
            resources.ApplyResources(this.trayIcon, "trayIcon");
            // 
            // trayMenu
            // 
            this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bbtnShowMenuItem,
            this.bbtnHideMenuItem});
            // The tray menu lists the show entry before the hide entry.
            this.trayMenu.Name = "trayMenu";
            resources.ApplyResources(this.trayMenu, "trayMenu");
            // 
            // bbtnShowMenuItem
            // 
            this.bbtnShowMenuItem.Name = "bbtnShowMenuItem";
            resources.ApplyResources(this.bbtnShowMenuItem, "bbtnShowMenuItem");
            // 
            // bbtnHideMenuItem
            // 
            this.bbtnHideMenuItem.Name = "bbtnHideMenuItem";
            resources.ApplyResources(this.bbtnHideMenuItem, "bbtnHideMenuItem");
            // 
            // contextPopupMenu
            // 
            this.contextPopupMenu.ItemLinks.Add(this.contextSubItem);
            // This popup shares refreshBarItem with databaseGroup and refreshPopupMenu, so it
            // offers the same ReminderServiceClick action.
            this.contextPopupMenu.ItemLinks.Add(this.refreshBarItem);
            this.contextPopupMenu.ItemLinks.Add(this.moreSubItem);
            this.contextPopupMenu.Name = "contextPopupMenu";
            this.contextPopupMenu.Ribbon = this.ribbonControl;
            // 
            // refreshPopupMenu
            // 
            this.refreshPopupMenu.ItemLinks.Add(this.refreshBarItem);
            this.refreshPopupMenu.Name = "refreshPopupMenu";
            this.refreshPopupMenu.Ribbon = this.ribbonControl;
            // 
            // moreSubItem
            // 
            resources.ApplyResources(this.moreSubItem, "moreSubItem");
            // Id 36 is the highest in use, which matches the MaxItemId of 37 set on the ribbon.
            this.moreSubItem.Id = 36;
            this.moreSubItem.Name = "moreSubItem";
            // 
            // DesktopReminderMainRibbonForm
            // 
            resources.ApplyResources(this, "$this");
            // $this, applied just above, is the resource key for the form itself. Font scaling
            // makes control sizes follow the form font when that font or the display scaling
            // changes.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // WinForms docks controls starting from the end of the collection. The ribbon and
            // status bar, added last, claim their edges first, and the tab control is laid out in
            // what remains. Reordering these adds changes that layout.
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            // With MinimizeBox off, the title bar offers no minimize button. minimizeBarItem in
            // the application menu remains.
            this.MinimizeBox = false;
            this.Name = "DesktopReminderMainRibbonForm";
            // Setting Ribbon and StatusBar lets RibbonForm draw the ribbon into its title area and
            // treat the status bar as its own.
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            // ResizeEnd fires once when a resize or move drag ends, not on every size change, so
            // RefreshOnEvent runs once per drag.
            this.ResizeEnd += new System.EventHandler(this.RefreshOnEvent);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentDatabasesPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            // EndInit calls follow the same order as the BeginInit calls, so each component
            // applies its deferred settings. Layout resumes with false so no child lays out yet.
            this.tabControl.ResumeLayout(false);
            this.tasksTabPage.ResumeLayout(false);
            this.calendarTabPage.ResumeLayout(false);
            this.notepadTabPage.ResumeLayout(false);
            this.trayMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPopupMenu)).EndInit();
            // The form resumes without an immediate layout. PerformLayout then runs one pass over
            // the whole window with every child configured.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
