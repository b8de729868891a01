/*
 * Gives FormatedString named styles such as error, success, highlight and faded. Each one is a key
 * in a shared static FontFormatProvider built with a color and a style.
 */
using NorleRo;
namespace DevUI.Formating
{
    public static class InfoStringFormatExtension
    {
        /// <summary>
        /// Created once per type, with five keys. Because no picker is given, lookups read this
        /// dictionary.
        /// </summary>
        static FontFormatProvider<string> formatter = new FontFormatProvider<string>()
            .Add("Error", builder => builder.Color(Color.Red).Style(FontStyle.Bold))
            .Add("Success", builder => builder.Color(Color.Green).Style(FontStyle.Bold))
            .Add("Default", builder => builder.Color(Color.Black).Style(FontStyle.Regular))
            .Add("Highlight", builder => builder.Color(Color.Black).Style(FontStyle.Bold))
            .Add("Faded", builder => builder.Color(Color.DarkGray).Style(FontStyle.Regular));


        /// <summary>
        /// Each method looks up its key and passes the text with that provider to
        /// FormatedString.Set. A key that was not registered would throw KeyNotFoundException.
        /// </summary>
        public static FormatedString ResetFormat(this FormatedString self)
        => FormatedString.Set(self.Text, formatter.FromKey("Default"));
        public static FormatedString Highlight(this FormatedString self)
            => FormatedString.Set(self.Text, formatter.FromKey("Highlight"));
        public static FormatedString Faded(this FormatedString self)
            => FormatedString.Set(self.Text, formatter.FromKey("Faded"));
        public static FormatedString Success(this FormatedString self)
        => FormatedString.Set(self.Text, formatter.FromKey("Success"));
        public static FormatedString Error(this FormatedString self)
        => FormatedString.Set(self.Text, formatter.FromKey("Error"));
    }
}
