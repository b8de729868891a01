/*
 * Pairs an info text field with a button for saving that text.
 */
using DevUI.WinForms;

namespace RTA.Panels;

public interface IInfoFilePanel {
    ITextField InfoText { get; }
    IButton SaveTextButton { get; }
}
