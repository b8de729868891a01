/*
 * Exposes a config-writing panel's widgets to a binding model, grouped into records for the edit
 * fields, the preset selection and the summary display.
 */
using System;
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IConfigWriterPanel
{
    #region Bindings to the model MVVM

    IButton Write { get; }
    edit Edit { get; }
    presets Presets { get; }
    summary Summary { get; }

    #endregion

    public record edit(ITextBox DeviceID, ITextBox ProductionNumber, ITextBox ProductionDate, ICheckBox AutoIncrement, ICheckBox SetDeviceTime);

    public record presets(IComboBox Combo, IButton ShowPreset);

    /// <summary>
    /// Summary visibility is set through a callback, not a control.
    /// </summary>
    public record summary(ILabel ConfigSummary, Action<bool> IsVisible);
}
