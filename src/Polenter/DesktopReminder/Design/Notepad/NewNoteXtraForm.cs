/*
 * Shows a title box whose text enables or disables the OK button; the constructor fills the box
 * from the note, and the OK click copies the text back.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;


namespace Polenter.DesktopReminder.Design.Notepad {
    /// <summary>
    /// Asks for the title of a new note. OK writes the title into the note; saving is left to the
    /// caller, which owns the note's unit of work.
    /// </summary>
    public class NewNoteXtraForm : XtraForm {
        readonly Note note;

        Label titleLabel;

        TextEdit titleTextEdit;

        FlowLayoutPanel buttonPanel;

        SimpleButton btnOk;

        SimpleButton btnCancel;

        public NewNoteXtraForm(Note note) {
            this.note = note;
            this.InitializeComponent();
            this.titleTextEdit.Text = note.Title;
            // Called before the TextChanged handler is attached, so the button matches the initial
            // title from the start: an empty title starts with OK disabled.
            this.UpdateButtons();
            this.titleTextEdit.TextChanged += this.TitleTextEdit_TextChanged;
            this.btnOk.Click += this.BtnOk_Click;
        }

        void TitleTextEdit_TextChanged(object sender, EventArgs e) {
            this.UpdateButtons();
        }

        /// <summary>
        /// As in the note editor, a note without a title cannot be saved.
        /// </summary>
        void UpdateButtons() {
            this.btnOk.Enabled = !string.IsNullOrEmpty(this.titleTextEdit.Text);
        }

        void BtnOk_Click(object sender, EventArgs e) {
            // The click handler runs before ShowDialog returns OK, so the caller sees the new
            // title; Cancel never touches the note.
            this.note.Title = this.titleTextEdit.Text;
        }

        void InitializeComponent() {
            this.titleLabel = new Label();
            this.titleTextEdit = new TextEdit();
            this.buttonPanel = new FlowLayoutPanel();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Dock = DockStyle.Top;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Text = Resources.Captions_Title;
            // 
            // titleTextEdit
            // 
            this.titleTextEdit.Dock = DockStyle.Top;
            this.titleTextEdit.Name = "titleTextEdit";
            this.titleTextEdit.Properties.MaxLength = Note.MaxLength;
            this.titleTextEdit.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Height = 34;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = Resources.Captions_Ok;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = Resources.Captions_Cancel;
            // 
            // NewNoteXtraForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.Controls.Add(this.titleTextEdit);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewNoteXtraForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_NewNote;
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
