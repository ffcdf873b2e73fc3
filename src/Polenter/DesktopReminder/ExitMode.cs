namespace Polenter.DesktopReminder
{
    /// <summary>
    /// Where the main form is in its life: loading, loaded, or closing to the tray.
    /// </summary>
    public enum ExitMode
    {
        None,
        Loading,
        Loaded,
        MinimizeToTray
    }
}
