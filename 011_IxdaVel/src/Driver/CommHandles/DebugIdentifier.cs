using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Driver.CommHandles
{
    /// <summary>
    /// Debug functionality for developers to read/write commands and responses
    /// </summary>
    public sealed class DebugIdentifier : HardwareIdentifier
    {
        //input byte array
        public ByteArray Cmd = new ByteArray();

        //respnse bytes
        public List<ByteArray> Rx { get; set; } = new List<ByteArray>();

        /// <summary>
        /// The base identifier uses id 0 and an INVALID device type. The comm type is forced to
        /// DEBUG on the inner CommIdentifier so it routes to the debug dispatcher.
        /// </summary>
        public DebugIdentifier() : base(0, DRANOVEXDeviceType.UNDEFINED, CommType.DEBUG, new CommIdentifier())
        {
            CommIdentifier.CommType = CommType.DEBUG;
        }
    }
}
