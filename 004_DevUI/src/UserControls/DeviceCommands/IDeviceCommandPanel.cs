/*
 * Exposes an execute button, a command tree, a label for the selected command and a text field for
 * the result log.
 */
using DevUI.Bindings;
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceCommands
{
    public interface IDeviceCommandPanel
    {
        public IButton ButtonExecute { get; }
        public ITreeView CommandTree { get; }
        public ILabel SelectedCommand { get; }
        public ITextField ResultLog { get; }
    }
}
