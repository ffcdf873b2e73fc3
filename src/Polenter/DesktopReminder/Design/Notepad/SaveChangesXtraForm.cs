/*
 * Shows the titles of the given editors, in array order, above Yes, No and Cancel buttons. Each
 * button closes the dialog through its own DialogResult, and the Yes and No click handlers act on
 * every editor before the caller sees that result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Polenter.DesktopReminder.Properties;


namespace Polenter.DesktopReminder.Design.Notepad {
    /// <summary>
    /// Lists note editors with unsaved changes. Yes saves every listed note, No saves none (the
    /// caller then closes the editors, which do not ask again), and Cancel (or closing the window)
    /// leaves the editors as they are.
    /// </summary>
    public class SaveChangesXtraForm : XtraForm {
        readonly EditNoteXtraForm[] editors;

        Label questionLabel;

        ListBoxControl notesListBox;

        FlowLayoutPanel buttonPanel;

        SimpleButton btnYes;

        SimpleButton btnNo;

        SimpleButton btnCancel;

        public SaveChangesXtraForm(EditNoteXtraForm[] editors) {
            this.editors = editors;
            this.InitializeComponent();
            // The list shows only the titles, and the editors array stays the source that the
            // button actions work on.
            this.notesListBox.DataSource = editors.Select(editor => editor.NoteTitle).ToArray();
            this.btnYes.Click += this.BtnYes_Click;
            this.btnNo.Click += this.BtnNo_Click;
        }

        /// <summary>
        /// A note that fails to save shows its error and keeps its changes, so its editor still
        /// asks about them when it is closed.
        /// </summary>
        void BtnYes_Click(object sender, EventArgs e) {
            foreach (EditNoteXtraForm editor in this.editors) {
                editor.SaveNote();
            }
        }

        void BtnNo_Click(object sender, EventArgs e) {
            foreach (EditNoteXtraForm editor in this.editors) {
                // Only the flag is set here and nothing is saved; with an empty array both
                // handlers do nothing.
                editor.closingAfterSave = true;
            }
        }

        void InitializeComponent() {
            this.questionLabel = new Label();
            this.notesListBox = new ListBoxControl();
            this.buttonPanel = new FlowLayoutPanel();
            this.btnYes = new SimpleButton();
            this.btnNo = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            this.questionLabel.AutoSize = true;
            this.questionLabel.Dock = DockStyle.Top;
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Text = Resources.Question_SaveChangesToTheFollowingNotes;
            // 
            // notesListBox
            // 
            this.notesListBox.Dock = DockStyle.Fill;
            this.notesListBox.Name = "notesListBox";
            this.notesListBox.TabIndex = 1;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnNo);
            this.buttonPanel.Controls.Add(this.btnYes);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Height = 34;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.TabIndex = 0;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Name = "btnYes";
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = Resources.Captions_Yes;
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Name = "btnNo";
            this.btnNo.TabIndex = 1;
            this.btnNo.Text = Resources.Captions_No;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = Resources.Captions_Cancel;
            // 
            // SaveChangesXtraForm
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 200);
            this.Controls.Add(this.notesListBox);
            this.Controls.Add(this.questionLabel);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveChangesXtraForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_SaveChanges;
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
