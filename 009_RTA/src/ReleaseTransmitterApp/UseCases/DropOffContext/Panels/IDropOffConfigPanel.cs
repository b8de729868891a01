/*
 * Extends the config panel contract with a drop-off fire settings panel.
 */
using RTA.Panels;

namespace ReleaseTransmitterApp.UseCases.DropOffContext.Panels;

public interface IDropOffConfigPanel : IConfigPanel {
    IDropFireSettingsPanel FireSettings { get; }
}
