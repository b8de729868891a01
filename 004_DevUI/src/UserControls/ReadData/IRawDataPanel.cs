/*
 * Raw data view with three check-box toggles for plain text and alignment; it is fed a string or a
 * table binding and can be reset.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    public interface IRawDataPanel
    {
        ICheckBox PlainText { get; }
        ICheckBox SectorAllign { get; }
        ICheckBox EntryAllign { get; }
        void SetBinding(string text);
        void SetBinding(TableDataBinding dataBinding);
        void Reset();
    }
}
