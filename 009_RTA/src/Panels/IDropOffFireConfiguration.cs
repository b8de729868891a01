using DevUI.WinForms;

namespace RTA.Panels;

/// <summary>
/// The fire mode selector with one input panel per mode: absolute date and time, relative weeks,
/// days and hours, and the text shown when firing is off.
/// </summary>
public interface IDropOffFireConfiguration
{
    record _states(Action ShowAbsolute, Action ShowRelative, Action ShowOff);
    record _contextAbsolute(ITextBox Date, ITextBox Time);
    record _contextRelative(ITextBox Weeks, ITextBox Days, ITextBox Hours);

    IComboBox FireMode { get; }
    _states DisplayState { get; }
    _contextAbsolute OnAbsolute { get; }
    _contextRelative OnRelative { get; }
    ITextField OnOff { get; }
    ILabel InfoLabel { get; }
    IButton ClearChanges { get; }
}
