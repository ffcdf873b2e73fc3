/*
 * Ribbon window that edits one note's title and content along with the tasks attached to it, and
 * offers text search, date, time and separator insertion, and a save prompt on close. OnLoad
 * copies the note into the editors, records a hash baseline of title and content, and only then
 * wires the event handlers, so loading never fires the change handlers. Task adds and edits run in
 * nested units of work that commit into the note's session; deletes go straight into it; nothing
 * reaches the store until SaveNote copies the editors into the note and commits its UnitOfWork.
 * UpdateButtons recomputes button state from search matches, title, change state, read-only flag
 * and grid selection after most events. Window bounds are remembered per note id in a static
 * dictionary for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.Xpo;

using ae;
using App.Utilities;
using DateUtilities;
using Dialogs;
using Tasks.Commands;
using TextEditing;
using Ui;

using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;


namespace Polenter.DesktopReminder.Design.Notepad {
    public partial class EditNoteXtraForm : DevExpress.XtraBars.Ribbon.RibbonForm {
        /// <summary>
        /// The note being edited, whose Session also holds every task loaded, added, edited or
        /// deleted here; editor text is copied into it only by UpdateNote during a save.
        /// </summary>
        readonly Note note;
        
        /// <summary>
        /// Task handed to the constructor; OnShown appends a sentence about it to the content, and
        /// null means nothing is appended.
        /// </summary>
        readonly Task savedTask;
        
        /// <summary>
        /// Current search result, replaced as a whole on every search rather than updated; starts
        /// as an empty state so UpdateButtons can read it before any search runs.
        /// </summary>
        SearchState search;
        
        /// <summary>
        /// Form caption as it was before UpdateTitle first changed it, used as the fallback caption
        /// while the title is blank.
        /// </summary>
        string originalTitle;
        /// <summary>
        /// Hash of title and content at load or at the last successful save; HasUnsavedChanges
        /// compares the current hash against it.
        /// </summary>
        int savedChecksum;
        
        /// <summary>
        /// Last window bounds per note id, shared by every editor instance and kept only in memory,
        /// so they are lost when the process ends.
        /// </summary>
        static readonly Dictionary<string, Rectangle> windowBoundsPerNote;
        
        /// <summary>
        /// Set after any committed task add, edit or delete and cleared only by a successful save,
        /// because the checksum does not see task changes.
        /// </summary>
        bool tasksChanged;
        
        /// <summary>
        /// Skips the save prompt in OnFormClosing; BtnSaveAndClose_ItemClick sets it after a
        /// successful save just before closing.
        /// </summary>
        internal bool closingAfterSave;
        
        System.ComponentModel.IContainer components;
        
        DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        
        DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        
        DevExpress.XtraBars.Ribbon.RibbonPageGroup fileGroup;
        
        DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        
        DevExpress.XtraEditors.MemoEdit contentMemoEdit;
        
        DevExpress.XtraBars.BarButtonItem btnSaveAndClose;
        
        DevExpress.XtraBars.BarButtonItem btnClose;
        
        DevExpress.XtraLayout.LayoutControl layoutControl;

        DevExpress.XtraEditors.TextEdit titleTextEdit;
        
        DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        
        DevExpress.XtraLayout.LayoutControlItem contentLayoutItem;
        
        DevExpress.XtraLayout.LayoutControlItem titleLayoutItem;
        
        DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu;
        
        DevExpress.XtraBars.Ribbon.RibbonPageGroup insertGroup;
        
        DevExpress.XtraBars.BarButtonItem btnInsert;
        
        DevExpress.XtraBars.PopupMenu insertPopupMenu;
        
        DevExpress.XtraBars.BarButtonItem btnInsertDate;
        
        DevExpress.XtraBars.BarButtonItem btnInsertDateDescription;
        
        DevExpress.XtraBars.BarButtonItem btnInsertTime;
        
        DevExpress.XtraBars.BarEditItem findEditItem;
        
        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit findRepositoryItem;
        
        DevExpress.XtraBars.BarButtonItem btnFindNext;
        
        DevExpress.XtraBars.BarButtonItem btnFindPrevious;
        
        DevExpress.XtraBars.BarButtonGroup findButtonGroup;
        
        DevExpress.XtraBars.Ribbon.RibbonPageGroup findGroup;
        
        DevExpress.XtraBars.BarButtonItem btnSave;
        
        DevExpress.XtraBars.BarButtonItem btnInsertSeparator;
        
        DevExpress.XtraBars.BarButtonItem btnEditSeparator;
        
        DevExpress.XtraBars.PopupMenu separatorPopupMenu;
        
        Polenter.DesktopReminder.Design.TaskList.TaskListControl taskListControl;
        
        DevExpress.XtraLayout.LayoutControlItem taskListLayoutItem;
        
        DevExpress.XtraLayout.SplitterItem splitterItem;
        
        DevExpress.XtraBars.Ribbon.RibbonPageGroup tasksGroup;
        
        DevExpress.XtraBars.BarButtonItem btnAddTask;
        
        DevExpress.XtraBars.BarButtonItem btnEditTask;
        
        DevExpress.XtraBars.BarButtonItem btnDeleteTask;
        
        /// <summary>
        /// When true the task buttons are disabled and the task handlers return early; the title
        /// and content editors are not affected by it.
        /// </summary>
        bool isReadOnly;

        /// <summary>
        /// Order matters: InitializeComponent must create the controls before RestoreWindowBounds
        /// sets the start position, and both run before the form is shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EditNoteXtraForm(Note note, Task relatedTask)
        {
            this.note = note;
            this.savedTask = relatedTask;
            this.search = new SearchState();
            this.InitializeComponent();
            this.RestoreWindowBounds();
            // Paired with the Decrement in OnClosed: while an editor is open the gateway is busy.
            SharedState.DefaultGateway.Increment();
        }
        
        /// <summary>
        /// Plain read of the flag, used by UpdateButtons and the three task handlers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal System.Boolean GetIsReadOnly()
        {
            return this.isReadOnly;
        }

        /// <summary>
        /// Only stores the flag; the task buttons reflect it after the next UpdateButtons call, and
        /// the handlers check it on every click anyway.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetIsReadOnly(System.Boolean value)
        {
            this.isReadOnly = value;
        }

        /// <summary>
        /// The same Note reference passed to the constructor; its Id keys the saved window bounds.
        /// </summary>
        internal Polenter.DesktopReminder.Model.Note Note {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.note;
            }
        }
        
        /// <summary>
        /// Notes with a null or empty Id, and notes never closed in this process, keep the form's
        /// default start position. Setting StartPosition to Manual is what lets the stored location
        /// be used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void RestoreWindowBounds()
        {
            if (string.IsNullOrEmpty(this.Note.Id)) {
                return;
            }

            if (!windowBoundsPerNote.ContainsKey(this.Note.Id)) {
                return;
            }

            Rectangle location = windowBoundsPerNote[this.Note.Id];
            this.StartPosition = FormStartPosition.Manual;
            AppUtilities.PositionFormOnScreen(this, location.Size, location.Location);
        }

        /// <summary>
        /// The checksum must be taken after LoadNote fills the editors and before HookEvents, so
        /// the loaded text is the baseline and the text assignments raise no TextChanged handling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            this.InitializeControls();
            this.LoadNote();
            this.savedChecksum = this.ComputeChecksum();
            this.HookEvents();
            this.UpdateButtons();
        }

        /// <summary>
        /// Combines two string hashes as title * 42 + content, starting from 0: with title hash 5
        /// and content hash 7 the result is 0 * 42 + 5 = 5, then 5 * 42 + 7 = 217. The multiply can
        /// overflow; in C#'s default unchecked context it wraps instead of throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int ComputeChecksum()
        {
            int hashCodes = 0;
            hashCodes = (hashCodes * 42) + this.titleTextEdit.Text.GetHashCode();
            hashCodes = (hashCodes * 42) + this.contentMemoEdit.Text.GetHashCode();
            return hashCodes;
        }

        /// <summary>
        /// Runs after OnLoad took the checksum, so any related task text appended here makes
        /// HasUnsavedChanges true and enables the Save button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // The caret is moved to the end and scrolled into view before the task text is
            // appended, which InsertTaskIntoContent also places at the end.
            this.FocusContent();
            this.contentMemoEdit.SelectionStart = this.contentMemoEdit.Text.Length;
            this.contentMemoEdit.ScrollToCaret();
            this.InsertTaskIntoContent(this.savedTask);
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!this.closingAfterSave) {
                // Cancel is set from the prompt: true keeps the form open. After a successful save
                // and close, or No in SaveChangesXtraForm, the prompt is skipped.
                e.Cancel = this.ConfirmClose(e);
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Returns the value for e.Cancel, so true keeps the window open. Closes not started by the
        /// user, and forms whose title is empty so saving is disabled, close without asking and
        /// drop unsaved edits. Yes saves and closes only if the save succeeds; a failed save keeps
        /// the form open and refreshes the buttons. No closes; Cancel or any other answer keeps it
        /// open.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        System.Boolean ConfirmClose(System.Windows.Forms.FormClosingEventArgs c)
        {
            string questionString = default(string);

            // Only user-initiated closes are asked about; other close reasons return false at
            // once.
            if (c.CloseReason != CloseReason.UserClosing) {
                return false;
            }

            if (!this.HasUnsavedChanges()) {
                return false;
            }

            // IsSaveEnabled is false while the title is empty, and such a note could not be saved
            // anyway.
            if (!this.IsSaveEnabled()) {
                return false;
            }

            // The current title text, not the stored note title, is inserted into the question.
            questionString = string.Format(Resources.Question_SaveNoteX, this.titleTextEdit.Text);
            switch (MessageDialogs.ShowQuestion(questionString, MessageBoxButtons.YesNoCancel)) {
                case System.Windows.Forms.DialogResult.Yes:
                    if (this.SaveNote()) {
                        return false;
                    }

                    this.UpdateButtons();
                    return true;

                case System.Windows.Forms.DialogResult.No:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Bounds are stored before the base close handling; Decrement balances the Increment done
        /// in the constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnClosed(System.EventArgs e)
        {
            this.StoreWindowBounds();
            SharedState.DefaultGateway.Decrement();
            base.OnClosed(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void StoreWindowBounds()
        {
            if (string.IsNullOrEmpty(this.Note.Id)) {
                return;
            }

            if (windowBoundsPerNote.ContainsKey(this.Note.Id)) {
                windowBoundsPerNote[this.Note.Id] = this.Bounds;
            }
            else {
                windowBoundsPerNote.Add(this.Note.Id, this.Bounds);
            }
        }

        /// <summary>
        /// Live text of the title editor, which can differ from note.Title until the next save.
        /// </summary>
        internal string NoteTitle {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.titleTextEdit.Text;
            }
        }
        
        /// <summary>
        /// Find Next and Find Previous need more than one match, so one match leaves them disabled
        /// even though it is highlighted. Save shows only with unsaved changes and a non-empty
        /// title. Edit needs a focused task and Delete a non-empty grid selection, and all task
        /// buttons are off in read-only mode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void UpdateButtons()
        {
            this.btnFindPrevious.Enabled = this.search.GetMatches().Count > 1;
            this.btnFindNext.Enabled = this.search.GetMatches().Count > 1;
            this.btnSaveAndClose.Enabled = this.titleTextEdit.Text.Length > 0;

            if (this.HasUnsavedChanges() && this.btnSaveAndClose.Enabled) {
                this.btnSave.Visibility = BarItemVisibility.Always;
            }
            else {
                this.btnSave.Visibility = BarItemVisibility.Never;
            }

            Task currentTask = this.taskListControl.GetFocusedTask();
            this.btnAddTask.Enabled = this.GetIsReadOnly() == false;
            this.btnEditTask.Enabled = ((!this.GetIsReadOnly()) && ((currentTask != null)));
            this.btnDeleteTask.Enabled = ((!this.GetIsReadOnly()) && this.taskListControl.GetGridView().SelectedRowsCount > 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool HasUnsavedChanges()
        {
            // A committed task edit stays counted as a change until the note is saved. The
            // checksum covers only the title and content.
            if (this.tasksChanged == true) {
                return true;
            }
            // Hash equality stands for unchanged text: typing a character and deleting it again
            // returns to the baseline and hides Save.
            int currentChecksum = this.ComputeChecksum();
            return !(Equals(currentChecksum, this.savedChecksum));
        }
        
        /// <summary>
        /// With an empty title the content is not focused, so the title editor can be filled first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void FocusContent()
        {
            if (this.titleTextEdit.Text.Length > 0) {
                this.contentMemoEdit.Focus();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void InsertTaskIntoContent(Task currentTask)
        {
            string taskText = default(string);

            if (currentTask == null) {
                return;
            }

            taskText = this.BuildTaskText(currentTask);
            this.contentMemoEdit.SelectionStart = this.contentMemoEdit.Text.Length;

            System.Text.StringBuilder lastCharsBuilder = new System.Text.StringBuilder();
            if (this.contentMemoEdit.SelectionStart > 0) {
                lastCharsBuilder.AppendLine();
                lastCharsBuilder.AppendLine(Settings.Default.SeparatorLine);
            }

            lastCharsBuilder.Append(taskText);
            MemoEditExtensions.InsertTextAtCaret(this.contentMemoEdit, lastCharsBuilder.ToString(), false, true);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string BuildTaskText(Task currentTask)
        {
            string currentDateAndTime = default(string);
            string heading = default(string);
            string[] headingLines = default(string[]);
            System.Text.StringBuilder formattedText = default(System.Text.StringBuilder);

            if (currentTask == null) {
                return string.Empty;
            }

            currentDateAndTime = this.GetCurrentDateString();
            formattedText = new System.Text.StringBuilder();

            heading = currentTask.Text;
            // A null task text is treated as empty, which gives the single-line form.
            if (heading == null) {
                heading = string.Empty;
            }

            // Only Environment.NewLine separates lines here, so text broken by another line-ending
            // sequence counts as one line. "Buy milk" gives one element; "Call\r\nEmail" on
            // Windows gives two and takes the multi-line branch.
            headingLines = heading.Split(new[] { Environment.NewLine }, System.StringSplitOptions.None);
            if (headingLines.Length <= 1) {
                formattedText.Append(string.Format(Resources.Note_XWasDoneOnY, heading, currentDateAndTime));
                if (currentTask.IsTimeOfDayDefined) {
                    formattedText.Append(" ");
                    formattedText.Append(string.Format(Resources.Notification_atX, this.GetCurrentTimeString()));
                }

                return formattedText.ToString();
            }

            formattedText.Append(string.Format(Resources.Note_FollowingTaskWasDoneOnX, currentDateAndTime));
            if (currentTask.IsTimeOfDayDefined) {
                formattedText.Append(" ");
                formattedText.Append(string.Format(Resources.Notification_atX, this.GetCurrentTimeString()));
            }

            formattedText.AppendLine(":");
            formattedText.Append(heading);
            return formattedText.ToString();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((int) e.KeyChar == 27) {
                this.Close();
                e.Handled = true;
            }

            if ((int) e.KeyChar == 13 && this.contentMemoEdit.ContainsFocus == false) {
                this.btnSaveAndClose.PerformClick();
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void InitializeControls()
        {
            this.originalTitle = this.Text;
            // Limits the title to the 100 characters the note stores.
            this.titleTextEdit.Properties.MaxLength = Note.MaxLength;
            this.contentMemoEdit.Properties.HideSelection = false;
            // The note column is hidden in this editor's list.
            this.taskListControl.GetGridView().Columns[nameof(Task.NoteTitle)].Visible = false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void HookEvents()
        {
            this.btnClose.ItemClick += this.BtnClose_ItemClick;
            this.btnSaveAndClose.ItemClick += this.BtnSaveAndClose_ItemClick;
            this.btnSave.ItemClick += this.BtnSave_ItemClick;
            this.btnInsertDateDescription.ItemClick += this.BtnInsertDateDescription_ItemClick;
            this.btnInsertDate.ItemClick += this.BtnInsertDate_ItemClick;
            this.btnInsert.ItemClick += this.BtnInsert_ItemClick;
            this.btnInsertTime.ItemClick += this.BtnInsertTime_ItemClick;
            // The search box is a repository editor, so its typing is observed through
            // EditValueChanging on the repository item rather than a bar item event.
            RepositoryItemTextEdit findEdit = (RepositoryItemTextEdit) this.findEditItem.Edit;
            findEdit.EditValueChanging += this.FindEdit_EditValueChanging;
            this.btnFindNext.ItemClick += this.BtnFindNext_ItemClick;
            this.btnFindPrevious.ItemClick += this.BtnFindPrevious_ItemClick;
            this.contentMemoEdit.TextChanged += this.ContentMemoEdit_TextChanged;
            this.titleTextEdit.TextChanged += this.TitleTextEdit_TextChanged;
            this.btnInsertSeparator.ItemClick += this.BtnInsertSeparator_ItemClick;
            this.btnEditSeparator.ItemClick += this.BtnEditSeparator_ItemClick;
            this.btnAddTask.ItemClick += this.BtnAddTask_ItemClick;
            this.btnEditTask.ItemClick += this.BtnEditTask_ItemClick;
            this.btnDeleteTask.ItemClick += this.BtnDeleteTask_ItemClick;
            this.taskListControl.GetGridView().SelectionChanged += this.TaskGrid_SelectionChanged;
            this.taskListControl.GetGridView().DoubleClick += this.TaskGrid_DoubleClick;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsSaveEnabled()
        {
            return this.btnSaveAndClose.Enabled;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SaveNote()
        {
            try {
                using (new DisposableScope()) {
                    this.UpdateNote();
                    this.CommitNote();
                    // The baseline and the task flag are reset only after the commit succeeded. On
                    // an exception they are unchanged, so the note still counts as unsaved.
                    this.savedChecksum = this.ComputeChecksum();
                    this.tasksChanged = false;
                    return true;
                }
            }
            catch (System.Exception exception) {
                MessageDialogs.ShowException(exception);
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void TaskGrid_DoubleClick(object c, System.EventArgs e)
        {
            this.btnEditTask.PerformClick();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void TaskGrid_SelectionChanged(object c, DevExpress.Data.SelectionChangedEventArgs e)
        {
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnSave_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.SaveNote();
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnDeleteTask_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.GetIsReadOnly()) {
                return;
            }

            TaskCommandHandler commands = SharedState.GetAppSettings();
            List<int> selectedRows = this.taskListControl.GetGridView().GetSelectedRows().ToList();
            selectedRows.Sort();
            Task[] selectedTasks = selectedRows.Select(this.GetTaskAtRow).ToArray();
            if (!commands.ConfirmDeleteTasks(selectedTasks)) {
                return;
            }

            for (int index = 0; index < selectedTasks.Length; index++) {
                selectedTasks[index].Delete();
            }
            this.tasksChanged = true;

            // Rebinding reads the session again, where deleted tasks are filtered out, so the grid
            // rows shift up.
            this.BindTasks(this.note.Session);

            // Refocuses the row where the last deleted task was, clamped to the new last row.
            // Example: rows 1 and 3 of 5 selected; after deleting two, 3 rows remain, last handle
            // 2, so 3 becomes 2. An emptied grid gives -1 and the null check skips focusing.
            int currentRowHandle = selectedRows.Last();
            int lastRowHandle = this.taskListControl.GetGridView().RowCount - 1;
            if (currentRowHandle > lastRowHandle) {
                currentRowHandle = lastRowHandle;
            }

            Task currentTask = this.taskListControl.GetTaskAtRow(currentRowHandle);
            if (currentTask != null) {
                this.taskListControl.FocusTaskById(currentTask.Id);
                this.taskListControl.SelectTasks(new[] { currentTask.Id });
            }

            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnEditTask_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.GetIsReadOnly()) {
                return;
            }

            Task volatileTask = this.taskListControl.GetFocusedTask();
            if (volatileTask == null) {
                return;
            }

            TaskCommandHandler commands = SharedState.GetAppSettings();
            using (DevExpress.Xpo.NestedUnitOfWork nested = this.note.Session.BeginNestedUnitOfWork()) {
                // The task is looked up again in the nested session by id, because the grid's
                // object belongs to the parent session and must not be edited directly.
                Task overwrittingTask = this.FindTask(nested, volatileTask.Id);
                if (commands.ShowEditTaskDialog(overwrittingTask, true) == false) {
                    return;
                }

                // Commits only into the parent session, the note's; the database sees it when the
                // note is saved.
                nested.CommitChanges();
                this.tasksChanged = true;
            }

            // Focus and selection are restored by id because rebinding replaces the grid rows.
            this.BindTasks(this.note.Session);
            this.taskListControl.FocusTaskById(volatileTask.Id);
            this.taskListControl.SelectTasks(new[] { volatileTask.Id });
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnAddTask_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DateTime currentDateTime = default(DateTime);
            Task newTask = default(Task);

            if (this.GetIsReadOnly()) {
                return;
            }

            TaskCommandHandler commands = SharedState.GetAppSettings();
            currentDateTime = SharedState.GetPageCache().GetCurrentTime(true).Date;

            using (DevExpress.Xpo.NestedUnitOfWork nested = this.note.Session.BeginNestedUnitOfWork()) {
                newTask = commands.CreateTask(currentDateTime, nested, null);
                // The task and the note it points to must belong to the same session, so the note
                // is fetched by key inside the nested unit rather than using this.note.
                Note nestedNote = nested.GetObjectByKey<Note>(this.note.Id);
                newTask.Note = nestedNote;

                if (commands.ShowTaskDialog(newTask, true) == false) {
                    return;
                }

                nested.CommitChanges();
                this.tasksChanged = true;
            }

            this.BindTasks(this.note.Session);
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnEditSeparator_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditSeparatorLineXtraForm.ShowEditDialog();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnInsertSeparator_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder();
            resultBuilder.AppendLine();
            resultBuilder.AppendLine(Settings.Default.SeparatorLine);
            MemoEditExtensions.InsertTextAtCaret(this.contentMemoEdit, resultBuilder.ToString(), false, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnInsert_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.btnInsertDate.PerformClick();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void TitleTextEdit_TextChanged(object c, System.EventArgs e)
        {
            this.UpdateButtons();
            this.UpdateTitle();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ContentMemoEdit_TextChanged(object c, System.EventArgs e)
        {
            this.Search(this.findEditItem.EditValue != null ? this.findEditItem.EditValue.ToString() : null);
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnFindPrevious_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.MoveToPreviousMatch();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnFindNext_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.MoveToNextMatch();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void FindEdit_EditValueChanging(object c, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            string searchText = (string) (e.NewValue);
            this.Search(searchText);
            this.ShowCurrentMatch();
            this.UpdateButtons();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Search(string c)
        {
            if (c != null && c.Length >= 2) {
                this.search = this.FindMatches(c);
            }
            else {
                this.search = this.FindMatches(null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ShowCurrentMatch()
        {
            if (this.search.GetCurrentMatch() == null) {
                this.contentMemoEdit.SelectionLength = 0;
                return;
            }

            this.contentMemoEdit.SelectionStart = this.search.GetCurrentMatch().Value;
            this.contentMemoEdit.SelectionLength = this.search.Text.Length;
            this.contentMemoEdit.ScrollToCaret();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void MoveToNextMatch()
        {
            if (this.search.GetCurrentMatch() == null) {
                return;
            }

            if (this.search.GetCurrentMatch().Next == null) {
                this.search.SetCurrentMatch(this.search.GetMatches().First);
            }
            else {
                this.search.SetCurrentMatch(this.search.GetCurrentMatch().Next);
            }

            this.ShowCurrentMatch();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void MoveToPreviousMatch()
        {
            if (this.search.GetCurrentMatch() == null) {
                return;
            }

            if (this.search.GetCurrentMatch().Previous == null) {
                this.search.SetCurrentMatch(this.search.GetMatches().Last);
            }
            else {
                this.search.SetCurrentMatch(this.search.GetCurrentMatch().Previous);
            }

            this.ShowCurrentMatch();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        SearchState FindMatches(string c)
        {
            SearchState result = new SearchState(c);
            if (string.IsNullOrEmpty(c)) {
                return result;
            }

            string text = this.contentMemoEdit.Text;
            List<int> positions = new List<int>();
            int iPosition = text.IndexOf(c, StringComparison.CurrentCultureIgnoreCase);
            int firstCharPosition = 0;
            int textLengthBefore = default(int);

            while (iPosition > -1) {
                positions.Add(iPosition + firstCharPosition);
                textLengthBefore = iPosition + c.Length;
                text = text.Substring(textLengthBefore, text.Length - textLengthBefore);
                firstCharPosition += textLengthBefore;
                iPosition = text.IndexOf(c, StringComparison.CurrentCultureIgnoreCase);
            }

            result.SetMatches(new LinkedList<int>(positions));
            return result;
        }

        private partial class SearchState {
            
            LinkedList<int> matches;
            
            string text;
            
            LinkedListNode<int> currentMatch;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SearchState() {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SearchState(string text) {
                this.text = text;
            }

            /// <summary>
            /// Null is read as empty, so ShowCurrentMatch can always take its Length.
            /// </summary>
            public System.String Text {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    if (this.text == null) {
                        this.text = string.Empty;
                    }

                    return this.text;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set {
                    this.text = value;
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public System.Collections.Generic.LinkedList<System.Int32> GetMatches()
            {
                if (this.matches == null) {
                    this.matches = new LinkedList<int>();
                }

                return this.matches;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetMatches(System.Collections.Generic.LinkedList<System.Int32> value)
            {
                this.matches = value;
                this.SetCurrentMatch(this.matches.First);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public System.Collections.Generic.LinkedListNode<System.Int32> GetCurrentMatch()
            {
                return this.currentMatch;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetCurrentMatch(System.Collections.Generic.LinkedListNode<System.Int32> value)
            {
                this.currentMatch = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnInsertTime_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string currentTime = this.GetCurrentTimeString();
            MemoEditExtensions.InsertTextAtCaret(this.contentMemoEdit, currentTime, true, false);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string GetCurrentTimeString()
        {
            DateTime currentDateTime = SharedState.GetPageCache().GetCurrentTime(true);
            string currentTimeString = currentDateTime.ToShortTimeString();
            return currentTimeString;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string GetCurrentDateString()
        {
            DateTime currentDateTime = SharedState.GetPageCache().GetCurrentTime(true);
            string currentTimeString = currentDateTime.ToShortDateString();
            return currentTimeString;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string GetCurrentDateDescription()
        {
            DateTime currentTime = SharedState.GetPageCache().GetCurrentTime(true);
            return DateHelper.DescribeDate(currentTime, true, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnInsertDate_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string currentTimeString = this.GetCurrentDateString();
            MemoEditExtensions.InsertTextAtCaret(this.contentMemoEdit, currentTimeString, true, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnInsertDateDescription_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string currentTimeString = this.GetCurrentDateDescription();
            MemoEditExtensions.InsertTextAtCaret(this.contentMemoEdit, currentTimeString, true, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnSaveAndClose_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.SaveNote()) {
                this.closingAfterSave = true;
                this.Close();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void CommitNote()
        {
            DevExpress.Xpo.UnitOfWork unitOfWork = this.note.Session as UnitOfWork;
            if (unitOfWork != null) {
                SharedState.GetPrimaryStore().SaveUnitOfWork(unitOfWork);
                this.OnCommitted();
            }
        }
        
        internal event System.EventHandler Committed;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnCommitted()
        {
            System.EventHandler handler = this.Committed;
            if ((handler == null)) {
                return;
            }

            handler((this), EventArgs.Empty);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void UpdateNote()
        {
            this.note.Title = this.titleTextEdit.Text;
            this.note.Content = this.contentMemoEdit.Text;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BtnClose_ItemClick(object c, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void LoadNote()
        {
            this.titleTextEdit.Text = this.note.Title;
            this.contentMemoEdit.Text = this.note.Content;
            this.UpdateTitle();
            this.BindTasks(this.note.Session);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BindTasks(Session session)
        {
            Task[] allTasksQuery = this.GetTasks(session);
            // Status and time left are not stored, so they are computed as the main list does.
            DateTime now = SharedState.GetPageCache().GetCurrentTime(true);
            foreach (Task task in allTasksQuery) {
                task.UpdateContext(now);
            }
            
            this.taskListControl.BindTasks(allTasksQuery);
        }

        /// <summary>
        /// Caption is "title - product name", for example "Groceries - " followed by the product
        /// name; a blank or whitespace title shows the original caption instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void UpdateTitle()
        {
            string noteTitleText = this.titleTextEdit.Text;
            string noteTitle;

            if (!string.IsNullOrWhiteSpace(noteTitleText)) {
                noteTitle = noteTitleText;
            }
            else {
                noteTitle = this.originalTitle;
            }

            this.Text = string.Format("{0} - {1}", noteTitle, Application.ProductName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Task[] GetTasks(Session session)
        {
            var allTasksQuery = from t in session.QueryInTransaction<Task>() where (!t.IsDeleted) && (t.Note != null) && (t.Note.Id == this.note.Id) select t;
            Task[] result = allTasksQuery.ToArray<Task>();
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Task FindTask(DevExpress.Xpo.Session session, string taskId)
        {
            Task[] allTasksQuery = this.GetTasks(session);
            Task result = allTasksQuery.FirstOrDefault(new TaskIdMatcher() { taskId = taskId }.MatchesTaskId);
            return result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer setup: title on top, content below it, then a splitter and the task list,
        /// inside one layout control. Shortcuts are Ctrl+S save, Ctrl+D insert date, Ctrl+T time,
        /// Ctrl+F search box, F3 and Shift+F3 next and previous match, Ctrl+L separator. The Save
        /// item sits in the application menu and the status bar, and KeyPreview lets OnKeyPress see
        /// Escape and Enter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditNoteXtraForm));
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveAndClose = new DevExpress.XtraBars.BarButtonItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsert = new DevExpress.XtraBars.BarButtonItem();
            this.insertPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnInsertDate = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertDateDescription = new DevExpress.XtraBars.BarButtonItem();
            this.btnInsertTime = new DevExpress.XtraBars.BarButtonItem();
            this.findEditItem = new DevExpress.XtraBars.BarEditItem();
            this.findRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnFindNext = new DevExpress.XtraBars.BarButtonItem();
            this.btnFindPrevious = new DevExpress.XtraBars.BarButtonItem();
            this.findButtonGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.btnInsertSeparator = new DevExpress.XtraBars.BarButtonItem();
            this.separatorPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnEditSeparator = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddTask = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditTask = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteTask = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.fileGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.insertGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.findGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.tasksGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.contentMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.taskListControl = new Polenter.DesktopReminder.Design.TaskList.TaskListControl();
            this.titleTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.contentLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.titleLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.taskListLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize) (this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.insertPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.findRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.separatorPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.contentMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.titleTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.contentLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.titleLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.taskListLayoutItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.splitterItem)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonDropDownControl = this.applicationMenu;
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.ribbonControl.ExpandCollapseItem,
                this.btnSaveAndClose,
                this.btnClose,
                this.btnInsert,
                this.btnInsertDate,
                this.btnInsertDateDescription,
                this.btnInsertTime,
                this.findEditItem,
                this.btnFindNext,
                this.btnFindPrevious,
                this.findButtonGroup,
                this.btnSave,
                this.btnInsertSeparator,
                this.btnEditSeparator,
                this.btnAddTask,
                this.btnEditTask,
                this.btnDeleteTask});
            this.ribbonControl.MaxItemId = 19;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
                this.ribbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.findRepositoryItem});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            // 
            // applicationMenu
            // 
            this.applicationMenu.ItemLinks.Add(this.btnSave);
            this.applicationMenu.ItemLinks.Add(this.btnSaveAndClose);
            this.applicationMenu.ItemLinks.Add(this.btnClose);
            this.applicationMenu.Name = "applicationMenu";
            this.applicationMenu.Ribbon = this.ribbonControl;
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnSave.Id = 13;
            this.btnSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control))));
            this.btnSave.Name = "btnSave";
            // 
            // btnSaveAndClose
            // 
            resources.ApplyResources(this.btnSaveAndClose, "btnSaveAndClose");
            this.btnSaveAndClose.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnSaveAndClose.Id = 1;
            this.btnSaveAndClose.LargeGlyph = Resources2.Glyphs.save_32_32_32;
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnClose.Id = 2;
            this.btnClose.LargeGlyph = Resources2.Glyphs.cancel_32_32_32;
            this.btnClose.Name = "btnClose";
            // 
            // btnInsert
            // 
            this.btnInsert.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnInsert.DropDownControl = this.insertPopupMenu;
            this.btnInsert.Glyph = Resources2.Glyphs.home_16_16_32;
            this.btnInsert.Id = 4;
            this.btnInsert.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control))));
            this.btnInsert.LargeGlyph = Resources2.Glyphs.home_32_32_32;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles) ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // insertPopupMenu
            // 
            this.insertPopupMenu.ItemLinks.Add(this.btnInsertDate);
            this.insertPopupMenu.ItemLinks.Add(this.btnInsertDateDescription);
            this.insertPopupMenu.Name = "snpNoteEditors";
            this.insertPopupMenu.Ribbon = this.ribbonControl;
            // 
            // btnInsertDate
            // 
            resources.ApplyResources(this.btnInsertDate, "btnInsertDate");
            this.btnInsertDate.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnInsertDate.Id = 5;
            this.btnInsertDate.Name = "btnInsertDate";
            // 
            // btnInsertDateDescription
            // 
            resources.ApplyResources(this.btnInsertDateDescription, "btnInsertDateDescription");
            this.btnInsertDateDescription.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnInsertDateDescription.Id = 6;
            this.btnInsertDateDescription.Name = "btnInsertDateDescription";
            // 
            // btnInsertTime
            // 
            resources.ApplyResources(this.btnInsertTime, "btnInsertTime");
            this.btnInsertTime.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnInsertTime.Glyph = Resources2.Glyphs.clock_16_16_32;
            this.btnInsertTime.Id = 7;
            this.btnInsertTime.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control))));
            this.btnInsertTime.LargeGlyph = Resources2.Glyphs.clock_32_32_32;
            this.btnInsertTime.Name = "btnInsertTime";
            this.btnInsertTime.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles) ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // findEditItem
            // 
            resources.ApplyResources(this.findEditItem, "btnFind");
            this.findEditItem.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.findEditItem.Edit = this.findRepositoryItem;
            this.findEditItem.Id = 9;
            this.findEditItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control))));
            this.findEditItem.Name = "btnFind";
            // 
            // findRepositoryItem
            // 
            resources.ApplyResources(this.findRepositoryItem, "repositoryItemTextEdit1");
            this.findRepositoryItem.Name = "repositoryItemTextEdit1";
            // 
            // btnFindNext
            // 
            resources.ApplyResources(this.btnFindNext, "btnUndo");
            this.btnFindNext.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnFindNext.Glyph = Resources2.Glyphs.nav_blue_down_16_16_32;
            this.btnFindNext.Id = 10;
            this.btnFindNext.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F3);
            this.btnFindNext.Name = "btnUndo";
            this.btnFindNext.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // btnFindPrevious
            // 
            resources.ApplyResources(this.btnFindPrevious, "btnFindPrev");
            this.btnFindPrevious.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnFindPrevious.Glyph = Resources2.Glyphs.nav_blue_up_16_16_32;
            this.btnFindPrevious.Id = 11;
            this.btnFindPrevious.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Shift))));
            this.btnFindPrevious.Name = "btnFindPrev";
            this.btnFindPrevious.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // findButtonGroup
            // 
            resources.ApplyResources(this.findButtonGroup, "barButtonGroup3");
            this.findButtonGroup.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.findButtonGroup.Id = 12;
            this.findButtonGroup.ItemLinks.Add(this.btnFindNext);
            this.findButtonGroup.ItemLinks.Add(this.btnFindPrevious);
            this.findButtonGroup.Name = "barButtonGroup3";
            // 
            // btnInsertSeparator
            // 
            this.btnInsertSeparator.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnInsertSeparator, "btnInsertSeparator");
            this.btnInsertSeparator.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnInsertSeparator.DropDownControl = this.separatorPopupMenu;
            this.btnInsertSeparator.Glyph = Resources2.Glyphs.bookmark_16_16_32;
            this.btnInsertSeparator.Id = 14;
            this.btnInsertSeparator.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control))));
            this.btnInsertSeparator.LargeGlyph = Resources2.Glyphs.bookmark_32_32_32;
            this.btnInsertSeparator.Name = "btnInsertSeparator";
            this.btnInsertSeparator.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles) ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // separatorPopupMenu
            // 
            this.separatorPopupMenu.ItemLinks.Add(this.btnEditSeparator);
            this.separatorPopupMenu.Name = "popupMenu1";
            this.separatorPopupMenu.Ribbon = this.ribbonControl;
            // 
            // btnEditSeparator
            // 
            resources.ApplyResources(this.btnEditSeparator, "btnEditSeparator");
            this.btnEditSeparator.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnEditSeparator.Id = 15;
            this.btnEditSeparator.Name = "btnEditSeparator";
            // 
            // btnAddTask
            // 
            resources.ApplyResources(this.btnAddTask, "btnAdd");
            this.btnAddTask.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnAddTask.Glyph = Resources2.Glyphs.document_add2_16_16_32;
            this.btnAddTask.Id = 16;
            this.btnAddTask.LargeGlyph = Resources2.Glyphs.document_add2_32_32_32;
            this.btnAddTask.Name = "btnAdd";
            // 
            // btnEditTask
            // 
            resources.ApplyResources(this.btnEditTask, "btnEdit");
            this.btnEditTask.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnEditTask.Glyph = Resources2.Glyphs.document_edit_16_16_32;
            this.btnEditTask.Id = 17;
            this.btnEditTask.Name = "btnEdit";
            this.btnEditTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles) ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // btnDeleteTask
            // 
            resources.ApplyResources(this.btnDeleteTask, "btnDelete");
            this.btnDeleteTask.CategoryGuid = new System.Guid("a5fcd68c-0e6d-4be0-987f-08dae2633821");
            this.btnDeleteTask.Glyph = Resources2.Glyphs.delete_16_16_32;
            this.btnDeleteTask.Id = 18;
            this.btnDeleteTask.Name = "btnDelete";
            this.btnDeleteTask.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles) ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.fileGroup,
                this.insertGroup,
                this.findGroup,
                this.tasksGroup});
            this.ribbonPage.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage, "ribbonPage1");
            // 
            // fileGroup
            // 
            this.fileGroup.ItemLinks.Add(this.btnSaveAndClose);
            this.fileGroup.ItemLinks.Add(this.btnClose);
            this.fileGroup.Name = "radialMenu1";
            resources.ApplyResources(this.fileGroup, "radialMenu1");
            // 
            // insertGroup
            // 
            this.insertGroup.ItemLinks.Add(this.btnInsert);
            this.insertGroup.ItemLinks.Add(this.btnInsertTime);
            this.insertGroup.ItemLinks.Add(this.btnInsertSeparator);
            this.insertGroup.Name = "barButtonGroup2";
            resources.ApplyResources(this.insertGroup, "barButtonGroup2");
            // 
            // findGroup
            // 
            this.findGroup.ItemLinks.Add(this.findEditItem);
            this.findGroup.ItemLinks.Add(this.findButtonGroup);
            this.findGroup.Name = "findGroup";
            resources.ApplyResources(this.findGroup, "findGroup");
            // 
            // tasksGroup
            // 
            this.tasksGroup.ItemLinks.Add(this.btnAddTask);
            this.tasksGroup.ItemLinks.Add(this.btnEditTask);
            this.tasksGroup.ItemLinks.Add(this.btnDeleteTask);
            this.tasksGroup.Name = "tasksGroup";
            resources.ApplyResources(this.tasksGroup, "tasksGroup");
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.btnSave);
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            // 
            // contentMemoEdit
            // 
            resources.ApplyResources(this.contentMemoEdit, "Note");
            this.contentMemoEdit.MenuManager = this.ribbonControl;
            this.contentMemoEdit.Name = "Note";
            this.contentMemoEdit.StyleController = this.layoutControl;
            this.contentMemoEdit.UseOptimizedRendering = true;
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.taskListControl);
            this.layoutControl.Controls.Add(this.titleTextEdit);
            this.layoutControl.Controls.Add(this.contentMemoEdit);
            resources.ApplyResources(this.layoutControl, "layoutControl");
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1023, 371, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup;
            // 
            // taskListControl
            // 
            resources.ApplyResources(this.taskListControl, "taskListControl");
            this.taskListControl.Name = "taskListControl";
            // 
            // titleTextEdit
            // 
            resources.ApplyResources(this.titleTextEdit, "titleTextEdit");
            this.titleTextEdit.MenuManager = this.ribbonControl;
            this.titleTextEdit.Name = "titleTextEdit";
            this.titleTextEdit.StyleController = this.layoutControl;
            // 
            // layoutControlGroup
            // 
            resources.ApplyResources(this.layoutControlGroup, "Root");
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.contentLayoutItem,
                this.titleLayoutItem,
                this.taskListLayoutItem,
                this.splitterItem});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "layoutControlGroup1";
            this.layoutControlGroup.Size = new System.Drawing.Size(655, 458);
            this.layoutControlGroup.TextVisible = false;
            // 
            // contentLayoutItem
            // 
            this.contentLayoutItem.Control = this.contentMemoEdit;
            resources.ApplyResources(this.contentLayoutItem, "contentLayoutItem");
            this.contentLayoutItem.Location = new System.Drawing.Point(0, 40);
            this.contentLayoutItem.Name = "contentLayoutItem";
            this.contentLayoutItem.Size = new System.Drawing.Size(635, 225);
            this.contentLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.contentLayoutItem.TextSize = new System.Drawing.Size(43, 13);
            // 
            // titleLayoutItem
            // 
            this.titleLayoutItem.Control = this.titleTextEdit;
            resources.ApplyResources(this.titleLayoutItem, "titleLayoutItem");
            this.titleLayoutItem.Location = new System.Drawing.Point(0, 0);
            this.titleLayoutItem.Name = "titleLayoutItem";
            this.titleLayoutItem.Size = new System.Drawing.Size(635, 40);
            this.titleLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.titleLayoutItem.TextSize = new System.Drawing.Size(43, 13);
            // 
            // taskListLayoutItem
            // 
            this.taskListLayoutItem.Control = this.taskListControl;
            resources.ApplyResources(this.taskListLayoutItem, "taskListLayoutItem");
            this.taskListLayoutItem.Location = new System.Drawing.Point(0, 270);
            this.taskListLayoutItem.Name = "taskListLayoutItem";
            this.taskListLayoutItem.Size = new System.Drawing.Size(635, 168);
            this.taskListLayoutItem.TextLocation = DevExpress.Utils.Locations.Top;
            this.taskListLayoutItem.TextSize = new System.Drawing.Size(43, 13);
            // 
            // splitterItem
            // 
            this.splitterItem.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem, "siGroupMain");
            this.splitterItem.Location = new System.Drawing.Point(0, 265);
            this.splitterItem.Name = "siGroupMain";
            this.splitterItem.Size = new System.Drawing.Size(635, 5);
            // 
            // EditNoteXtraForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditNoteXtraForm";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            ((System.ComponentModel.ISupportInitialize) (this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.insertPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.findRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.separatorPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.contentMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.titleTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.contentLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.titleLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.taskListLayoutItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.splitterItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Adapter passed as a method group to Select when collecting the tasks of the selected
        /// rows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Task GetTaskAtRow(int rowHandle)
        {
            return this.taskListControl.GetTaskAtRow(rowHandle);
        }
        
        /// <summary>
        /// Creates the shared bounds dictionary once for all editor instances.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EditNoteXtraForm()
        {
            windowBoundsPerNote = new Dictionary<string, Rectangle>();
        }

        /// <summary>
        /// Holds the id to compare against, so its method can be passed as the predicate to
        /// FirstOrDefault.
        /// </summary>
        private sealed class TaskIdMatcher {
            
            public string taskId;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TaskIdMatcher() {
            }

            /// <summary>
            /// Exact, case-sensitive string equality of the ids.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool MatchesTaskId(Task t)
            {
                return t.Id == this.taskId;
            }
        }
    }
}
