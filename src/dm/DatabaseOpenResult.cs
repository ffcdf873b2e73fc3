namespace dm
{
    /// <summary>
    /// Outcome of opening a database file.
    /// </summary>
    public enum DatabaseOpenResult
    {
        Undefined,
        FileNotFound = Undefined,
        Successful,
        Opened = Successful,
        InsufficientUserRights,
        FileInvalid = InsufficientUserRights
    }
}
