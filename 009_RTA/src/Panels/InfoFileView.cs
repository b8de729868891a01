/*
 * Wires the panel's save button to a save flow: each click names the file after the current
 * device's type and ID plus the current time, opens a save dialog in the last used folder, and
 * writes the panel's info text to the chosen file.
 */
namespace RTA.Panels;
using DevUI.Forms;
using DevUI.WinForms;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formating;
using NorleRo.Types;

public class InfoFileView
{
    public InfoFileView(IInfoFilePanel panel, Getter<IDeviceIdentifier> deviceContext)
    {
        panel.SaveTextButton.OnClick(() =>
        {
            string dlgCaption = "Save Info File to Disk";

            // The switch arms are tested in order, so a device that matches neither specific type
            // gets the generic prefix; for example, a transmitter with DeviceID 7 gives
            // Transmitter_7.
            string deviceName = deviceContext() switch
            {
                DallaDex.Configuration.Devices.DRANOVEXDropOff device => $"DropOff_{device.DeviceID}",
                ReleaseTransmitter transmitter => $"Transmitter_{transmitter.DeviceID}",
                var other => $"Device_{other.DeviceID}"
            };

            string fileName = deviceName + "_InfoFile_" + DateTime.Now.ToDRANOVEXFileTime();

            FilePath path = (FilePath)DialogForms.SaveFileDialog(dlgCaption, fileName, "Textfile |*.txt", preferedPath);

            if (path.NotEmpty())
            {
                preferedPath = path.GetParentDirectory();

                saveTextToDisk(panel.InfoText.Caption, path);
            }
        });

    }

    /// <summary>
    /// This field is static, so every instance shares the last chosen folder; it stays empty until
    /// the first save.
    /// </summary>
    static string preferedPath = "";
    
    private void saveTextToDisk(string infoText, FilePath path)
    {
        path.WriteFile(infoText);
    }
}
