namespace cp
{
    /// <summary>
    /// What a start does when another copy of the program is running.
    /// </summary>
    internal enum StartupDecision
    {
        Continue,
        Exit,
        WaitForPreviousInstance
    }
}
