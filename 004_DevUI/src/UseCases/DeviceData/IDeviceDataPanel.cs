/*
 * Pairs a batch tree panel with a data display panel.
 */
using DevUI.UserControls.ReadData;

namespace DevUI.UseCases.DeviceData
{
    public interface IDeviceDataPanel
    {
        IBatchTreePanel BatchTreePanel { get; }
        IDataDisplayPanel DataDisplay { get; }
    }
}
