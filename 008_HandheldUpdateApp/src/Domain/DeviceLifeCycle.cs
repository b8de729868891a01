/*
 * After a firmware update, waits for the updated terminal to show up in the device list outside
 * its bootloader. It then refreshes that terminal's config once and ends the subscription.
 */
using HandheldUpdateApp.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using DallaDex.DataAccess;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace HandheldUpdateApp.Domain;

public sealed class DeviceLifeCycle : TerminalUpdaterModule
{
    [Inject]
    private IBackupStorage storage { set; get; }

    [Inject] 
    private AppHandles.Devices devices { set; get; }

    public override void OnServiceInitialized(IServiceCollection services)
    {
        // Registers the type itself, so the container builds its own instance rather than reusing
        // this one.
        services.AddSingleton<DeviceLifeCycle>();
    }

    public void OnUpdated(TerminalDevice terminal)
    {
        var configUpdater = Disposables.DoNothing;

        // The lambda reads configUpdater when it runs, and by then it holds this subscription
        // rather than the placeholder. Lists where the terminal is missing or still in its
        // bootloader leave the subscription running.
        configUpdater = devices.DeviceList.Subscribe(async (list) =>
        {
            if (list.TryGetID(terminal, out var terminalInList) is false) return;
            if (terminalInList.IsInBootloader) return;

            await TerminalDevice.Builder.UpdateConfig(terminal);
            NotifyChanged();
            configUpdater.Dispose();
        }, nameof(OnUpdated));
    }

}
