/*
 * Builds a BlazorWebView that fills its parent. It builds a service provider from the collection
 * and asks an IHostPageProvider, if one is registered, for the host page. It falls back to
 * "wwwroot/index.html" when there is no provider or the call fails. It then mounts THost at the
 * "#app" element, with the embedded TApplication as its parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace FrontEnd.Razor.WinForms.Classes;

public sealed class HostControl{
  public static BlazorWebView Create<THost, TApplication>(IServiceCollection services) where THost:FrontEnd.Razor.Components.AppHost where TApplication:IComponent{
    // The provider is built here, so services added to the collection after this call are not
    // visible to this control.
    var serviceProvider = services.BuildServiceProvider();
    var hostLocation = "wwwroot/index.html";
    var hostPageProvider = serviceProvider.GetService<IHostPageProvider>();
    // The provider's path replaces the default only when both the provider exists and GetHostPage
    // reports success.
    if(hostPageProvider != null && hostPageProvider.GetHostPage().IsSuccess(out FilePath createdPath)){
      hostLocation = (string)createdPath;
    }
    var blazorWebView = new BlazorWebView(){
      Dock = System.Windows.Forms.DockStyle.Fill,
      HostPage = hostLocation,
      Services = serviceProvider,
    };
    var embedded = FrontEnd.Razor.Components.AppHost.Embedded<TApplication>(serviceProvider);
    blazorWebView.RootComponents.Add<THost>("#app", embedded);
    return blazorWebView;
  }

  public static BlazorWebView Create<TApplication>(IServiceCollection services)where TApplication:IComponent{
    return HostControl.Create<FrontEnd.Razor.Components.AppHost, TApplication>(services);
  }
}
