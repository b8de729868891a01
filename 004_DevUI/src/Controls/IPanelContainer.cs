/*
 * Combines size layout, layout mode and single-control holding, and adds a params method that
 * takes several controls at once.
 */
using System.Windows.Forms;

namespace DevUI.Controls
{

    public interface IPanelContainer : IPanelSizeLayout, IPanelLayout, IPanelHolder
    {
        void AddControls(params Control[] controls);
    }
}
