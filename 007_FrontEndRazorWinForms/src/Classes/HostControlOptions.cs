/*
 * Holds host-page options and builds a BlazorWebView from them. Create registers the raw HostPage
 * in the services as HostOptions, then builds the provider. It uses the default location when no
 * page is set. It starts at the application type's full name and mounts THost at "#app" with the
 * type's short name.
 */
using FrontEnd.Razor.Components;
using FrontEnd.Razor.Providers;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Logging;

namespace FrontEnd.Razor.WinForms.Classes;

public class HostControlOptions
{
    public string HostPage;
}

internal class HostControl
{
    /// <summary>
    /// Used by Create when HostControlOptions gives no host page.
    /// </summary>
    public const string defaultLocation = "wwwroot/index.html";

    public static BlazorWebView
        Create<THost, TApplication>(IServiceCollection services, HostControlOptions? hostOptions = null)
        where THost : AppHost
        where TApplication : IRazorComponent
    {
        // A null argument is treated as options with no host page.
        hostOptions ??= new();

        // The registered value is the unresolved HostPage, so it can be null even though the view
        // itself falls back to defaultLocation.
        services.AddSingleton<HostOptions>(_ => new HostOptions(hostOptions.HostPage));
        
        var webView = new BlazorWebView
        {
            HostPage = hostOptions.HostPage ?? defaultLocation,
            Services = services.BuildServiceProvider(),
            StartPath = $"{typeof(TApplication)}"
        };

        // The short name, for example "Main", is passed as THost's parameter.
        webView.RootComponents.Add<THost>("#app", typeof(TApplication).Name);

        return webView;
    }
}
