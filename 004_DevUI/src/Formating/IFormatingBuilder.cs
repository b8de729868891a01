/*
 * Fluent builders and providers for font and tree formatting. Each builder method returns its own
 * builder interface, so calls can be chained. The provider interfaces expose optional values: a
 * font color, and a collapsed flag that can also be set.
 */
using NorleRo.Generics;
using DevUI.Formating;
using System.Drawing;
using System;
using NorleRo.Classes;
using DallaDex.Communication;

namespace DevUI.Formating
{
    public enum Resolution
    {
        Res4K,
        Res2k,
        ResHD,
    }

    public interface IBuildFontFormat
    {
        IBuildFontFormat Style(FontStyle style);
        IBuildFontFormat SizeAbsolute(float size);
        /// <summary>
        /// Takes a whole number of points, whereas SizeAbsolute takes a float size.
        /// </summary>
        IBuildFontFormat SizeRelative(int points);
        IBuildFontFormat Family(FontFamily family);
        IBuildFontFormat Color(Color color);
    }

    public interface IFontFormatProvider
    {
        IOptional<Color> FontColor { get; }
        Font SetFont(Font current);
    }

    public interface IBuildTreeFormat
    {
        IBuildTreeFormat IsCollapsed(bool value);
        /// <summary>
        /// Overload that takes a condition delegate instead of a fixed value.
        /// </summary>
        IBuildTreeFormat IsCollapsed(Func<bool> condition);
    }

    public interface ITreeFormatProvider
    {
        IOptional<bool> IsCollapsed { get; set;  }
    }
}
