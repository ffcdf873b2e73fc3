/*
 * Builds a fixed 300 by 160 client area, kept off the taskbar and filled by the logo image, which
 * is centered at its own size without scaling.
 */
using System.Drawing;
using System.Windows.Forms;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Design.SplashScreen
{
    /// <summary>
    /// The logo shown while the program starts.
    /// </summary>
    public class SplashScreenForm : Form
    {
        public SplashScreenForm()
        {
            ShowInTaskbar = false;
            ClientSize = new Size(300, 160);
            Controls.Add(new PictureBox
                {
                    Dock = DockStyle.Fill,
                    Image = Resources.desktop_reminder_logo_2a_96,
                    SizeMode = PictureBoxSizeMode.CenterImage
                });
        }
    }
}
