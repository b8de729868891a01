/*
 * Accepts one WinForms Control per call to add to a panel.
 */
using System.Windows.Forms;

namespace DevUI.Controls
{
    public interface IPanelHolder
    {
        void AddControl(Control control);
    }
}
