/*
 * Declares a connector class that has only an empty constructor and no other members.
 */
namespace IxdaVel.Communication {
    public class BluetoothConnector {
        public BluetoothConnector() {
        }
    }
}
