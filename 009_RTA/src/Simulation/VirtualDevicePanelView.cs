/*
 * Builds the transmitter sub-view and the keyfile sub-view from the panel's sections and the
 * context's keyfile handle.
 */
using RTA;

namespace RTA.Simulation
{
    public class VirtualDevicePanelView
    {

        public VirtualDevicePanelView(IVirtualDevicePanel panel, AppContext context)
        {
            // Transmitter Creation
            var transmitterView = new VirtualTransmitterView(panel.Transmitters);

            var keyfileView = new VirtualKeyfileAddView(panel.Keyfiles, context.Keyfiles);
        }
    }
}
