namespace NorleRo.Helpers;

/// <summary>
/// A noun in its singular and plural form; only a count of exactly one takes the singular,
/// as in Friendly.Plural.
/// </summary>
public class NumerusString(string singular, string plural)
{
    /// <summary>
    /// A noun whose plural adds "s", e.g. page / pages.
    /// </summary>
    public static NumerusString Regular(string singular) => new(singular, singular + "s");

    public string ToString(int amount) => amount == 1 ? singular : plural;
}
