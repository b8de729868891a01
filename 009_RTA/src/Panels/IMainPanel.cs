using DevUI.Bindings;
using DevUI.Controls;
using DevUI.WinForms;
using RTA.Behaviour;

namespace RTA.Panels;

/// <summary>
/// The main window: the device tree beside the use-case panels, with the menu strip and the status
/// bar.
/// </summary>
public interface IMainPanel
{
    /// <summary>
    /// Shows one use-case panel: the transmitter (terminal), the drop-off configuration, the
    /// drop-off manager (transfer) or the key file management.
    /// </summary>
    class display
    {
        public Action OnTerminal { get; }
        public Action OnConfig { get; }
        public Action OnTransfer { get; }
        public Action OnKeyfiles { get; }

        public display(Action onTransmitter, Action onDropOff, Action onDropOffManager, Action keyFileManage)
            => (OnTerminal, OnConfig, OnTransfer, OnKeyfiles) = (onTransmitter, onDropOff, onDropOffManager, keyFileManage);
    }

    record RTA_StatusBar(ILabel Info, ILabel ProcessInfo, IProgressBarNew ProgressBar);
    record RTA_MenuStrip(IButton Transfer, IButton ManageDropOff, IButton About, IButton Manual);

    display Display { get; }
    IDropOffManagmentPanel TransferPanel { get; }
    IKeyFilesManagementPanel KeyFilesPanel { get; }
    ITreeView DeviceTree { get; }
    RTA_StatusBar StatusBar { get; }
    RTA_MenuStrip MenuStrip { get; }
    ITerminalPanel TerminalPanel { get; }
    IDropOffPanel DropOffPanel { get; }
}
