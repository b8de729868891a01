/*
 * Runs protocols and protocol delegates on a device through the runtime's shared
 * DeviceEndpoint.Tools, invoking the resulting function at once with no event source. Delegates
 * are first turned into protocols named "Run".
 */
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.API
{
    public static class ProtocolExecutionExtension
    {
        public static Task<Failable<ByteArray>> Execute(this ReadProtocol self, HardwareIdentifier device)
        {
            return DriverLibraryRuntime.Runtime.DeviceEndpoint.Tools.ExecuteProtocol(device, self).Invoke(device);
        }
        public static Task<Failable> Execute(this Protocol self, HardwareIdentifier device)
        {
            return DriverLibraryRuntime.Runtime.DeviceEndpoint.Tools.ExecuteProtocol(device, self).Invoke(device);
        }

        public static Task<Failable> Execute(this ProtocolDelegate self, HardwareIdentifier device) 
            => self.Execute().AsProtocol("Run").Execute(device);

        public static Task<Failable<ByteArray>> Execute(this ReadProtocolDelegate self, HardwareIdentifier device)
        {
            // g starts as a getter for an empty ByteArray. ForwardOutput reassigns it through out,
            // and the ReadProtocol lambda reads g only when called, so the output reflects the
            // inner protocol's result.
            Getter<ByteArray> g = () => new ByteArray();
            var proto = new ReadProtocol(() => g());
            proto.Add(self.Execute().ForwardOutput(out g));
            return proto.Execute(device);
        }
        
    }
}
