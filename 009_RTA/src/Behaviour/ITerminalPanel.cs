/*
 * Describes a terminal panel as a config panel that adds a title label and an info-file panel.
 */
using DevUI.WinForms;
using RTA.Panels;

namespace RTA.Behaviour;

public interface ITerminalPanel : IConfigPanel {
    ILabel Title { get; }
    IInfoFilePanel Info { get; }
}
