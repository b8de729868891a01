/*
 * Checks that MainModule, filled through its collection initializer, registers a child module that
 * implements an IAppHandle interface as a service. That service is injected only into enabled
 * children's [Inject] properties.
 */
using Fronend.Modules;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FrontEndApps.Tests.FrontEnd;

public class FronendModuleTests
{
    public interface IClock : IAppHandle { }
    class ClockModule : AppModule, IClock { }
    class Consumer : AppModule { [Inject] public IClock? Clock { get; set; } }

    [Fact]
    public void Composite_registers_app_handles_and_injects_them_only_into_enabled_modules()
    {
        var clock = new ClockModule();
        var enabled = new Consumer();
        var disabled = new Consumer { IsEnabled = false };
        var root = new MainModule { clock, enabled, disabled };
        var services = new ServiceCollection();

        // Registration happens here, and injection needs the provider built from it, so the two
        // calls must run in this order.
        root.OnServiceInitialized(services);
        root.OnServiceInvoked(services.BuildServiceProvider());

        Assert.Same(clock, enabled.Clock);
        Assert.Null(disabled.Clock);
    }
}
