/*
 * Sets the options used for docked panels.
 */
using DevExpress.XtraBars.Docking;

namespace Polenter.DesktopReminder.Presentation
{
  internal static class DockPanelConfigurator
  {
    /// <summary>
    /// Double-clicking floats the panel, and its close button is hidden.
    /// </summary>
    public static void ConfigureDockPanel(DockPanel p)
    {
      p.Options.FloatOnDblClick = true;
      p.Options.ShowCloseButton = false;
    }
  }
}
