/*
 * Text with an attached FontFormat. It converts implicitly to and from string and adds integer and
 * date parsing over its Text.
 */
using System.Diagnostics;

using NorleRo.Generics;
using NorleRo.Parsers;

namespace DevUI.Formating;

public static class FormatedStringExtensions
{
    public static int? ParseInt(this FormatedString self) => self.Text.ParseInt();
    /// <summary>
    /// Yields null when the text is not a date.
    /// </summary>
    public static DateTime? ParseDate(this FormatedString self) => self.Text.ParseDate();
}

[DebuggerDisplay("{Text}")]
public class FormatedString
{
    /// <summary>
    /// The string conversion creates an unformatted value.
    /// </summary>
    public static implicit operator FormatedString(string s) => new FormatedString(s);
    /// <summary>
    /// Returns Text, not ToString, so subclasses that override ToString convert to their Text.
    /// </summary>
    public static implicit operator string(FormatedString s) => s.Text;

    
    public FontFormat Formating { get; set; } = new FontFormat();
    
    public bool IsFormated => this.Formating.HasValue;

    /// <summary>
    /// Builds the text through ToString and keeps only the left operand's formatting. For example,
    /// a red "a" plus a bold "b" gives a red "ab".
    /// </summary>
    public static FormatedString operator +(FormatedString s1, FormatedString s2) => new FormatedString($"{s1}{s2}") { Formating = s1.Formating };

    public FormatedString(string s)
    {
        Text = s;
    }

    public FormatedString(string s, FontFormat format) : this(s)
    {
        this.Formating = format;
    }

    public string Text { get; set; }
    public override string ToString() => Text;

    #region static constructors
    public static FormatedString Set(string v, IFontFormatProvider fontFormatProvider)
    {
        return v;
    }

    public static FormatedString Set(string v)
    {
        return v;
    }

    /// <summary>
    /// The clone shares the FontFormat record. Its properties are init-only, so a later with-change
    /// on either string makes a new record rather than altering the other.
    /// </summary>
    public static FormatedString Set(FormatedString other)
    {
        var clone = new FormatedString(other.Text);
        clone.Formating = other.Formating;
        return clone;
    }
    #endregion

    /// <summary>
    /// Compares Text only and ignores formatting, so a red "a" equals a plain "a".
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is FormatedString s)
        {
            return s.Text == this.Text;
        }
        return false;
    }
}
