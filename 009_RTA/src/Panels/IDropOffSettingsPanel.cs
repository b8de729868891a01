/*
 * Combines a drop-off config panel, an info-file panel and a grid of drop-off data into one
 * settings panel.
 */
using DevUI.GUI_Elements;
using ReleaseTransmitterApp.UseCases.DropOffContext.Panels;

namespace RTA.Panels;

public interface IDropOffSettingsPanel {
    IDropOffConfigPanel Config { get; }
    IInfoFilePanel Info { get; }
    IGridView DropOffData { get; }
}
