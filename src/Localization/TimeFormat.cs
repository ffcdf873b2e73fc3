namespace Localization
{
    /// <summary>
    /// 12- or 24-hour clock.
    /// </summary>
    public enum TimeFormat
    {
        H12,
        H24
    }
}
