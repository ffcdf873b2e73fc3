namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// How a monthly or yearly repeat is anchored: on the start's day number (the default, which
    /// has no week-of-month rule) or on its n-th weekday.
    /// </summary>
    public enum RepeatMode
    {
        Absolute,
        Relative
    }
}
