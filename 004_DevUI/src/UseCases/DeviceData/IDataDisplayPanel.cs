/*
 * Groups the serialized and raw data display panels behind one interface.
 */
using DevUI.DataDisplay;

namespace DevUI.UseCases.DeviceData
{
    public interface IDataDisplayPanel
    {
        ISerializedDataDisplayPanel SerializedDataPanel { get; }
        IRawDataDisplayPanel RawDataPanel { get; }
    }
}
