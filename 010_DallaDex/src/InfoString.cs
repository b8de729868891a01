/*
 * Pairs a text with an InfoKind, so a message can be marked ok, error or neutral. The implicit
 * conversions let it stand in for a plain string.
 */
using NorleRo.Interfaces;

namespace DallaDex
{
    public class InfoString
    {
        public static InfoString Error(string s) => new InfoString(s) { Info = InfoKind.Error };
        public static InfoString Ok(string s) => new InfoString(s) { Info = InfoKind.Ok };
        public static InfoString Set(string s) => new InfoString(s) { Info = InfoKind.Neutral };
        public string Text { get; set; } = "";
        public InfoKind Info { get; set; } = InfoKind.Neutral;

        /// <summary>
        /// A string converted implicitly gets the Neutral kind.
        /// </summary>
        public static implicit operator InfoString(string s) => new InfoString(s);
        /// <summary>
        /// Only Text survives the conversion back to string, so the kind is lost.
        /// </summary>
        public static implicit operator string(InfoString s) => s.Text;

        public InfoString(string s)
        {
            Text = s;
        }

        public InfoString() { }
    }
}
