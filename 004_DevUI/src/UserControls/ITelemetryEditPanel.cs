/*
 * Exposes a telemetry-editing panel's widgets to its control model. The telemetry, factory and
 * user views each get a tree and a display callback. SetFiltered receives a flag from the model.
 */
using System;
using DevUI.Bindings;
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface ITelemetryEditPanel
{
    #region Bindings to control model
    IComboBox Context { get; }
    display Display { get; }
    write Write { get; }
    trees Trees { get; }

    IButton ReadTelemetry { get; }
    ILabel TelemetryInfo { get; }

    ITextBox Search { get; }
    #endregion

    void SetFiltered(bool isFiltered);

    public record display(Action Telemetry, Action Factory, Action User);

    public record write(IButton Write, ILabel Info);

    public record trees(ITreeView Telemetery, ITreeView Factory, ITreeView User);
}
