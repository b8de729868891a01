/*
 * A FormatedString whose ToString gives "True" or "False" from a settable bool, while its base
 * Text stays empty.
 */
using NorleRo.Interfaces;

namespace DevUI.Formating;

public class FormatedBool : FormatedString, ISetValue<bool>
{
    public bool Value { get; set; }

    public FormatedBool(bool value) : base("")
    {
        Value = value;
    }

    public override string ToString()
    {
        return Value ? "True" : "False";
    }
}
