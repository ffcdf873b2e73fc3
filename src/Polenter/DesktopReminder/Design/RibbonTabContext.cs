/*
 * Pairs a DevExpress ribbon control with a ribbon status bar in one mutable holder; both
 * properties store and return assigned values unchecked, null included.
 */
using DevExpress.XtraBars.Ribbon;

namespace Polenter.DesktopReminder.Design
{
    public class RibbonTabContext
    {
        private RibbonControl ribbon;
        public RibbonControl Ribbon
        {
            get { return ribbon; }
            set { ribbon = value; }
        }

        private RibbonStatusBar statusBar;
        public RibbonStatusBar StatusBar
        {
            get { return statusBar; }
            set { statusBar = value; }
        }
    }
}
