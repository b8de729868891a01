/*
 * Describes a two-sided management panel built from nested records. The left side holds a key-file
 * search box and table, the right side a transmitter combo box and table, and the buttons are
 * Right, Left and write. It also exposes an update-info text field and a FilterFlag switch.
 */
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace RTA.Panels
{
    public interface IDropOffManagmentPanel
    {
        leftSide Keyfiles { get; }
        rightSide Transmitter { get; }
        manipulate Buttons { get; }

        void FilterFlag(bool enabled);
        ITextField UpdateInfo { get; }

        record leftSide(ITextBox Search, IGridView Table);
        record rightSide(IBusComboBox Available, IGridView Table);
        record manipulate(IButton Right, IButton Left, IButton WriteButton);
    }
}
