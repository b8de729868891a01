/*
 * Declares a callback shape that receives a transmitter, the key files to add and the device
 * identifiers to remove.
 */
using DallaDex.KeyFiles;
using LanmeDex;
using NorleRo.Types;

namespace RTA.Handles {
    public delegate void DropOffManagementStateDelegate(
        ReleaseTransmitter transmitter,
        List<KeyFile> adding,
        List<IDeviceIdentifier> removing
        );
}
