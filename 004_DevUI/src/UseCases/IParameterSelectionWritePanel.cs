/*
 * Panel with processing and device search that adds read and write buttons and a parameter table
 * edit panel.
 */
using DevUI.GUI_Elements;
using DevUI.UserControls.DeviceSearch;
using DevUI.WinForms;

namespace DevUI.UseCases;

public interface IParameterSelectionWritePanel : IHasProcessingPanel, IHasDeviceSearch
{
    IButton ReadFromDevice { get; }
    IButton WriteToDevice { get; }
    IParameterTableEditPanel EditPanel { get; }
}
