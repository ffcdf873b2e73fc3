/*
 * Shows the stored separator line in a single text box; ShowEditDialog creates the form, shows it
 * modally and writes the text back to the settings on OK.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Polenter.DesktopReminder.Properties;


namespace Polenter.DesktopReminder.Design.Notepad {
    /// <summary>
    /// Edits Settings.SeparatorLine, the line the note editor inserts between entries.
    /// </summary>
    public class EditSeparatorLineXtraForm : XtraForm {
        TextEdit separatorTextEdit;

        FlowLayoutPanel buttonPanel;

        SimpleButton btnOk;

        SimpleButton btnCancel;

        public EditSeparatorLineXtraForm() {
            this.InitializeComponent();
            this.separatorTextEdit.Text = Settings.Default.SeparatorLine;
        }

        /// <summary>
        /// The setting is changed and saved only when the dialog is closed with OK.
        /// </summary>
        internal static void ShowEditDialog() {
            using (var form = new EditSeparatorLineXtraForm()) {
                if (form.ShowDialog() != DialogResult.OK) {
                    return;
                }

                // The text is read inside the using block, before disposal, from the hidden but
                // still live form; an empty text is stored as it is.
                Settings.Default.SeparatorLine = form.separatorTextEdit.Text;
                Settings.Default.Save();
            }
        }

        void InitializeComponent() {
            this.separatorTextEdit = new TextEdit();
            this.buttonPanel = new FlowLayoutPanel();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // separatorTextEdit
            // 
            this.separatorTextEdit.Dock = DockStyle.Top;
            this.separatorTextEdit.Name = "separatorTextEdit";
            this.separatorTextEdit.TabIndex = 0;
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
            // EditSeparatorLineXtraForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 60);
            this.Controls.Add(this.separatorTextEdit);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSeparatorLineXtraForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_SeparatorLine;
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
