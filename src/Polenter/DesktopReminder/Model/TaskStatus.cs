namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// A task's state relative to now; the order is the sort order.
    /// </summary>
    public enum TaskStatus
    {
        Missed,
        Overdue = Missed,
        Urgent,
        Today,
        Future
    }
}
