// Stand-in for BlazorWebView of the package Microsoft.AspNetCore.Components.WebView.WindowsForms, which no
// registry serves: a plain WinForms host control. It holds a WebView2 browser (the served Microsoft.Web.WebView2)
// and hands the Blazor work (pages, root components, rendering) to the served WebViewManager of
// Microsoft.AspNetCore.Components.WebView. Only the members that 007 and 008 call.
using System.ComponentModel;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Microsoft.AspNetCore.Components.WebView.WindowsForms;

public class BlazorWebView : ContainerControl
{
    private WebView2Manager? manager;

    public BlazorWebView()
    {
        WebView = new WebView2 { Dock = DockStyle.Fill };
        Controls.Add(WebView);
    }

    /// <summary>The browser control that shows the page.</summary>
    public WebView2 WebView { get; }

    /// <summary>Path of the host page (index.html); its folder is the root of the files the page loads.</summary>
    [DefaultValue(null)]
    public string? HostPage { get; set; }

    /// <summary>Path the page navigates to first.</summary>
    [DefaultValue("/")]
    public string StartPath { get; set; } = "/";

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IServiceProvider Services { get; set; } = null!;

    public RootComponentsCollection RootComponents { get; } = new();

    protected override void OnCreateControl()
    {
        base.OnCreateControl();
        if (manager is null && HostPage is not null && Services is not null)
            _ = StartAsync().ContinueWith(t => NorleRo.LoggerConfig.Logger.Error($"BlazorWebView start failed: {t.Exception!.GetBaseException().Message}"), TaskContinuationOptions.OnlyOnFaulted);
    }

    private async Task StartAsync()
    {
        var hostPage = Path.GetFullPath(HostPage!);
        var root = Path.GetDirectoryName(hostPage)!;
        manager = new WebView2Manager(WebView, Services, new PhysicalFileProvider(root), Path.GetRelativePath(root, hostPage));
        foreach (var (selector, type, parameters) in RootComponents.Items)
            await manager.AddRootComponentAsync(type, selector, ParameterView.FromDictionary(parameters ?? new Dictionary<string, object?>()));
        await manager.AttachAsync(Services.GetService<BlazorWebViewDeveloperTools>()?.Enabled ?? false, StartPath);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            manager?.DisposeAsync().AsTask().Wait();
        base.Dispose(disposing);
    }

    /// <summary>Connects the served WebViewManager to the WebView2 browser: requests, messages, navigation.</summary>
    private sealed class WebView2Manager(WebView2 view, IServiceProvider services, IFileProvider files, string hostPage)
        : WebViewManager(services, Dispatcher.CreateDefault(), BaseUri, files, new JSComponentConfigurationStore(), hostPage)
    {
        private static readonly Uri BaseUri = new("https://0.0.0.0/");

        protected override void NavigateCore(Uri absoluteUri) => view.BeginInvoke(() => view.Source = absoluteUri);

        protected override void SendMessage(string message)
            => view.BeginInvoke(() => view.CoreWebView2.PostWebMessageAsString(message));

        public async Task AttachAsync(bool devTools, string startPath)
        {
            await view.EnsureCoreWebView2Async();
            var core = view.CoreWebView2;
            core.Settings.AreDevToolsEnabled = devTools;
            core.AddWebResourceRequestedFilter($"{BaseUri}*", CoreWebView2WebResourceContext.All);
            core.WebResourceRequested += (_, e) =>
            {
                if (TryGetResponseContent(e.Request.Uri, true, out var status, out var reason, out var content, out var headers))
                    e.Response = core.Environment.CreateWebResourceResponse(content, status, reason,
                        string.Join("\r\n", headers.Select(h => $"{h.Key}: {h.Value}")));
            };
            core.WebMessageReceived += (_, e) => MessageReceived(new Uri(e.Source), e.TryGetWebMessageAsString());
            // blazor.webview.js talks to the host through window.external.
            await core.AddScriptToExecuteOnDocumentCreatedAsync(
                "window.external = { sendMessage: m => window.chrome.webview.postMessage(m), " +
                "receiveMessage: c => window.chrome.webview.addEventListener('message', e => c(e.data)) };");
            Navigate(startPath);
        }
    }
}

/// <summary>The components the page mounts, each on the element its selector names.</summary>
public class RootComponentsCollection
{
    internal List<(string Selector, Type Type, IDictionary<string, object?>? Parameters)> Items { get; } = [];

    public void Add<TComponent>(string selector, IDictionary<string, object?>? parameters = null)
        where TComponent : IComponent
        => Items.Add((selector, typeof(TComponent), parameters));
}
