/*
 * Exposes two control groups as records: a transmitter ID box with add button and grid, and a
 * key-file ID box with add button.
 */
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace RTA.Simulation;

public interface IVirtualDevicePanel
{
    _transmitter Transmitters { get; }
    _keyfiles Keyfiles { get; }

    public record _transmitter(
        ITextBox IDText,
        IButton AddButton,
        IGridView Table
    );
    
    public record _keyfiles(
        IButton AddButton,
        ITextBox KeyFileID
    );

}
