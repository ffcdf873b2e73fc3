using System;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Polenter.DesktopReminder.Design.ExitConfirmation
{
    /// <summary>
    /// Form that should be displayed when the user attempts to close the applications
    /// </summary>
    public partial class ExitConfirmationForm : XtraForm
    {
        /// <summary>
        /// Stays at the enum's default value when the window is closed without one of the three
        /// buttons, for example from the title bar.
        /// </summary>
        private ExitConfirmationResult _result;


        /// <summary>
        /// Creates a new instance
        /// </summary>
        public ExitConfirmationForm()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Updates the texts on the GUI controls
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Message
            lblMessage.Text = string.Format(lblMessage.Text, Application.ProductName);

            // Window Title
            Text = string.Format(Text, Application.ProductName);

            // Icon
            Bitmap icon;
            icon = SystemIcons.Question.ToBitmap();
            lblMessage.Image = icon;

            AttachEvents();
        }

        public ExitConfirmationResult Result
        {
            get { return _result; }
            private set { _result = value; }
        }

        /// <summary>
        /// Attaches events to the GUI controls
        /// </summary>
        private void AttachEvents()
        {
            // Result is set before Close so that it is already in place when the caller reads it
            // after the form closes.
            btnExit.Click += delegate { Result = ExitConfirmationResult.Exit; Close(); };
            btnMinimize.Click += delegate { Result = ExitConfirmationResult.Minimize; Close(); };
            // btnCancel is also the form's CancelButton, so Escape runs this handler and yields
            // Cancel.
            btnCancel.Click += delegate { Result = ExitConfirmationResult.Cancel; Close();  };
        }

        /// <summary>
        /// Set the focus on the Minimize Button
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus is set here because the form has only just become visible. Minimize is also
            // the AcceptButton, so Enter picks it.
            btnMinimize.Focus();
        }

        /// <summary>
        /// Releases all resources used by this Form.
        /// </summary>
        /// <param name="disposing"> true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
