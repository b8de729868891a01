/*
 * Shows a progress name and value in labels, updated by passing a value and a total.
 */
using DevUI.WinForms;

namespace DevUI.UserControls
{
    public interface ITotalProgressPanel
    {
        public ILabel ProgressName { get;  }
        public ILabel ProgressValue { get;  }
        public void SetProgress(int value, int total);
    }
}
