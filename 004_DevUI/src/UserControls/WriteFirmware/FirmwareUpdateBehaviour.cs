/*
 * Adds firmware file selection to the device task behaviour. The selected path is checked by a
 * validator that needs a target device, reads the file, validates it against that device and shows
 * its name, version and date. A valid result is kept in FirmwareFile. Changing the target sends
 * the current path through again. The display changes to the progress view when a task starts and
 * back to the file view when it ends.
 */
using LanmeDex;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Reactive;

namespace DevUI.UserControls.WriteFirmware;

public class FirmwareUpdateBehaviour : DeviceTaskBehaviour
{
    private readonly IFirmwareUpdatePanel._display display;
    protected readonly IFirmwareUpdatePanel firmwarePanel;
    private FileSelectBehaviour fileSelect;
    public Voidable<Firmware> FirmwareFile { get; } = new Voidable<Firmware>();
    public Voidable<DRANOVEXDevice> Bootloader { get; } = new Voidable<DRANOVEXDevice>();
    public Changeable<FilePath> SelectedPath => fileSelect.SelectedPath;
    /// <summary>
    /// Bytes of the last read file and its path, so the same path is not read again.
    /// </summary>
    protected (ByteArray, FilePath) file = (new(), "");

    public FirmwareUpdateBehaviour(IFirmwareUpdatePanel panel) : base(panel)
    {
        fileSelect = new FileSelectBehaviour(panel.File)
        {
            PathValidation = new Validator<FilePath>(validateFirmware)
        };
        display = panel.Display;
        firmwarePanel = panel;
        Bootloader.SubscribeWithValue(onBootloaderChanged).DisposeWith(this);
        fileSelect.DisposeWith(this);
    }

    protected override void OnProgressStart()
    {
        display.Progress();
    }

    protected override void OnProgressFinished()
    {
        display.File();
    }

    protected virtual Validation<Firmware> ValidateFirmware(ByteArray bytes)
    {
        // Reads the bootloader without checking it; validateFirmware checks HasValue before
        // calling this.
        DRANOVEXDevice device = Bootloader.Value.Value;
        return Firmware.ValidateFirmware(device, bytes);
    }

    private Validation validateFirmware(FilePath path)
    {
        if (!Bootloader.HasValue)
            return "No Target selected";
        if (path == "" || path.IsValid == false)
            return "No File Selected";
        // The file is read again only when the path differs from the cached one.
        if (path != file.Item2)
            file = (path.ReadBytes(), path);
        Validation<Firmware> fw = ValidateFirmware(file.Item1);
        if (fw.Success == false)
        {
            // A failed check clears any firmware kept from an earlier file.
            FirmwareFile.Clear();
            return fw.Message;
        }
        FirmwareFile.Set(fw);
        Firmware f = FirmwareFile.Value.Value;
        string fwInfo = $"Selected Firmware: {f.Name} " + $"({f.Version()}, {f.Date()})";
        firmwarePanel.File.Info.Caption = fwInfo;
        return true;
    }

    private void onBootloaderChanged(DRANOVEXDevice a)
    {
        // Sets the current path again so that listeners on the path, such as its validation, see
        // it again with the new target.
        SelectedPath.Set(SelectedPath);
    }
}
