/*
 * Adds a connect button and a collar ID combo box to the connect panel's device label and device
 * combo box.
 */
using DevUI.UserControls;
using DevUI.WinForms;

namespace DevUI.GUI_Elements
{
    public interface IRFConnectPanel : IConnectPanel
    {
        public IButton ConnectAction { get; }
        public IComboBox CollarIDBinding { get; }
    }

}
