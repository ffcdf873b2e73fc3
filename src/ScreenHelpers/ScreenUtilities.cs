using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ScreenHelpers
{
    /// <summary>
    ///Tools for screens
    /// </summary>
    static class ScreenUtilities
    {
        /// <summary>
        /// Determines whether the rectangle lies completely on one of the screens.
        /// </summary>
        public static bool IsVisibleOnAnyScreen(Rectangle r)
        {
            foreach (var lr in Screen.AllScreens)
            {
                // Contains requires the whole rectangle inside one screen's bounds, so a rectangle
                // spanning two monitors gives false.
                if (lr.Bounds.Contains(r))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the working area of the screen where the mouse is currently placed.
        /// </summary>
        /// <returns>The working area of the current screen.</returns>
        public static Rectangle GetCursorScreenWorkingArea()
        {
            // WorkingArea excludes the taskbar and docked toolbars, so the result can be smaller
            // than the screen bounds.
            return Screen.FromPoint(Cursor.Position).WorkingArea;
        }

        /// <summary>
        /// Gets the exact center of the screen where the mouse is currently placed.
        /// </summary>
        public static Point GetCursorScreenCenter()
        {
            var workingArea = GetCursorScreenWorkingArea();
            // Integer division is used. A working area at (0,0) of 1920x1040 gives (960,520), and
            // an odd width of 1921 still gives 960.
            return new Point((workingArea.Left + (workingArea.Width / 2)), (workingArea.Top + (workingArea.Height / 2)));
        }
    }
}
