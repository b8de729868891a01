// Stand-in for the service registrations of the package Microsoft.AspNetCore.Components.WebView.WindowsForms,
// which no registry serves: the Blazor services come from the served Microsoft.AspNetCore.Components.WebView.
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Microsoft.Extensions.DependencyInjection;

public static class BlazorWebViewServiceCollectionExtensions
{
    public static IServiceCollection AddWindowsFormsBlazorWebView(this IServiceCollection services)
    {
        services.AddBlazorWebView();
        services.TryAddSingleton(new BlazorWebViewDeveloperTools { Enabled = false });
        return services;
    }

    /// <summary>Lets the browser open its developer tools.</summary>
    public static IServiceCollection AddBlazorWebViewDeveloperTools(this IServiceCollection services)
        => services.AddSingleton(new BlazorWebViewDeveloperTools { Enabled = true });
}

internal sealed class BlazorWebViewDeveloperTools
{
    public bool Enabled { get; init; }
}
