namespace Polenter.DesktopReminder.Model
{
    /// <summary>
    /// Whether the task's alarm plays a sound.
    /// </summary>
    public enum AlarmMode
    {
        Default,
        NoSound
    }
}
