/*
 * String helpers that strip known prefixes or suffixes. The string-argument TrimStart and TrimEnd
 * check the whole prefix or suffix first, then remove characters one at a time with the char
 * overloads.
 */
using System;

namespace NorleRo.Types;

public static class StringManipulationExtensions
{
    public static string StripStartFrom(this string self,IEnumerable<string> start, string? padStart,string? padEnd)
    {
        // Wraps each prefix with whichever of padStart and padEnd are non-null before it is
        // stripped.
        Func<string,string> padder = (padStart, padEnd) switch
        {
          
            (not null, not null) =>s=> padStart + s + padEnd,
            (not null, null) => s=> padStart + s,
            (null, not null) =>s=> s + padEnd,
            _=>s=>s,
        };
        foreach(var strt in start)
            self = self.TrimStart(padder(strt));
        return self;
    }
    /// <summary>
    /// Unlike the padded overload, also trims surrounding whitespace from the result.
    /// </summary>
    public static string StripStartFrom(this string self,IEnumerable<string> start)
    {
        foreach (var strt in start)
            self = self.TrimStart(strt);
        return self.Trim();
    }
    
    /// <summary>
    /// After the StartsWith check each character of start is trimmed as a repeated run, so more
    /// than the prefix can go. Example: prefix "ab" on "abbc" removes "a", then both "b"s, leaving
    /// "c".
    /// </summary>
    public static string TrimStart(this string self, string start)
    {

        if (self.StartsWith(start))
        {
            foreach (var c in start)
                self = self.TrimStart(c);
        }
        return self;
    }
    /// <summary>
    /// Characters of end are removed from the right in reverse order, each as a repeated run.
    /// </summary>
    public static string TrimEnd(this string self, string end)
    {
        if (self.EndsWith(end))
        {
            foreach (var c in end.Reverse())
                self = self.TrimEnd(c);
        }
        return self;
    }
}
