/*
 * Bundles three settable DevExpress Bar references (menu, tool and status bar) into one object so
 * that they can be passed as a single parameter.
 */
using DevExpress.XtraBars;

namespace Polenter.DesktopReminder.Design
{
    /// <summary>
    /// Parameterobjekt (Kontextparameter) bei Tabwechsel
    /// </summary>
    public class TabChangingContext
    {
        #region Public

        public Bar MenuBar { get; set; }
        public Bar ToolBar { get; set; }
        public Bar StatusBar { get; set; }
        #endregion
    }
}
