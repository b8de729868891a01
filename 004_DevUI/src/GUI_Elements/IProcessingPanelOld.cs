/*
 * Exposes a message label and a progress bar, each paired with a ControlHider, plus a
 * ControlColorChanger for the message background.
 */
using DevUI.WinForms;
using DevUI.Controls;
using DallaDex.Processing;

namespace DevUI.GUI_Elements
{

    public interface IProcessingPanelOld
    {
        public ILabel MessageLabel { get; }
        public ControlColorChanger MessageBackGround { get; }
        public ControlHider HideMessageLabel { get; }

        public IProgressBar ProgressBar { get; }
        public ControlHider HideProgressBar { get; }
    }
    
}
