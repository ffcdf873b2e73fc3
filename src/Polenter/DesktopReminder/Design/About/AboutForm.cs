using System.Drawing;
using System.Windows.Forms;
using App.Utilities;
using DevExpress.XtraEditors;

namespace Polenter.DesktopReminder.Design.About
{
    /// <summary>
    /// The program's name, version and copyright.
    /// </summary>
    public class AboutForm : XtraForm
    {
        public AboutForm()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 130);
            // DialogResult.OK lets a click close the modal dialog without a handler, and
            // AcceptButton below does the same for Enter.
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 95) };
            Controls.Add(new Label
                {
                    Location = new Point(12, 12),
                    Size = new Size(296, 75),
                    Text = Application.ProductName + "\n" + AppUtilities.GetAppVersion() + "\n" + AppUtilities.GetCopyrightText()
                });
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }
}
