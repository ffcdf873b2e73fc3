namespace Polenter.DesktopReminder.Design.Controls
{
    /// <summary>
    /// A control that lists categories to pick from.
    /// </summary>
    public interface ICategoryBrowser
    {
    }
}
