namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// Unit of a repeat interval and of the urgency lead time. Year to Day follow the repeat
    /// editor's tabs (Yearly, Monthly, Weekly, Daily), whose index is cast to this type.
    /// </summary>
    public enum TimeUnit
    {
        Year,
        Month,
        Week,
        Day,
        Hour,
        Minute
    }
}
