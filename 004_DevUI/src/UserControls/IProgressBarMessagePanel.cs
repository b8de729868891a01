/*
 * Processing panel holder with a message label and its own visibility toggle.
 */
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.UserControls
{
    public interface IProgressBarMessagePanel : IHasProcessingPanel
    {
        ILabel Message { get; }

        void IsVisible(bool isVisible);
    }
}
