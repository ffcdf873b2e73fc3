namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// How a repeat is anchored: every N units on the same day number (the default, which the
    /// mappers read as "no week-of-month rule"), or on the n-th weekday.
    /// </summary>
    public enum RepeatMode
    {
        Simple,
        Absolute = Simple,
        Relative
    }
}
