using System.Reflection;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Processing;
using NorleRo.Types;

namespace NorleRo.Reflexions;

/// <summary>
/// Presets that combine the scope flag (Instance or Static) with visibility, because reflection
/// lookups find nothing when either part is missing.
/// </summary>
public class BindingFlagsSlim
{
    /// <summary>Returns <see cref="Static"/> | <see cref="NonPublic"/>.</summary>
    public static BindingFlags StaticPrivate => BindingFlags.Static | BindingFlags.NonPublic;

    /// <summary>Returns <see cref="Static"/> | <see cref="Public"/>.</summary>
    public static BindingFlags StaticPublic => BindingFlags.Static | BindingFlags.Public;

    /// <summary>Returns <see cref="StaticPrivate"/> | <see cref="StaticPublic"/>.</summary>
    public static BindingFlags Static => StaticPrivate | StaticPublic;

    /// <summary>Returns <see cref="Instance"/> | <see cref="Public"/>.</summary>
    public static BindingFlags Public => BindingFlags.Instance | BindingFlags.Public;

    /// <summary>Returns <see cref="Instance"/> | <see cref="NonPublic"/>.</summary>
    public static BindingFlags Private => BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>Returns <see cref="Public"/> | <see cref="Private"/>.</summary>
    public static BindingFlags Instance => Public | Private;
}
