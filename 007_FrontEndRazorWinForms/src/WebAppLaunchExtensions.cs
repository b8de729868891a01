/*
 * Runs a WebApp with the default AppHost, using an empty ServiceCollection when none is given.
 */
namespace FrontEnd.Razor.WinForms;

using Microsoft.Extensions.DependencyInjection;
using Razor.Base;
using Razor.Components;

public static class WebAppLaunchExtensions
{
    public static void Run<TApplication>(this WebApp self, IServiceCollection? services = null)
        where TApplication : IRazorComponent
        => self.Run<AppHost, TApplication>(services ?? new ServiceCollection());
}
