/*
 * Gives a Blazor WinForms host access to the WebView2 developer tools and task manager. The hook
 * is returned at once with no actions set. The first time the BlazorWebView's visibility changes,
 * the code starts core WebView2 initialization. When that initialization completes, the hook gets
 * both open actions and is marked completed.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace FrontEnd.Razor.WinForms;
using NorleRo.Frontend;

internal static class BlazorDevTools
{
    public static DevToolsHook InitializeDevTools(this IServiceCollection services, BlazorWebView webView)
    { 
        services.AddBlazorWebViewDeveloperTools();
        return InitializeDevTools(webView);
    }

    public static DevToolsHook InitializeDevTools(BlazorWebView webView)
    {
        var view = webView.WebView;
        var hook = new DevToolsHook();
        var hasinit = false;
        
        webView.VisibleChanged += onVisibleChanged;

        return hook;

        void onVisibleChanged(object? ss, EventArgs ee)
        {
            // VisibleChanged fires on every show and hide, so this flag makes the subscription and
            // the EnsureCoreWebView2Async call happen only once.
            if (hasinit)
                return;
            
            hasinit = true;
            view.CoreWebView2InitializationCompleted += async (ss,ee) =>
            {
                // Invoke runs the open call on the control's UI thread, whatever thread the hook
                // is called from.
                hook.OpenDevToolWindow = () => webView.Invoke(view.CoreWebView2.OpenDevToolsWindow);
                hook.OpenTaskManager = () => webView.Invoke(view.CoreWebView2.OpenTaskManagerWindow);
                hook.SetCompleted(true);
            };
            view.EnsureCoreWebView2Async();
        }
    }
}
