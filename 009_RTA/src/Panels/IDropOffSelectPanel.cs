/*
 * Exposes transmitter and drop-off combo boxes, plus a method that shows or hides the panel.
 */
using DevUI.WinForms;

namespace RTA.Panels {
    public interface IDropOffSelectPanel {
        IBusComboBox Transmitter { get; }
        IBusComboBox DropOff { get; }
        void SetVisibility(bool isVisible);

    }
}
