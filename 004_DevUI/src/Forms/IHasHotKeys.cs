/*
 * Exposes the implementer's HotKey set and declares the KeyModifier values Strg, Alt and Shift.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using LanmeDex;
using DevUI.Classes;
using DevUI.WinForms;

namespace DevUI.Forms
{
    public interface IHasHotKeys
    {
        HotKey HotKeys { get; }
    }

    public enum KeyModifier
    {
        Strg, 
        Alt, 
        Shift
    }
}
