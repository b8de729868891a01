/*
 * Declares one method that selects a given CommType, with the same signature as the connect
 * panel's method of that name.
 */
using DevUI.GUI_Elements;
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.WinForms;
using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    public interface ISelectCommType
    {
        public void SelectCommType(CommType type);

    }

}
