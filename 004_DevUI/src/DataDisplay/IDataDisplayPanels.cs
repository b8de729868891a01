/*
 * Interfaces that expose a panel's grid, text field, plain-text checkbox and two view callbacks as
 * grouped records; the serialized variant adds header and sample checkboxes.
 */
namespace DevUI.DataDisplay;

using DevUI.GUI_Elements;
using DevUI.WinForms;

public interface IDataDisplayPanelBase
{

    record display(Action OnTableView, Action OnPlainText);

    record content(IGridView Table, ITextField Text);

    display Display
        { get; }
    content Content
        { get; }

    ICheckBox PlainText
        { get; }

}

public interface ISerializedDataDisplayPanel : IDataDisplayPanelBase
{

    /// <summary>
    /// EnableSelection receives a bool flag from its caller.
    /// </summary>
    record structure(ICheckBox Header, ICheckBox Samples, Action<bool> EnableSelection);

    structure Structure
        { get; }

}
