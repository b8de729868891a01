/*
 * Colour settings for a grid. Each ControlColor pairs a foreground with a background and carries a
 * HasValue flag. The header colour defaults to unset, and the other colours are set.
 */
using System.Drawing;
using NorleRo.Generics;

namespace DevUI.GUI_Elements;

public record ControlColor(Color ForeGround, Color BackGround) : IOptional
{
    public bool HasValue { get; init; } = true;
}

public sealed record GridColorOptions()
{
    public bool AlternateRowColors { get; init; } = true;
    /// <summary>
    /// HasValue is false here, so the Black/White pair counts as no header colour rather than an
    /// actual choice.
    /// </summary>
    public ControlColor HeaderColor { get; init; }
        = new(Color.Black, Color.White) { HasValue = false };

    public ControlColor SelectionColor { get; init; }
        = new(Color.White, SystemColors.ActiveCaption);

    public ControlColor DefaultColor { get; init; }
        = new(Color.Black, Color.White);

    public ControlColor AlternatingColor { get; init; }
        = new(Color.Black, SystemColors.MenuBar);
}
