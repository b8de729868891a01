/*
 * Builds a WinForms Control that serves as a panel and returns it.
 */
using System.Windows.Forms;

namespace DevUI.Controls
{
    public interface IPanelConstructor
    {
        public Control BuildPanel();
    }
}
