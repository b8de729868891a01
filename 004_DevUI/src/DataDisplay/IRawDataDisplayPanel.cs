/*
 * Raw data panel parts: a page interpreter combo box, a save-binary button and an output field.
 */
using DevUI.WinForms;

namespace DevUI.DataDisplay;

public interface IRawDataDisplayPanel
{
    IComboBox PageInterpreter { get; }
    IButton SaveBinary { get; }
    ITextField Output { get; }
}
