namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// How a repeat is anchored: every N units, on a day number, or on the n-th weekday.
    /// </summary>
    public enum RepeatMode
    {
        Simple,
        Absolute,
        Relative
    }
}
