/*
 * Formatting delegates: a string to a FormatedString, a Font derived from a prototype Font, and an
 * IHasID key to a FormatedString.
 */
using System.Drawing;
using NorleRo.Interfaces;

namespace DevUI.Formating
{
    public delegate FormatedString Formatting(string s);
    public delegate Font FontFormater(Font prototype);

    public delegate FormatedString FormatProvider<TValue>(TValue key)
        where TValue : IHasID;
}
