/*
 * These types put together the debug tooling. AppDebugModules lists the simulation and watcher
 * modules and, if SimulateDevice is on, adds a device simulation module before the base
 * initializes. AppComponentModule listens to the alive-callback stream and keeps one timestamped
 * entry per component type, reading a Presentation property by reflection when the type has one.
 * AppDebuggerProperties turns fields of the selected device, the file and the app state into
 * DebuggerProperty get/set pairs for the debugger. Several of its setters change other properties
 * so that simulated backup and restore states stay consistent.
 */
using Fronend.Modules;
using Fronend.Modules.Classes;
using FrontEnd.Razor.Base;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.Modules.Domain;
using HandheldUpdateApp.UI;
using static HandheldUpdateApp.UI.TerminalUpdater;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using Binding = HandheldUpdateApp.UI.TerminalUpdater.Binding;

namespace HandheldUpdateApp.Modules.Debugging;



internal class AppDebugModules : DebugModules
{
    /// <summary>
    /// This defaults to true, so the device simulation module is added unless it is switched off
    /// before OnServiceInitialized runs.
    /// </summary>
    public bool SimulateDevice { get; set; } = true;


    protected override IAppModule[] Simulation { get; } = [
        new UpdateDebugSimulation(),
        new RecoverDebugSimulation(),        
        new BackupDebugSimulation()];

    protected override IAppModule[] Watchers { get; } = [
        new AppQueryWatcher { StartCodeAnalyzer = true },
        new AppStateWatcher(),
        new AppComponentModule ()
        ];

    public override void OnServiceInitialized(IServiceCollection services)
    {
        // The module goes into items before the base call, so it is already in the list when the
        // base method runs.
        if (SimulateDevice)
            items.Add(new DeviceSimulationModule());



        base.OnServiceInitialized(services);
    }

}


public class AppComponentModule : AppModule
{
    /// <summary>
    /// trackValue fills this, keyed by name; a repeated name replaces the earlier entry.
    /// </summary>
    Dictionary<string, running> index = new();

    /// <summary>
    /// Entries are kept per runtime type, so every instance of one component type updates the same
    /// entry.
    /// </summary>
    Dictionary<Type, component> components = new();

    public override void OnServiceInitialized(IServiceCollection c)
    {
        AliveCallbacks.Stream.Subscribe(component =>
        {
            reportComponent(component);
        });
    }

    void reportComponent(IRazorComponent component)
    {
        if (!components.TryGetValue(component.GetType(), out var comp))
        {
            var type = component.GetType();
            comp = new() 
            {
                Name = type.Name,
            };
           
            // An empty string marks that the type has a Presentation property. Revaluate reads the
            // property only when this field is non-null, so types without one skip the reflection.
            if (type.GetProperties().Where(p => p.Name == "Presentation").FirstOrDefault() is not null)
                comp.Presentation = "";
            components.Add(type, comp);
        }

        // This also runs on the first report, so a new entry gets its timestamp and Presentation
        // value at once.
        comp.Revaluate(component);
    }

    void trackValue(string name, object value) => index.AddOrUpdate(name, new(name, $"{value}"));

    class running(string Name, string Presentation) : Timed
    {
        public string Name { get; } = Name;

        public string Presentation { get; } = Presentation;
    }

    class component : Named, IHasTimestamp
    {
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        
        public string Presentation;

        

        public void Revaluate(IRazorComponent component)
        {
            TimeStamp = DateTime.Now;
            if (Presentation is not null)
            {
                var present = component.GetType().GetProperties().Where(p => p.Name == "Presentation").FirstOrDefault();
                // Interpolation turns a missing property or a null value into an empty string.
                Presentation = $"{present?.GetValue(component)}";
            }
            
        }
    }
}

public class AppDebuggerProperties
{
    [Inject] private AppState appstate { get; set; }

    Binding state;

    /// <summary>
    /// Getters use this to return false when no device is selected; device dereferences Selected
    /// directly.
    /// </summary>
    bool hasDevice => state.Selected is not null;

    TerminalUpdateState device => state.Selected.State;

    /// <summary>
    /// The constructor replaces these initial instances with ones built on the bound state.
    /// </summary>
    public DebuggerProperty BreakingUpdate { get; } = new();
    public DebuggerProperty SetBootloader { get; } = new();


    public DebuggerProperty OnlineRecources { get; } = new();
    public DebuggerProperty FirmwareValid { get; } = new();
    public DebuggerProperty SimulateFirmwareFile { get; } = new();
    public DebuggerProperty HasUpdated { get; } = new();

