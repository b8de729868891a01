/*
 * A base module that shows an update prompt in a component. OnServiceInitialized calls
 * checkForUpdates, which creates the updateReady completable. OnComponentInitialized attaches to
 * it, filling the Frontend binding and re-rendering the component on success. Dismiss clears the
 * binding again, and OnFormStarted swaps KILL_APP's no-op for closing the host.
 */
using static FrontEnd.Razor.Components.SoftwareUpdate;
using Fronend.Modules;
using FrontEnd.Razor.Base;
using HandheldUpdateApp.Domain;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Classes;
using NorleRo.Frontend;
using NorleRo.Interfaces;
using static FrontEnd.Razor.Base.AliveCallbacks;
using SoftwareUpdateBinding = FrontEnd.Razor.Components.SoftwareUpdate.Binding;

namespace HandheldUpdateApp.Modules;


public abstract class SoftwareUpdateModule : AppModule
{
    public abstract string PackageName { get; }

    protected abstract Property<SoftwareUpdateBinding> Frontend { get; }

    public override void OnFormStarted(IWebForm form)
    {
        KILL_APP = () => form.HostControl.CloseHost();       
    }
    /// <summary>
    /// This is a no-op until OnFormStarted assigns the host-closing action.
    /// </summary>
    Action KILL_APP = () => { };

    Completable<TerminalAppIndexFile> updateReady;

    private async void checkForUpdates()
    {
        updateReady = new Completable<TerminalAppIndexFile>();

        await Task.Run(async () =>
        {
        });
    }

    public override void OnServiceInitialized(IServiceCollection services)
    {
        checkForUpdates();
    }

    bool isSameVersion(TerminalAppIndexFile index)
    {
        return false;
    }

    public override void OnComponentInitialized(IRazorComponent component)
    {
        // The null-conditional skips the hook when checkForUpdates has not yet created
        // updateReady, so OnServiceInitialized has to run first.
        updateReady?.OnSuccess(async version =>
        {
            Frontend.Value = new SoftwareUpdateBinding()
            {
                CurrentVersion = "this version",
                NewestVersion = "That Version",
                Name = "My Awesome app",
                Dismiss = () =>
                {
                    // Clearing the binding and then notifying the component removes the prompt.
                    Frontend.Value = null;
                    component.NotifyChanged();
                }
            };
            component.NotifyChanged();
        })
        .OnFailure(ex => { });
    }
    
    private async Task runUpdate(TerminalAppIndexFile package, SoftwareUpdateBinding.Worker task, Action pushChanges)
    {
    }
}
