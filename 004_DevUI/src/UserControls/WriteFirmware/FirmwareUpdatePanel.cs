/*
 * Exposes the designer controls through the panel interfaces used by the firmware behaviour. A
 * TabControlVirtualizer switches between the file tab and the update tab. The start button, abort
 * link and info label are bundled as the task control.
 */
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;

namespace DevUI.UserControls.WriteFirmware;

public partial class FirmwareUpdatePanel : UserControl, IFirmwareUpdatePanel
{
    public IFileSelectPanel File => fileSelectPanel1;

    public IProgressBarPanel Progress => totalProgressBar1;

    public ITaskControl Control { get; }
    public IFirmwareUpdatePanel._display Display { get; }

    public FirmwareUpdatePanel()
    {
        InitializeComponent();
        // Clears the designer placeholder text of the info label.
        lab_Info.Text = "";
        TabControlVirtualizer tab = new(tabControl, pan_Tab);
        // The first callback shows the file tab and the second shows the update tab.
        Display = new (() => tab.SelectTab(tab_fileSelect),
            () => tab.SelectTab(tab_update));
        // The Abort link label serves as the Abort button.
        Control = new control(ControlBehaviourFactory.AsInterface(btn_Start), 
            ControlBehaviourFactory.AsInterface(ll_Abort), 
            ControlBehaviourFactory.AsInterface(lab_Info));
    }

    private record control(IButton Start, IButton Abort, ILabel Info) : ITaskControl;
}
