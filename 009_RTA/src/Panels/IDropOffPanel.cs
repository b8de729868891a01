/*
 * Describes the drop-off panel through nested records. One record holds two callbacks, one for the
 * no-config state and one for the config state. Another pairs a device-select panel with a connect
 * button, alongside the drop-off settings.
 */
using DevUI.WinForms;
using ReleaseTransmitterApp.UseCases.DropOffContext;
using ReleaseTransmitterApp.UseCases.DropOffContext.Panels;
using System;

namespace RTA.Panels {
    public interface IDropOffPanel {
        record _display(Action NoConfig, Action Config);
        record _connect(IDropOffSelectPanel DeviceSelect, IButton Button);

        _display ShowConfig { get; }
        _connect Connect { get; }

        IDropOffSettingsPanel Settings { get; }
    }
}
