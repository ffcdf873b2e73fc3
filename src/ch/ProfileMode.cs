namespace ch
{
    /// <summary>
    /// Sound profile: one sound, repeated sound, or quiet. The list of the profile selector is in this order.
    /// </summary>
    public enum ProfileMode
    {
        Normal,
        Sound = Normal,
        Repeated,
        RepeatSound = Repeated,
        Muted,
        Silent = Muted,
        BeQuiet = Muted
    }
}
