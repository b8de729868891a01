/*
 * Registers itself as ISoftwareUpdateBinding. Once the provider is built, it waits for the first
 * form start and then creates a SoftwareUpdateClient from the configured application, package,
 * repository and current version. On success the result is wrapped in an Updater, and an
 * updateTask fills the shared Binding with the name, both versions and the Dismiss and DoUpdate
 * actions, but only when Updater.HasValue holds. DoUpdate shows a spinner and runs the client's
 * update with three callbacks: one closes the form's host, one starts the updater executable, and
 * one writes each state into the spinner. OnFormStarted must run for any of this to happen.
 */
using FrontEnd.Razor.Components;
using static FrontEnd.Razor.Components.SoftwareUpdate;
using Fronend.Modules;
using FrontEnd.Razor.Base;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Frontend;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using DallaDex.AppInstaller.GitPackages;
using DallaDex.DevOps.Classes;
using static DallaDex.DevOps.Classes.SoftwareUpdateClient;

namespace FrontEnd.Modules.Modules;

public class SoftwareUpdateModule : AppModule, ISoftwareUpdateBinding
{
    public required string ApplicationName { get; init; }
    public required string PackageName { get; init; }

    public GitPackages.Repository Repo { get; init; } = GitPackages.Repository.DefaultReadOnly;
    public Binding Binding { get; } = new();

    public required VersionNumber CurrentVersion { get; init; }
    public FilePath UpdaterPath { get; init; } = Folder.Current.CreatePath("updater.exe");

    /// <summary>
    /// Completed by OnFormStarted; OnServiceInvoked queues the update check on it.
    /// </summary>
    Completable formStarted = new();

    /// <summary>
    /// A no-op until a form has started; then StartUpdate can close the host form.
    /// </summary>
    static Action killApplication = () => { };

    /// <summary>
    /// The update check waits for the form, and the updater may close it.
    /// </summary>
    public override void OnFormStarted(IWebForm form)
    {
        base.OnFormStarted(form);
        // Assigned before formStarted completes, so the queued check passes the real close action
        // to EnableUpdater instead of the no-op. The field is static, so the last form started
        // decides which host is closed.
        killApplication = () => form.HostControl.CloseHost();
        formStarted.SetCompleted();
    }

    public override void OnServiceInitialized(IServiceCollection services)
    {
        base.OnServiceInitialized(services);
        // The cast fixes the generic argument of AddSingleton, so the service is registered as
        // ISoftwareUpdateBinding instead of SoftwareUpdateModule.
        var myService = (ISoftwareUpdateBinding)this;
        services.AddSingleton(myService);
    }

    public override void OnServiceInvoked(IServiceProvider services)
    {
        base.OnServiceInvoked(services);

        formStarted.OnCompleted(() =>
            SoftwareUpdateClient.Create(new()
            {
                ApplicationName = ApplicationName,
                PackageName = PackageName,
                Repo = Repo,
                CurrentVersion = CurrentVersion
            },out var client).OnSuccess(updateParm =>
            {
                Updater candidate = new()
                { 
                    Arguments = updateParm, 
                    Client = client, 
                    UpdaterPath = UpdaterPath
                };

                updateTask task = new()
                {
                    Binding = Binding
                };
                task.EnableUpdater(candidate, killApplication);
            })
        );
    }


    public class Updater:IOptional
    {
        public UpdateReady Arguments;
        public SoftwareUpdateClient Client;
        public FilePath UpdaterPath;

        /// <summary>
        /// All conditions must hold. For example, when NewerVersionAvailable is false,
        /// EnableUpdater leaves the Binding untouched and no update is offered.
        /// </summary>
        public bool HasValue => Arguments != null
                      && Client != null
                      && Arguments.NewerVersionAvailable
                      && UpdaterPath != null
                      && UpdaterPath.IsValid;
    }

    /// <summary>
    /// A new instance is created for each update check, so the updating flag belongs to that check.
    /// </summary>
    class updateTask
    {
        public required Binding Binding { get; init; }

        bool updating;
        
        public void EnableUpdater(Updater update,Action KillApplication)
        { 
            if(update.HasValue)
            { 
                Binding.HasValue = true;
                // Dismiss only hides the offer; the name, versions and DoUpdate stay set.
                Binding.Dismiss = () =>
                {
                    Binding.HasValue = false;
                    Binding.NotifyChanged();
                };

                var args = update.Arguments;
                Binding.Name = args.Name;
                Binding.CurrentVersion = $"{args.CurrentVersion}";
                Binding.NewestVersion = $"{args.UpdateVersion}";
                // Captures this Binding, the Updater and the close action, so the UI can start the
                // update later without the module.
                Binding.DoUpdate = () => RunUpdate(Binding, update,KillApplication);

                Binding.NotifyChanged();
            }
        }

        async Task RunUpdate(Binding ui, Updater update,Action killApplication)
        {
            if (updating)
                return;

            ui.Work = new Binding.Worker.Spinner()
            {
                 Step= "Starting Software Update"
            };

            if(updating)
                return;

            // The flag is never reset, so after the first attempt any further DoUpdate call
            // returns immediately.
            updating = true;
            await update.Client.StartUpdate
                (
                    killApplication,

                    arg => 
                    {
                        // Starts the updater executable with the argument string supplied by the
                        // client, then reports true back to the client.
                        Process.Start(update.UpdaterPath, arg); // get our updater online.
                        return true;
                    },

                    state =>
                    {
                        // Each reported state replaces the spinner text and is pushed to the UI.
                        ui.Work.Step = $"{state}";
                        ui.NotifyChanged();
                    }
                ); 

            // Clears the spinner once the client's update task has finished.
            ui.Work = null;
            ui.NotifyChanged();
        }
    }
}
