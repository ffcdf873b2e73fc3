/*
 * Implements a notepad tab that lists notes in a grid and opens each note in its own non-modal
 * editor window. When the tab is entered, TabEnter merges the tab's ribbon and status bar into the
 * host, and TabExit removes them again. Initialize must be called once to wire up the ribbon
 * buttons, the grid and the primary store's events. Each handler then reloads the grid or updates
 * which buttons are enabled. Edits and deletions go through XPO units of work on the primary
 * store's data layer. The free edition limits how many notes can be added unless the license
 * status is Commercial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Dialogs;
using Licensing4;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using Task = Polenter.DesktopReminder.Model.Task;

namespace Polenter.DesktopReminder.Design.Notepad {
    /// <summary>
    /// The host drives this control through TabEnter and TabExit, and IsActive tracks which of the
    /// two was called last.
    /// </summary>
    public class NotepadXtraUserControl : XtraUserControl, RibbonTabs.IRibbonTabListener {
        /// <summary>
        /// Number of notes allowed without a Commercial license; IsWithinNoteLimit compares the
        /// current count against it.
        /// </summary>
        internal const int FreeNoteLimit = 5;

        /// <summary>
        /// Makes Initialize run only once, so events are not subscribed twice and the refresh item
        /// is not added twice to the menus.
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// Set by TabEnter and kept after TabExit; TabExit checks it for null, because it may be
        /// called before any TabEnter.
        /// </summary>
        private RibbonTabContext parentContext;

        public bool IsActive { get; private set; }

        /// <summary>
        /// Holds one entry per open editor window. ShowNoteWindow adds entries, and
        /// HandleEditNoteFormClosed removes them when a window closes.
        /// </summary>
        private readonly List<EditorEntry> notesForms = new List<EditorEntry>();

        public NotepadXtraUserControl() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The ribbon and status bar are merged before the grid is reloaded, so the buttons whose
        /// enabled state is refreshed are the merged ones. The backup store is pointed at this
        /// tab's grid.
        /// </summary>
        public void TabEnter(RibbonTabContext context) {
            this.IsActive = true;
            this.parentContext = context;
            this.parentContext.Ribbon.MergeRibbon(this.ribbonControl);
            this.parentContext.StatusBar.MergeStatusBar(this.ribbonStatusBar);
            ae.SharedState.GetBackupStore().SetContext(this.noteListXtraUserControl.GetGridControl());
            this.RefreshNoteTextbox();
            this.RefreshEnabledStatusOfControls();
            this.noteListXtraUserControl.FocusGrid();
        }

        public void TabExit() {
            if (this.parentContext != null) {
                this.parentContext.Ribbon.UnMergeRibbon();
                this.parentContext.StatusBar.UnMergeStatusBar();
            }
            this.IsActive = false;
        }

        /// <summary>
        /// Returns a snapshot array, so callers can iterate it while editors close and the list
        /// changes.
        /// </summary>
        internal EditNoteXtraForm[] GetOpenForms() {
            var forms = this.notesForms.Select(formContext => formContext.GetEditorForm()).ToArray();
            return forms;
        }

        /// <summary>
        /// Example: with 4 notes, 4 &lt; 5 returns true without checking the license; with 5 notes,
        /// the answer depends on whether the license status is Commercial.
        /// </summary>
        internal static bool IsWithinNoteLimit(int noteCount) {
            if (noteCount < FreeNoteLimit)
                return true;
            return LicenseBase.Instance().GetStatus() == dl.LicenseStatus.Commercial;
        }

        /// <summary>
        /// Returns at once when already Commercial. Otherwise it shows the activation dialog and
        /// checks the license status again after the dialog closes. The result is true only if that
        /// dialog changed the status to Commercial.
        /// </summary>
        internal static bool RequestProActivation() {
            if (LicenseBase.Instance().GetStatus() == dl.LicenseStatus.Commercial)
                return true;
            var message = string.Format(Resources.License_MoreThanXNotesArePossibleOnlyInYPro, FreeNoteLimit, System.Windows.Forms.Application.ProductName);
            using (var activateProForm = new ActivateProForm(message, true)) {
                activateProForm.ShowDialog();
                return (LicenseBase.Instance().GetStatus() == dl.LicenseStatus.Commercial);
            }
        }

        /// <summary>
        /// Takes the host's refresh item and adds it to both context menus, then subscribes to
        /// events. Calling it again has no effect.
        /// </summary>
        public void Initialize(BarItem refreshViewBarButtonItem) {
            if (this.isInitialized) return;
            this.isInitialized = true;

            this.popupMenuGridList.ItemLinks.Add(refreshViewBarButtonItem);
            this.popupMenuTreeList.ItemLinks.Add(refreshViewBarButtonItem);
            this.SetupEvents();
        }

        /// <summary>
        /// Both store notifications lead to the same reload and button update. The caption handler
        /// copies the main ribbon's application caption onto this ribbon, so the caption stays
        /// correct while the two ribbons are merged.
        /// </summary>
        private void SetupEvents() {
            this.barButtonItemAdd.ItemClick += new ItemClickEventHandler(this.AddNoteBarButtonItemClicked);
            this.barButtonItemCopy.ItemClick += new ItemClickEventHandler(this.CopyNote_ItemClick);
            this.barButtonItemDelete.ItemClick += new ItemClickEventHandler(this.DeleteSelectedNotesBarButtonItemClicked);
            this.barEditItemFilter.Edit.EditValueChanging += new ChangingEventHandler(this.FilterEditTextChanged);
            this.barButtonItemFilter.ItemClick += new ItemClickEventHandler(this.DeleteFilterBarButtonItemClicked);
            this.noteListXtraUserControl.CurrentNoteDoubleClick += new EventHandler(this.NoteGrid_DoubleClick);
            this.noteListXtraUserControl.SelectionChanged += new EventHandler(this.NoteGrid_FocusedRowChanged);
            this.noteListXtraUserControl.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.noteListXtraUserControl1_PopupMenuShowing);
            ae.SharedState.GetPrimaryStore().QueuedChanged += new EventHandler(this.HandleNotesChanged);
            ae.SharedState.GetPrimaryStore().BusyChanged += new EventHandler(this.CurrentNotesChanged);
            ae.SharedState.GetMainRibbon().CaptionChanged += new EventHandler(this.NotepadXtraUserControl_CurrentTaskChanged);
        }

        private void noteListXtraUserControl1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            // Row menus get Add, Open, Delete and refresh, while the column header only offers Add
            // and refresh. Setting Allow to false stops the grid's own menu from showing as well.
            if (e.MenuType == GridMenuType.Row) {
                e.Allow = false;
                this.popupMenuGridList.ShowPopup(this.noteListXtraUserControl.PointToScreen(e.Point));
            } else if (e.MenuType == GridMenuType.Column) {
                e.Allow = false;
                this.popupMenuTreeList.ShowPopup(this.noteListXtraUserControl.PointToScreen(e.Point));
            }
        }

        /// <summary>
        /// Runs when the main ribbon's caption changes, so the merged ribbon shows the same
        /// application caption as the main one.
        /// </summary>
        private void NotepadXtraUserControl_CurrentTaskChanged(object sender, EventArgs e) {
            this.ribbonControl.ApplicationCaption = ae.SharedState.GetMainRibbon().GetApplicationCaption();
        }

        private void NoteGrid_FocusedRowChanged(object sender, EventArgs e) {
            this.RefreshEnabledStatusOfControls();
        }

        private void CurrentNotesChanged(object sender, EventArgs e) {
            this.RefreshNoteTextbox();
            this.RefreshEnabledStatusOfControls();
        }

        private void HandleNotesChanged(object sender, EventArgs e) {
            this.RefreshNoteTextbox();
            this.RefreshEnabledStatusOfControls();
        }

        private void DeleteSelectedNotesBarButtonItemClicked(object sender, ItemClickEventArgs e) {
            this.DeleteSelectedNotes();
        }

        /// <summary>
        /// Does nothing when the tab is inactive or no note is selected. The confirmation lists
        /// each selected title. Inside one unit of work, every task that points at a note has its
        /// Note cleared before the note is deleted, so no saved task refers to a deleted note.
        /// Notes no longer in the database are skipped. Everything is saved in a single call. If an
        /// exception occurs, it is shown and the grid refresh and the NotesDeleted event are
        /// skipped.
        /// </summary>
        private void DeleteSelectedNotes() {
            if (!this.IsActive) return;
            var selectedNotes = this.noteListXtraUserControl.GetSelectedNotes();
            if (selectedNotes.Length == 0) return;
            var message = new StringBuilder();
            message.AppendFormat(Resources.MainForm_AreYouSureToDeleteTheFollowingNotes);
            message.AppendLine();
            message.AppendLine();
            foreach (var note in selectedNotes) {
                message.AppendLine(note.Title);
            }
            if (XtraMessageBox.Show(message.ToString(), Resources.Captions_DeleteNotes, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                using (var uow = new UnitOfWork(ae.SharedState.GetPrimaryStore().GetDataLayer())) {
                    try {
                        var tasks = uow.Query<Task>();
                        foreach (var selectedNote in selectedNotes) {
                            var dbNote = uow.GetObjectByKey<Note>(selectedNote.Id);
                            if (dbNote == null) continue;
                            var relatedTasks = tasks.Where(t => t.Note != null && t.Note.Id == dbNote.Id).ToList();
                            foreach (var relatedTask in relatedTasks) {
                                relatedTask.Note = null;
                            }
                            dbNote.Delete();
                        }
                        ae.SharedState.GetPrimaryStore().SaveUnitOfWork(uow);
                    } catch (Exception ex) {
                        MessageDialogs.ShowException(ex);
                        return;
                    }
                }
                this.RefreshNoteGrid();
                this.OnNotesDeleted(new NoteEvents.NoteListEventArgs(selectedNotes));
            }
        }

        private void NoteGrid_DoubleClick(object sender, EventArgs e) {
            this.OpenFocusedNote();
        }

        private void DeleteFilterBarButtonItemClicked(object sender, ItemClickEventArgs e) {
            this.barEditItemFilter.EditValue = string.Empty;
            this.noteListXtraUserControl.SetFindFilter(string.Empty);
            this.RefreshEnabledStatusOfControls();
        }

        /// <summary>
        /// EditValueChanging fires before the editor stores the new text, so NewValue is read
        /// instead of EditValue. The grid filter and the clear-filter button therefore follow each
        /// keystroke.
        /// </summary>
        private void FilterEditTextChanged(object sender, ChangingEventArgs e) {
            string filterText = (string)e.NewValue;
            this.noteListXtraUserControl.SetFindFilter(filterText);
            this.RefreshEnabledStatusOfControls();
        }

        /// <summary>
        /// The clear-filter button is enabled only while there is filter text. Add needs a loaded
        /// notes collection, Copy needs a focused note, and Delete needs at least one selected
        /// note. The cast to object makes the null test a reference comparison, so any overloaded
        /// == operator is skipped.
        /// </summary>
        private void RefreshEnabledStatusOfControls() {
            var filterText = this.noteListXtraUserControl.GetFindFilterText();
            this.barButtonItemFilter.Enabled = !(string.IsNullOrEmpty(filterText));
            this.barButtonItemAdd.Enabled = (object)ae.SharedState.GetPrimaryStore().GetNotes() != null;
            this.barButtonItemCopy.Enabled = (this.noteListXtraUserControl.GetFocusedNote() != null);
            this.barButtonItemDelete.Enabled = (this.noteListXtraUserControl.GetSelectedNotes().Length > 0);
        }

        private void CopyNote_ItemClick(object sender, ItemClickEventArgs e) {
            this.OpenFocusedNote();
        }

        /// <summary>
        /// A null focused note is passed on as is; OpenSelectedNoteInEditForm returns early when it
        /// gets null.
        /// </summary>
        private void OpenFocusedNote() {
            var note = this.noteListXtraUserControl.GetFocusedNote();
            this.OpenNote(note, false, null);
        }

        internal void OpenNote(Note selectedNote, bool unlocked, Task relatedTask = null) {
            this.OpenSelectedNoteInEditForm(selectedNote, unlocked, relatedTask);
        }

        /// <summary>
        /// Loads a fresh copy of the note, and the related task if one is given, by Id into a new
        /// unit of work, so the editor works in its own session. If the note is gone, that unit of
        /// work is disposed at once. Otherwise its session belongs to the editor and is disposed in
        /// HandleEditNoteFormClosed. Any exception is shown in a dialog.
        /// </summary>
        private void OpenSelectedNoteInEditForm(Note selectedNote, bool unlocked, Task relatedTask) {
            try {
                if (selectedNote == null) return;
                var uow = new UnitOfWork(ae.SharedState.GetPrimaryStore().GetDataLayer());
                var note = uow.GetObjectByKey<Note>(selectedNote.Id);
                if (note == null) {
                    uow.Dispose();
                    return;
                }
                Task task = null;
                if (relatedTask != null) task = uow.GetObjectByKey<Task>(relatedTask.Id);
                this.ShowNoteWindow(note, unlocked, task);
            } catch (Exception ex) {
                MessageDialogs.ShowException(ex);
            }
        }

        /// <summary>
        /// Raised after a confirmed deletion with the selected notes, and after an editor commits
        /// with that editor's note.
        /// </summary>
        internal event EventHandler<NoteEvents.NoteListEventArgs> NotesDeleted;

        private void OnNotesDeleted(NoteEvents.NoteListEventArgs e) {
            var handler = this.NotesDeleted;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns without doing anything while the store has no notes collection. A note with a
        /// non-empty Id that is already open only brings its window to the front and passes
        /// relatedTask to it. A new note whose Id is still empty never matches an open window, so
        /// it always gets a new window. New windows are tracked in notesForms and shown
        /// non-modally.
        /// </summary>
        internal void ShowNoteWindow(Note note, bool unlocked, Task relatedTask = null) {
            if (note == null) throw new ArgumentNullException("note");

            if ((object)ae.SharedState.GetPrimaryStore().GetNotes() == null)
                return;

            EditorEntry formContext = null;
            if (string.IsNullOrEmpty(note.Id) == false) {
                formContext = this.notesForms.FirstOrDefault(c => c.GetEditorForm().Note.Id == note.Id);
            }
            if (formContext != null) {
                formContext.GetEditorForm().Activate();
                formContext.GetEditorForm().BringToFront();
                formContext.GetEditorForm().InsertTaskIntoContent(relatedTask);
                return;
            }

            var editNoteForm = new EditNoteXtraForm(note, relatedTask);
            editNoteForm.SetIsReadOnly(unlocked);
            editNoteForm.Closed += this.HandleEditNoteFormClosed;
            editNoteForm.Committed += this.HandleEditNoteFormCommitted;
            formContext = new EditorEntry(editNoteForm);
            this.notesForms.Add(formContext);
            editNoteForm.Show();
        }

        /// <summary>
        /// After the commit is saved, the grid is refreshed from the store and the row of the
        /// committed note is selected again.
        /// </summary>
        private void HandleEditNoteFormCommitted(object sender, EventArgs e) {
            var editNoteForm = (EditNoteXtraForm)sender;
            this.RefreshNoteGrid();
            this.noteListXtraUserControl.SelectNoteById(editNoteForm.Note.Id);
            this.OnNotesDeleted(new NoteEvents.NoteListEventArgs(new Note[] { editNoteForm.Note }));
        }

        /// <summary>
        /// Finds the entry by reference, not by note Id, so the window that closed is the one
        /// removed even if two windows hold the same Id. The session of that window's note is then
        /// disposed.
        /// </summary>
        private void HandleEditNoteFormClosed(object sender, EventArgs e) {
            var form = (EditNoteXtraForm)sender;
            var f = this.notesForms.First(c => ReferenceEquals(c.GetEditorForm(), form));
            this.notesForms.Remove(f);
            ((XPBaseObject)f.GetEditorForm().Note).Session.Dispose();
        }

        private void AddNoteBarButtonItemClicked(object sender, ItemClickEventArgs e) {
            this.AddNewNote();
        }

        /// <summary>
        /// Counts the stored notes in a new unit of work. Example: with 5 notes on a non-Commercial
        /// license, the limit check fails and the activation dialog is shown. If activation does
        /// not happen, the unit of work is disposed. Otherwise a new note is created in that same
        /// unit of work and opened in an editor.
        /// </summary>
        private void AddNewNote() {
            try {
                var uow = new UnitOfWork(ae.SharedState.GetPrimaryStore().GetDataLayer());
                var notes = new NoteXpCollection(uow);
                if (IsWithinNoteLimit(notes.Count) == false) {
                    if (RequestProActivation() == false) {
                        uow.Dispose();
                        return;
                    }
                }
                Note note = new Note(uow);
                this.ShowNoteWindow(note, true, null);
            } catch (Exception ex) {
                MessageDialogs.ShowException(ex);
            }
        }

        private void RefreshNoteGrid() {
            ae.SharedState.GetPrimaryStore().Synchronize(true);
        }

        private void RefreshNoteTextbox() {
            var store = ae.SharedState.GetPrimaryStore();
            // While a database is being opened the list is cleared. While a reload runs the list
            // is left as it stands. Otherwise the store's notes are loaded.
            if (store.IsBusy()) {
                this.noteListXtraUserControl.LoadNotes(null);
                return;
            }
            if (store.IsQueued())
                return;
            // Exceptions while loading the notes are shown in a dialog and not rethrown, so one
            // failed load does not break the store event that triggered it.
            try {
                this.noteListXtraUserControl.LoadNotes(store.GetNotes());
            } catch (Exception ex) {
                MessageDialogs.ShowException(ex);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns both popup menus.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer-generated components

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupNote;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAdd;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCopy;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarEditItem barEditItemFilter;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditFilter;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFilter;
        /// <summary>
        /// Holds the filter text box and the clear-filter button.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private NoteListXtraUserControl noteListXtraUserControl;
        /// <summary>
        /// Shown for grid rows; Initialize adds the refresh item to it.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenuGridList;
        /// <summary>
        /// Shown for the column header; it holds only Add, plus the refresh item added in
        /// Initialize.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenuTreeList;

        /// <summary>
        /// Designer-generated layout. The shortcuts are Insert for Add, Space for Copy, Delete for
        /// Delete and Ctrl+F for the filter box.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(
                typeof(NotepadXtraUserControl));
            this.ribbonControl =
                new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItemFilter = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEditFilter =
                new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barButtonItemFilter = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupNote =
                new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 =
                new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.noteListXtraUserControl =
                new NoteListXtraUserControl();
            this.popupMenuGridList = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuTreeList = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuGridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.barButtonItemAdd,
            this.barButtonItemCopy,
            this.barButtonItemDelete,
            this.barEditItemFilter,
            this.barButtonItemFilter});
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.MaxItemId = 6;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditFilter});
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            // 
            // barButtonItemAdd
            // 
            resources.ApplyResources(this.barButtonItemAdd, "barButtonItemAdd");
            this.barButtonItemAdd.CategoryGuid = new System.Guid("a99b757a-c7bb-44be-abfe-44162c84a9bc");
            this.barButtonItemAdd.Id = 1;
            this.barButtonItemAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Insert);
            this.barButtonItemAdd.LargeGlyph = Resources2.Glyphs.document_add2_32_32_32;
            this.barButtonItemAdd.Name = "barButtonItemAdd";
            // 
            // barButtonItemCopy
            // 
            resources.ApplyResources(this.barButtonItemCopy, "barButtonItemCopy");
            this.barButtonItemCopy.CategoryGuid = new System.Guid("a99b757a-c7bb-44be-abfe-44162c84a9bc");
            this.barButtonItemCopy.Glyph = Resources2.Glyphs.document_edit_16_16_32;
            this.barButtonItemCopy.Id = 2;
            this.barButtonItemCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Space);
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            this.barButtonItemCopy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // barButtonItemDelete
            // 
            resources.ApplyResources(this.barButtonItemDelete, "barButtonItemDelete");
            this.barButtonItemDelete.CategoryGuid = new System.Guid("a99b757a-c7bb-44be-abfe-44162c84a9bc");
            this.barButtonItemDelete.Glyph = Resources2.Glyphs.delete_16_16_32;
            this.barButtonItemDelete.Id = 3;
            this.barButtonItemDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Delete);
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // barEditItemFilter
            // 
            resources.ApplyResources(this.barEditItemFilter, "barEditItemFilter");
            this.barEditItemFilter.CategoryGuid = new System.Guid("a99b757a-c7bb-44be-abfe-44162c84a9bc");
            this.barEditItemFilter.Edit = this.repositoryItemTextEditFilter;
            this.barEditItemFilter.Id = 4;
            this.barEditItemFilter.ItemShortcut = new DevExpress.XtraBars.BarShortcut(
                (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
            this.barEditItemFilter.Name = "barEditItemFilter";
            this.barEditItemFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // repositoryItemTextEditFilter
            // 
            resources.ApplyResources(this.repositoryItemTextEditFilter, "repositoryItemTextEditFilter");
            this.repositoryItemTextEditFilter.Name = "repositoryItemTextEditFilter";
            // 
            // barButtonItemFilter
            // 
            resources.ApplyResources(this.barButtonItemFilter, "barButtonItemFilter");
            this.barButtonItemFilter.CategoryGuid = new System.Guid("a99b757a-c7bb-44be-abfe-44162c84a9bc");
            this.barButtonItemFilter.Glyph = Resources2.Glyphs.filter_delete_16_16_32;
            this.barButtonItemFilter.Id = 5;
            this.barButtonItemFilter.Name = "barButtonItemFilter";
            this.barButtonItemFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupNote,
            this.ribbonPageGroup2});
            this.ribbonPage.Name = "ribbonPage";
            resources.ApplyResources(this.ribbonPage, "ribbonPage");
            // 
            // ribbonPageGroupNote
            // 
            this.ribbonPageGroupNote.ItemLinks.Add(this.barButtonItemAdd);
            this.ribbonPageGroupNote.ItemLinks.Add(this.barButtonItemCopy);
            this.ribbonPageGroupNote.ItemLinks.Add(this.barButtonItemDelete);
            this.ribbonPageGroupNote.Name = "ribbonPageGroupNote";
            resources.ApplyResources(this.ribbonPageGroupNote, "ribbonPageGroupNote");
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barEditItemFilter);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItemFilter);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            resources.ApplyResources(this.ribbonPageGroup2, "ribbonPageGroup2");
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            // 
            // noteListXtraUserControl
            // 
            resources.ApplyResources(this.noteListXtraUserControl, "noteListXtraUserControl");
            this.noteListXtraUserControl.Name = "noteListXtraUserControl";
            // 
            // popupMenuGridList
            // 
            this.popupMenuGridList.ItemLinks.Add(this.barButtonItemAdd);
            this.popupMenuGridList.ItemLinks.Add(this.barButtonItemCopy);
            this.popupMenuGridList.ItemLinks.Add(this.barButtonItemDelete);
            this.popupMenuGridList.Name = "popupMenuGridList";
            this.popupMenuGridList.Ribbon = this.ribbonControl;
            // 
            // popupMenuTreeList
            // 
            this.popupMenuTreeList.ItemLinks.Add(this.barButtonItemAdd);
            this.popupMenuTreeList.Name = "popupMenuTreeList";
            this.popupMenuTreeList.Ribbon = this.ribbonControl;
            // 
            // NotepadXtraUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.noteListXtraUserControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.Name = "NotepadXtraUserControl";
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuGridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTreeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region inner type
        /// <summary>
        /// Wraps one open editor window. The form is set once in the constructor and never
        /// replaced.
        /// </summary>
        private class EditorEntry {
            private EditNoteXtraForm editorForm;

            public EditorEntry(EditNoteXtraForm editorForm) {
                this.SetEditorForm(editorForm);
            }

            public EditNoteXtraForm GetEditorForm() {
                return this.editorForm;
            }

            private void SetEditorForm(EditNoteXtraForm form) {
                this.editorForm = form;
            }
        }
        #endregion
    }
}
