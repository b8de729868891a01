/*
 * Wraps the designer layout of the write panel. It exposes the edit table, processing strip,
 * device search and the Read and Write buttons through IParameterSelectionWritePanel.
 */
using DevUI.GUI_Elements;
using DevUI.UserControls.DeviceSearch;

namespace DevUI.UseCases;

using WinForms;

public partial class ParameterSelectionWritePanel : UserControl, IParameterSelectionWritePanel {
    public ParameterSelectionWritePanel() {
        InitializeComponent();
        // Must follow InitializeComponent, since btn_Read and btn_Write are null before it runs.
        ReadFromDevice = ControlBehaviourFactory.AsInterface(btn_Read);
        WriteToDevice = ControlBehaviourFactory.AsInterface(btn_Write);
        }

    public IParameterTableEditPanel EditPanel => parameterTableEditPanel1;

    public IProcessingPanel Processing => processingPanel1;
    public IDeviceSearchPanel DeviceSearch => deviceSearchComboPanel1;

    public IButton ReadFromDevice { get; }
    public IButton WriteToDevice { get; }
    }
