namespace Polenter.DesktopReminder
{
    /// <summary>
    /// Answer of the exit question.
    /// </summary>
    public enum ExitConfirmationResult
    {
        Cancel,
        Exit,
        Minimize
    }
}
