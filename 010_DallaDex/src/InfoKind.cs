namespace DallaDex
{
    /// <summary>
    /// How an <see cref="InfoString"/> is shown: as an error, as ok, or neutral.
    /// </summary>
    public enum InfoKind
    {
        Neutral,
        Ok,
        Error
    }
}
