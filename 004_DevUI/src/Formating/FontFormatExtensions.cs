using NorleRo.Generics;

namespace DevUI.Formating;

public static class FontFormatExtensions
{
    public static FormatedString Formatted(this string self, FontFormat format)
    {
        return new FormatedString(self, format);
    }

    public static FormatedString Formatted(this string self, Color color)
    {
        return new FormatedString(self).Colored(color);
    }

    /// <summary>
    /// Changes self in place and returns the same instance, so chained calls affect the original.
    /// </summary>
    public static FormatedString Colored(this FormatedString self, Color color)
    {
        self.Formating = self.Formating with { FontColor = IOptional.Set(color) };
        return self;
    }

    /// <summary>
    /// Changes self in place, as Colored does; with no font set the style is not applied.
    /// </summary>
    public static FormatedString Styled(this FormatedString self, FontStyle style)
    {
        self.Formating = self.Formating.Styled(style);
        return self;
    }

    /// <summary>
    /// Changes self in place, as Colored does; with no font set the size is not applied.
    /// </summary>
    public static FormatedString Sized(this FormatedString self, double size)
    {
        self.Formating = self.Formating.Sized(size);
        return self;
    }

    /// <summary>
    /// With no font set, a size cannot be applied, so the format comes back unchanged.
    /// </summary>
    public static FontFormat Sized(this FontFormat self, double size)
    {
        if (!self.Font.HasValue)
            return self;
        return self with { Font = IOptional.Set<Font?>(self.Font.Value!.Sized(size)) };
    }

    /// <summary>
    /// With no font set, style cannot be applied, so the format comes back unchanged.
    /// </summary>
    public static FontFormat Styled(this FontFormat self, FontStyle style)
    {
        if (!self.Font.HasValue)
            return self;
        return self with { Font = IOptional.Set<Font?>(new Font(self.Font.Value!, style)) };
    }

    public static FontFormat Colored(this Font self, Color color)
    {
        return new FontFormat() { Font = IOptional.Set<Font?>(self), FontColor = IOptional.Set(color) };
    }

    /// <summary>
    /// Returns a copy; self is left as it was.
    /// </summary>
    public static FontFormat Colored(this FontFormat self, Color color)
    {
        return self with { FontColor = IOptional.Set(color) };
    }
}
