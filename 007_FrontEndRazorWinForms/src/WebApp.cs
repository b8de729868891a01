/*
 * Abstract application base that starts a Blazor WinForms app. Run keeps the first service
 * collection it sees and adds the options module and WebView services. It calls the service hook,
 * runs the reflection setup, and registers a host-page provider for "AppBundle.zip". It then
 * builds the control and HostForm, wires lifecycle hooks and dev tools, and hands the form to the
 * launcher. Closing the form disposes the app and then its own scope. Window lets additional
 * windows reuse the stored collection.
 */
using Fronend.Modules;
using Fronend.Modules.Classes;
using FrontEnd.Modules.Modules;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using FrontEnd.Razor.WinForms.Classes;
using FrontEnd.Razor.WinForms.Controls;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace FrontEnd.Razor.WinForms;

public abstract class WebApp : MainModule, IScope
{
    public WebFormOptions Options { get; set; } = new();

    //Scope that is active during the lifetime of the whole program
    //Used for teardown and disposal of the application
    private Scope myScope = new();
    protected abstract void initialize();
    
    protected static IServiceCollection? mainServiceContainer { get; private set; }
    

    public void Run<THost, TApplication>(IServiceCollection services)
        where THost : AppHost
        where TApplication : IRazorComponent
    {
        this.MainComponent = typeof(TApplication).Name;
        // Only the first collection is stored. Later Window instances reuse it when they are given
        // none.
        if (mainServiceContainer is null)
        {
            mainServiceContainer = services;
        }
        
        items.Add(new WebformOptionsModule(Options));
        services.AddWindowsFormsBlazorWebView();
        
        OnServiceInitialized(services);
        // The entry assembly setup runs before any control is created.
        var RunMainForm = Launcher.InitAppHost();
        {
            // This registration must come before HostControl.Create, because Create builds its
            // provider from the collection at that point.
            services.AddSingleton<IHostPageProvider>(new HostPageProvider
            {
                CompressedHostName = "AppBundle.zip",
                AppScope = this,
            });
            var control = HostControl.Create<THost, TApplication>(services);
            var form = new HostForm(control);
            configLifeCycle<TApplication>(form, services);
            form.DevToolsHook = BlazorDevTools.InitializeDevTools(services, control);
            // For the first form this call blocks until the form closes. Later forms are shown and
            // return at once.
            RunMainForm(form);
        }
    }

    private void configLifeCycle<TApplication>(HostForm form, IServiceCollection services)
        where TApplication : IRazorComponent
    {
        // Inject Child Components before the protected Build method is blocked in the base class 
        OnServiceInvoked(services.BuildServiceProvider());
        AliveCallbacks.Query<TApplication>(launched => OnComponentInitialized(launched));

        // VisibleChanged fires on every show and hide, and this flag limits OnFormStarted to the
        // first one.
        bool firstLaunch = true;
        form.VisibleChanged += (ss, ee) =>
        {
            if (firstLaunch)
            {
                firstLaunch = false;
                OnFormStarted(form);
            }
        };
        
        form.FormClosing += (s, ee) =>
        {
            // The app is disposed before its scope, so subscribers to Disposing run after the
            // app's own teardown.
            Dispose();
            myScope.Dispose();
        };
    }
    
    #region Disposable Implementation
    public ISignal Disposing => myScope.Disposing;
    public bool IsDisposed => myScope.IsDisposed;
    #endregion Disposable Implementation
    
    public class Window<TApplication>() : WebApp
        where TApplication : IRazorComponent
    {
        public void Run(IServiceCollection? services = null) 
            => this.Run<TApplication>(services ?? mainServiceContainer!);

        protected override void initialize() {}
    }
}
