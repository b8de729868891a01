/*
 * Progress bar control that is updated either from an ICompletable or from a ProgressTotal, and
 * has a Finish call.
 */
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.Controls
{
    public interface IProgressBarNew : IControl
    {
        void SetProgress(ICompletable completableProgress);
        void SetProgress(ProgressTotal progress);
        void Finish();

    }
}
