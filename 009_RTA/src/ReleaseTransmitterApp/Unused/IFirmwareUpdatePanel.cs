/*
 * Declares a panel contract bundling firmware and update buttons with their info text fields, an
 * apply-magnet panel and two callbacks.
 */
using System;
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace ReleaseTransmitterApp.Unused;

public interface IFirmwareUpdatePanel
{
    settings OnSettings { get; }
    IApplyMagnetPanel OnUpdate { get; }
    display Display { get; }

    public record settings(
        IButton Firmware,
        ITextField FWInfo,
        IButton Update,
        ITextField UpdateInfo
    );

    /// <summary>
    /// Two parameterless callbacks, stored without being invoked here.
    /// </summary>
    public record display(
        Action onSettings,
        Action onUpdate
    );
}
