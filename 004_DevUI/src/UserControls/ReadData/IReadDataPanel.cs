/*
 * Defines the raw data view modes and a read data panel that combines a batch tree, a data
 * selector, a raw view and a serialized view.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    public enum RawDataViewMode
    {
        AlignEntries,
        AlignData,
        UsePlainTextToogle
    }

    public interface IReadDataPanel
    {
        IBatchTreePanel BatchTreePanel { get; }
        IComboBox AvailableDataSelect { get; }

        IRawDataPanel ViewRawData { get; }
        ISerializedDataPanel ViewSerializedData { get; }
    }
}
