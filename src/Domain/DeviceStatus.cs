namespace Domain
{
    /// <summary>
    /// Mode of a sound device.
    /// </summary>
    public enum DeviceStatus
    {
        Unknown,
        Stopped,
        Playing,
        Paused
    }
}
