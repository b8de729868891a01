/*
 * Delegate that turns a key value into its FormatedString display text.
 */
using DevUI.Formating;
using NorleRo.Interfaces;

namespace DevUI.GUI_Elements
{
    public delegate FormatedString TextProvider<TKey>(TKey value);
}
