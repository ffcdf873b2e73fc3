namespace p
{
    /// <summary>
    /// State of a reminder pop-up.
    /// </summary>
    public enum NotificationState
    {
        Opened,
        Snoozed,
        Dismissed,
        Deleted
    }
}
