/*
 * Adds a file selector and file and progress display actions to the device task panel.
 */
namespace DevUI.UserControls.WriteFirmware;

public interface IFirmwareUpdatePanel : IDeviceTaskPanel {
    IFileSelectPanel File { get; }

    record _display(System.Action File, System.Action Progress);
    _display Display { get; }
}
