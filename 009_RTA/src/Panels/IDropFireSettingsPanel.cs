/*
 * Groups the drop-off fire configuration with a write button and a label for write information.
 */
using DevUI.WinForms;

namespace RTA.Panels;

public interface IDropFireSettingsPanel {
    IDropOffFireConfiguration Settings { get; }
    IButton WriteButton { get; }
    ILabel WriteInfo { get; }
}