    public DebuggerProperty HasBackups { get; } = new();
    public DebuggerProperty BackupError { get; } = new();
    public DebuggerProperty Restored { get; } = new();
    public DebuggerProperty RestoreError { get; } = new();



    public AppDebuggerProperties(AppState appState)
    {


        this.state = appState.Value;
        var query = appState.Query;

        HasUpdated = new(state)
        {
            GetValue = () => hasDevice ? device.HasUpdated : false,
            SetValue = val => device.HasUpdated = val
        };
            
        BreakingUpdate = new(state)
        {
            GetValue = () => hasDevice ? device.HasFirmwareBug : false,
            SetValue = val => device.HasFirmwareBug = val
        };

        // A change of mode is played out as a reconnect. The device goes offline and listeners are
        // told, then after 200 ms it comes back in the new mode with a second notification.
        // Setting the current mode again does nothing.
        SetBootloader = new(state)
        {
            GetValue = () => state.Selected is not null && state.Selected.IsInBootloader,
            SetValue = async (value) =>
            {
                if (state.Selected is not null)
                    if (state.Selected.IsInBootloader != value)
                    {
                        state.Selected.IsOffline = true;
                        state.NotifyChanged();
                        await Task.Delay(200);
                        state.Selected.IsOffline = false;
                        state.Selected.IsInBootloader = value;
                        state.NotifyChanged();
                    }

            }
        };

        OnlineRecources = new(state)
        {
            GetValue = () => state.OnlineRecourcesAvailable,
            SetValue = (value) => state.OnlineRecourcesAvailable = value
        };

        // The setter writes Error and Summary on state.File, while the getter reads the query's
        // invalidFile flag.
        FirmwareValid = new(state)
        {

            GetValue = () => !query.Firmware.invalidFile,
            SetValue = (value) =>
             {
                 if (value)
                 {
                     state.File.Error = null;
                     state.File.Summary = $"Firmware file is fine";
                 }
                 else
                 {
                     state.File.Error = $"There is an error with this file :(";
                     state.File.Summary = null;
                 }

             }
        };

        SimulateFirmwareFile = new(state)
        {
            GetValue = () => query.Firmware.hasFile,
            SetValue = (value) =>
             {
                // true assigns a fixed sample path and false clears it; the getter reports whether
                // the query sees a file.
                if (value)
                     state.File.BinFile = (FilePath)@"C:\Downloads\VeryLongPath\SomeFirmwareFile_WithV23914_value.bin";
                else state.File.BinFile = null;

            }
        };

        HasBackups = new(state)
        {
            GetValue = () => hasDevice ? query.DeviceState.HasBackup : false,
            SetValue = (value) =>
            {
                // false replaces the whole Backup with a new object; true sets a file and marks
                // the backup as valid.
                if (value == false)
                    device.Backup = new();
                else
                {
                    device.Backup.File = (FilePath)"Some";
                    device.Backup.BackupValidation = true; 
                }
            }
        };

        Restored = new(state)
        {
            GetValue = () => hasDevice ? query.DeviceState.HasRestored : false,
            SetValue = (value) =>
            {
                // Restored, BackupError and RestoreError all first make sure a backup exists, so
                // their flags are never set on a device without one.
                if (HasBackups.Value == false)
                    HasBackups.SetValue(true);
                device.Backup.RestoreValidation = value ? true : null;
            }
        };

        BackupError = new(state)
        {
            GetValue = () => hasDevice ? query.DeviceState.hasBackupError : false,
            SetValue = (value) =>
            {
                if (HasBackups.Value == false)
                    HasBackups.SetValue(true);
                // BackupValidation holds either true or an error string, and a backup error also
                // clears any restore result.
                device.Backup.BackupValidation = value ? "[BACKUP ERROR]" : true;
                if (value)
                    device.Backup.RestoreValidation = null;
            }
        };

        RestoreError = new(state)
        {
            GetValue = () => hasDevice ? query.DeviceState.hasRestoreError : false,
            SetValue = (value) =>
            {
                if (HasBackups.Value == false)
                    HasBackups.SetValue(true);
                // Setting a restore error clears a set backup error. For example, BackupError true
                // and then RestoreError true leaves BackupValidation true and RestoreValidation
                // "[RESTORE ERROR]", because BackupError.SetValue(false) does not touch
                // RestoreValidation.
                device.Backup.RestoreValidation = value ? "[RESTORE ERROR]" : true;
                if (value)
                    if (BackupError.Value == true)
                        BackupError.SetValue(false);

            }
        };
    }
}
