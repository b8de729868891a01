/*
 * During service registration, enables the device content library with this module's hardware
 * provider and solution builder, exposes the global device list and registers the module as
 * IDeviceService. On each form start it rescans the hardware once, and rescans again on every USB
 * change of that form; that subscription ends when the form's scope is disposed.
 */
using FrontEnd.Modules.Classes;
using Microsoft.Extensions.DependencyInjection;
using DallaDex;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Configuration.DeviceLists;
using NorleRo.CleanUp;
using NorleRo.Frontend;
using NorleRo.Reactive;

namespace Fronend.Modules;

public interface IDeviceService
{
    IDeviceList<LanmeDex.DRANOVEXDevice> ConnectedDevices { get; }
}

public class DeviceServices : AppModule, IDeviceService
{
    private HardwareProvider hardwareProvider = new();

    public SolutionBuilder SolutionBuilder { get; init; } = new();

    /// <summary>
    /// Null until OnServiceInitialized has run.
    /// </summary>
    public IDeviceList<LanmeDex.DRANOVEXDevice> ConnectedDevices { get; private set; }

    public override void OnServiceInitialized(IServiceCollection services)
    {
        ContentLibrary.Enable(hardwareProvider,
            settings =>
            {
                // Hands the SolutionBuilder set at construction time to the library's settings.
                settings.SolutionBuilders = SolutionBuilder;
            });
        ConnectedDevices = DeviceList.AllDevices;
        ContentLibrary.InitDefaultBehaviour();

        ConnectedDevices.Subscribe(i => { });
        services.AddSingleton<IDeviceService>(this);
    }

    public override async void OnFormStarted(IWebForm form)
    {
        // The subscription is tied to this form's scope, so a closed form stops triggering
        // rescans.
        form.USBChanged.Subscribe(async () => { await hardwareProvider.InvokeNotifyChanged(); }).DisposeWith(form.Scope);

        await hardwareProvider.InvokeNotifyChanged();
    }
}
