using NorleRo.Types;

namespace IxdaVel.Communication {
    /// <summary>
    /// A collection that serves several device kinds and hands out a per-device protocol collection
    /// on request.
    /// </summary>
    public abstract class ManyDeviceProtocolCollection : ProtocolCollectionBase{
        public abstract bool Supports(HardwareIdentifier type);

        public abstract ProtocolCollectionBase GetProtocols(HardwareIdentifier deviceID);

        /// <summary>
        /// Reports UNDEFINED because the concrete transport is decided by the collection GetProtocols
        /// returns.
        /// </summary>
        public override CommType CommType => CommType.UNDEFINED;
    }
}
