/*
 * Declares an internal class with no members in the data display namespace.
 */
using DevUI.DataDisplay;
using DevUI.WinForms;
using LanmeDex.Data;

namespace DevUI.DataDisplay
{
    class VASEntryDataInterpreter
    {
    }
}
