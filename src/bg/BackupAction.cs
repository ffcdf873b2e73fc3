namespace bg
{
    /// <summary>
    /// What to do when the database file could not be opened.
    /// </summary>
    public enum BackupAction
    {
        Cancel,
        Continue,
        Ignore = Continue,
        Retry,
        OpenDatabase = Retry,
        CreateNew,
        UseDefaultDatabase = CreateNew,
        RestoreBackup,
        RestoreFromBackup = RestoreBackup
    }
}
