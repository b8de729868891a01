/*
 * Provides array-based string tests for the matchers: whether any or all keys equal or are
 * contained in a value, prefix checks, and an exact-membership lookup. Comparisons default to
 * current culture ignoring case, except in IsMember, which uses ordinal ==.
 */
namespace NorleRo.Parsers;






public static class MatchExtensions
{
    // find any matches (exact or contained)
    public static bool MatchesAny(this string[] self, string value, bool isEqual = true, StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
    {
        if (!isEqual)
            return self.Any(key => value.Contains(key, comparison)); // Contains

        return self.Any(key => value.Equals(key, comparison));
    }

    /// <summary>
    /// Returns true when the value starts with any key; an empty array gives false.
    /// </summary>
    public static bool MatchesStarOf(this string[] self, string value, StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
    {
        return self.Any(key => value.StartsWith(key, comparison));
    }

    // find any exact matches
    public static bool IsMember(this string[] self, string value, out string match)
    {
        foreach (var key in self)
        {
            if (key == value)
            {
                match = key;
                return true;
            }
        }
        match = null;
        return false;
    }




    // find any matches in the Start portion
    public static bool MatchStartOfAny(
        this string[] self,
        string value,
        string[] matchConstraints,
        out string match,
        StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
    {
        // Each root, in order, is tried with every ending. So roots ["get"] and endings ["(", " "]
        // match "Get (x" and return root "get". An empty endings array never matches.
        foreach (var root in self)
        {
            foreach (var ending in matchConstraints)
            {
                if (value.StartsWith($"{root}{ending}", comparison))
                {
                    match = root;
                    return true;
                }
            }
        }

        match = string.Empty;
        return false;
    }
    /// <summary>
    /// All over an empty array is true, so an empty key array matches any value.
    /// </summary>
    public static bool MatchesAll(
        this string[] self,
        string value,
        bool isEqual = true,
        StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
    {
        if (!isEqual)
            return self.All(key => value.Contains(key, comparison));

        // tests if value matches all items
        return self.All(key => value.Equals(key, comparison));
    }
}
