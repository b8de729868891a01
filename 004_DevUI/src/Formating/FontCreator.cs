/*
 * Builds System.Drawing fonts and applies font changes. FontCreator makes fonts from a family, a
 * style and a double size, and its extension methods copy a font with a new size or style.
 * FontFamilies creates a new FontFamily object on every access. FontFormatBuilder records each
 * Style, Size or Family call as a delegate. SetFont later runs those delegates in order on a
 * starting font, and Color is stored apart from them in FontColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using NorleRo.Generics;

namespace DevUI.Formating
{
    public static class FontCreator
    {
        public static Font Create(FontFamily family, double size)
        {
            // Uses Regular, so any style of the caller's source font is lost.
            return Create(family, FontStyle.Regular, size);
        }
        public static Font Create(FontFamily family, FontStyle style, double size)
        {
            // Font takes a float size, so a double such as 10.25 becomes 10.25f and any extra
            // precision is lost.
            return new Font(family, (float)size, style);
        }

        public static Font Sized(this Font self, double size) => Create(self.FontFamily, self.Style, size);
        /// <summary>
        /// Keeps the family and size and changes only the style.
        /// </summary>
        public static Font Styled(this Font self, FontStyle style) => new Font(self, style);
    }

    public static class FontFamilies
    {
        public static FontFamily Segoe => new FontFamily("Segoe UI");
        public static FontFamily Arial => new FontFamily("Arial");
        public static FontFamily WingDings => new FontFamily("Wingdings");
        public static FontFamily Console => new FontFamily("Consolas");
    }


    public class FontFormatBuilder : IFontFormatProvider, IBuildFontFormat
    {

		/// <summary>
		/// Font transforms in call order. Later entries act on the output of earlier ones, so
		/// Style(Bold) followed by Style(Italic) ends up Italic only.
		/// </summary>
		List<FontFormater> formaters = new();

		/// <summary>
		/// Stays empty until Color is called, and the last Color call wins.
		/// </summary>
		public IOptional<Color> FontColor { get; set; } = Optional<Color>.Empty;

		public IBuildFontFormat Style(FontStyle style)
        {
            formaters.Add((Font) =>
            {
                return new Font(Font.FontFamily, Font.Size, style);
            });
            return this;
        }
        public IBuildFontFormat SizeAbsolute(float size)
        {
            formaters.Add((Font) =>
            {
                return new Font(Font.FontFamily, size, Font.Style);
            });
            return this;
        }
        public IBuildFontFormat SizeRelative(int points)
        {
            formaters.Add((Font) =>
            {
                // Adds to the current size. On a 9pt font, SizeRelative(2) gives 11pt, and calling
                // it twice gives 13pt.
                return new Font(Font.FontFamily, Font.Size + points, Font.Style);
            });
            return this;
        }
        public IBuildFontFormat Family(FontFamily family)
        {
            formaters.Add((Font) =>
                        {
                            return new Font(family, Font.Size, Font.Style);
                        });

            return this;
        }

        public IBuildFontFormat Color(Color color)
        {
            this.FontColor = Optional.Set(color);
            return this;
        }


        /// <summary>
        /// Feeds each delegate's result into the next one. With no delegates it returns the font
        /// unchanged. For example, SizeAbsolute(10) then SizeRelative(2) on a 9pt font gives 12pt.
        /// </summary>
        public Font SetFont(Font current)
        {
            foreach (var prov in formaters)
            {
                current = prov(current);
            }

            return current;
        }

    }
}
