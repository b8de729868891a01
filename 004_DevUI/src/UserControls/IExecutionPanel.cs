/*
 * Execution panel with title, info and an action button, plus toggles for the visibility of the
 * progress bar and the button.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IExecutionPanel
{
    void ProgresBarVisible(bool isVisible);
    void ActionButtonVisible(bool isVisible);
    IButton ActionButton { get; }
    ILabel Title { get; }
    ILabel Info { get; }
}
