/*
 * Hosts a RepeatOptionsControl above a right-aligned OK/Cancel panel. OnLoad hands the task to the
 * control, and the OK handler validates, commits and only then sets the dialog result.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;


namespace Polenter.DesktopReminder.Design.Editing {
    /// <summary>
    /// Edits the repeat rule of a task in a RepeatOptionsControl. OK commits the rule once it is
    /// valid and makes the task repeat; Cancel leaves the task as it is.
    /// </summary>
    public class RepeatOptionsXtraForm : XtraForm {
        readonly Task task;

        RepeatOptionsControl repeatOptionsControl;

        FlowLayoutPanel buttonPanel;

        SimpleButton btnOk;

        SimpleButton btnCancel;

        public RepeatOptionsXtraForm(Task task) {
            this.task = task;
            this.InitializeComponent();
            // btnOk has no DialogResult of its own, so the form closes on OK only when BtnOk_Click
            // assigns one; Enter reaches the same handler through AcceptButton.
            this.btnOk.Click += this.BtnOk_Click;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The control has loaded before the form, so its day picker exists for SetTask.
            this.repeatOptionsControl.SetTask(this.task);
        }

        /// <summary>
        /// Invalid input keeps the dialog open with its errors shown.
        /// </summary>
        void BtnOk_Click(object sender, EventArgs e) {
            if (!this.repeatOptionsControl.Validate()) {
                return;
            }

            this.repeatOptionsControl.Commit();
            // Set after Commit, so a task is marked as repeating only once its rule has been
            // written.
            this.task.IsRepeated = true;
            this.DialogResult = DialogResult.OK;
        }

        void InitializeComponent() {
            this.repeatOptionsControl = new RepeatOptionsControl();
            this.buttonPanel = new FlowLayoutPanel();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // repeatOptionsControl
            // 
            this.repeatOptionsControl.Dock = DockStyle.Fill;
            this.repeatOptionsControl.Name = "repeatOptionsControl";
            this.repeatOptionsControl.TabIndex = 0;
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
            // RepeatOptionsXtraForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 240);
            this.Controls.Add(this.repeatOptionsControl);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepeatOptionsXtraForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Captions_Repeat;
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
