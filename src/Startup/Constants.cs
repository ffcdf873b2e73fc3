/// <summary>
/// Command-line flags and fixed texts.
/// </summary>
internal static class Constants
{
    /// <summary>The installer starts the program with this flag: start minimized.</summary>
    public const string InstallerFlag = "/installer";

    /// <summary>An automatic restart passes this flag: wait for the running copy to close.</summary>
    public const string RestartFlag = "/restart";

    public const string BRP_InfoProvider_TooltipFormat = "{0}: {1}";
}
