/*
 * Holds an optional color and an optional font as an immutable record. Either part can be absent,
 * and the implicit conversions let a plain Font or Color stand in for a FontFormat.
 */
using System.Diagnostics;

using NorleRo.Classes;
using NorleRo.Generics;

namespace DevUI.Formating;

[DebuggerDisplay("{debugger()}")]
public record FontFormat : IOptional
{
    readonly IOptional<Color> fontColor = IOptional.Empty<Color>();
    public IOptional<Color> FontColor { get => fontColor; init => fontColor = value; }

    readonly IOptional<Font?> font = IOptional.Empty<Font?>();
    public IOptional<Font?> Font { get => font; init => font = value; }

    /// <summary>
    /// True when either part is set. It is false only when both the font and the color are empty.
    /// </summary>
    public bool HasValue => FontColor.HasValue || Font.HasValue;

    /// <summary>
    /// The conversion fills only one part and leaves the other empty.
    /// </summary>
    public static implicit operator FontFormat(Font someFont) => new FontFormat() { Font = IOptional.Set<Font?>(someFont) };
    public static implicit operator FontFormat(Color someColor) => new FontFormat() { FontColor = IOptional.Set(someColor) };

    /// <summary>
    /// Gives the debugger text for the four combinations of set parts, for example "Segoe UI 11,
    /// Red" or "default".
    /// </summary>
    string debugger() => Font.HasValue switch
    {
        true when FontColor.HasValue => $"{Font.Value!.Name} {Font.Value.Size}, {FontColor.Value!.Name}",
        true => $"{Font.Value!.Name} {Font.Value.Size}",
        _ when FontColor.HasValue => $"default, {FontColor.Value!.Name}",
        _ => "default"
    };

}
