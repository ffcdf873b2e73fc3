using Polenter.DesktopReminder.Design;

namespace RibbonTabs
{
    /// <summary>
    /// A tab page's control, told when its tab is entered and left.
    /// </summary>
    public interface IRibbonTabListener
    {
        void TabEnter(RibbonTabContext context);

        void TabExit();
    }
}
