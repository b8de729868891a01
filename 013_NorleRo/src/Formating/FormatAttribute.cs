/*
 * Attribute that stores one format string, passed to its constructor and exposed as a settable
 * property.
 */
namespace NorleRo.Formating;

internal class FormatAttribute : Attribute
{
    public string FormatString { get; set; } = "";

    public FormatAttribute(string format)
    {
        FormatString = format;
    }
}
