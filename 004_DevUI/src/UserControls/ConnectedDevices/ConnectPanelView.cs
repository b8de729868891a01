using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    internal partial class ConnectPanelView : BaseView
    {
        /// <summary>
        /// Passes a handler that does nothing when the comm type changes.
        /// </summary>
        public ConnectPanelView(IConnectPanel panel) : this(panel, CommSelected => { })
        {
        }
    }
}
