namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// Unit of a repeat interval and of the urgency lead time.
    /// </summary>
    public enum TimeUnit
    {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
