/*
 * Keeps the firmware file the user picked and checks it against the selected terminal, writing
 * either an error or a summary into State.File. The last result is cached per device, so the
 * re-check that runs on every state change is skipped for a device that was already checked.
 * SelectFile checks at once when a device is selected. GetFirmware reuses a successful cached
 * result or checks the file again.
 */
using HandheldUpdateApp.Classes;
using Microsoft.Extensions.DependencyInjection;
using DallaDex.FileIO;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;


namespace HandheldUpdateApp.Domain;

public class BinFilesModule : TerminalUpdaterModule, AppHandles.BinFiles
{
    public BinFilesModule()
    {
        // The flag is static, so each new instance turns strict checking on for all firmware
        // checks in the process.
        FirmwareClassValidation.StrictValidation = true;
    }

    private FilePath selectedFile = "";
    /// <summary>
    /// Static, so one checker is shared by every instance of the module.
    /// </summary>
    private static TransmitterFirmwareValidation validation = new();
    public override void OnServiceInvoked(IServiceProvider services)
    {
        base.OnServiceInvoked(services);
        services.GetService<ISettingsFile>();
    }

    public override void OnModuleInitialized(UI.TerminalUpdater component)
    {
        base.OnModuleInitialized(component);
        // A file picked before the module started is pushed into state and checked on a background
        // task.
        if (selectedFile.IsValid)
        {
            State.File.BinFile = selectedFile;
            Task.Run(maybeValidate);
        }
        // Every state change re-runs the check, and the subscription is disposed together with the
        // module.
        State.Changed.Subscribe(maybeValidate, nameof(OnModuleInitialized)).DisposeWith(this);

    }


    /// <summary>
    /// The firmware value is null when the last check failed. That failure is cached too, so state
    /// changes do not retry it for the same device.
    /// </summary>
    Optional<(IHasID device, Firmware? value)> lastValidation = new();

    private void maybeValidate()
    {
        var selected = State.Selected is { };
        // The cache is keyed only on device ID, which is safe because a new file goes through
        // SelectFile, and that path calls validate directly and overwrites the cache.
        if (selected && lastValidation.HasValue && State.Selected.ID == lastValidation.Value.device.ID)
            return; //already validated

        if (!selected)
        {
            lastValidation.Clear();
            return; //Nothing to validate for
        }

        if (selectedFile.IsValid)
        {
            validate(State.Selected, selectedFile);
        }
    }

    private void validate(TerminalDevice? selected, FilePath selectedFile)
    {
        var result = validation.ValidateFile(selected, selectedFile, out var summary);

        // The cache is stored before NotifyChanged, so any re-check that the notification triggers
        // stops at the cache test.
        lastValidation.Value = result.Success ? (selected, result.Value) : (selected, null);
        if (result.Success)
        {
            State.File.Error = null;
            State.File.Summary = summary;
        }
        else
        {
            State.File.Error = result.Message;
            State.File.Summary = null;
        }

        State.NotifyChanged();
    }

    public async Task<FilePath> SelectFile(string title)
    {
        // The dialog opens where the last file was, or in the working directory if none was
        // picked.
        var location = selectedFile.IsValid ? selectedFile : (FilePath)Directory.GetCurrentDirectory();
        FilePath result = await DevUI.Forms.FileDialogs.OpenFileDialogBinFile(title, location);

        if (result.IsValid)
        {
            selectedFile = result;
            State.File.BinFile = result;
            // With no device, the view is only redrawn, and the check waits until a device is
            // chosen and maybeValidate runs.
            if (State.Selected is { })
            {

                validate(State.Selected, result);
            }
            else
            {
                State.NotifyChanged();
            }
        }

        return result;
    }

    public Failable<Firmware> GetFirmware(TerminalDevice device)
    {
        if (lastValidation.HasValue && lastValidation.Value.device.ID == device.ID && lastValidation.Value.value is { })
        {
            return lastValidation.Value.value;
        }
        // A failed check turns its message into an exception inside the returned Failable.
        var result = validation.ValidateFile(device, selectedFile, out _); return
        result.Success ? result.Value : new Exception(result.Message);
    }

}
