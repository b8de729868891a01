/*
 * Provides font copy helpers, and a tree format record whose collapse flag comes as ready-made
 * collapsed or expanded presets.
 */
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;

namespace DevUI.Formating;

public static class FontExtensions
{
    public static Font AsBold(this Font self)
    {
        // Replaces the whole style, so a Bold|Italic font comes back Bold only.
        return self.Copy(FontStyle.Bold);
    }

    public static Font Copy(this Font self) => self.Copy(self.Style);
    public static Font Copy(this Font self, FontStyle style) => new Font(self.FontFamily, self.Size, style);
}

public class TreeFormat : ITreeFormatProvider
{
    public IOptional<bool> IsCollapsed { get; set; }

    /// <summary>
    /// Each access creates a new TreeFormat instance.
    /// </summary>
    public static TreeFormat Collapsed => new TreeFormat() { IsCollapsed = Optional.ConsumableSet(true) };
    public static TreeFormat Expanded => new TreeFormat() { IsCollapsed = Optional.ConsumableSet(false) };

}
