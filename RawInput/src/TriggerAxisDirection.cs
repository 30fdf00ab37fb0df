namespace RawInput
{
    /// <summary>
    /// Which half of a shared axis a trigger reads.
    /// </summary>
    internal enum TriggerAxisDirection
    {
        Positive,
        Negative
    }
}
