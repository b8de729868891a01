/*
 * Exposes a preset-editing panel's widgets to its control model: a tree and a combo for presets,
 * the save fields grouped in one record, and action buttons.
 */
using DevUI.Bindings;
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IEditPresetPanel
{
    #region Bindings to the control model

    save File { get; }
    ITreeView PresetTree { get; }
    IComboBox PresetsCombo { get; }
    ICheckBox ShowAvailable { get; }
    ILabel DisplayInfo { get; }
    IButton AddParameter { get; }
    IButton RecentTelemetry { get; }

    #endregion

    public record save(ITextBox Name, ILabel Info, IButton Save);
}
