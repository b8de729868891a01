/*
 * Turns protocol delegates into hardware functions through the shared EndpointExecution.Execution.
 * Each protocol is named after the caller's argument expression. Execute builds the call and
 * invokes it at once on the device with no event source, so ProtocolExecution creates its own.
 */
using System.Runtime.CompilerServices;
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.ProtocolFramework;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication.Classes
{
    public static class ProtocolExecutionExtension
    {
        private static ProtocolExecution execution => EndpointExecution.Execution;

        /// <summary>
        /// For example, readConfig.Execute(dev) names the protocol "readConfig", since Execute
        /// forwards its own captured expression here.
        /// </summary>
        public static HardwareFunction CreateCall(this ProtocolDelegate self, HardwareIdentifier device, [CallerArgumentExpression(nameof(self))] string expr = "")
        {
                return execution.Execute(self.AsProtocol(expr));
        }

        public static HardwareFunction<ByteArray> CreateCall(this ReadProtocolDelegate self, HardwareIdentifier device, [CallerArgumentExpression(nameof(self))] string expr = "")
        {
                return execution.Execute(self.AsProtocol(expr));
        }


        public static Task<Failable> Execute(this ProtocolDelegate self, HardwareIdentifier device, [CallerArgumentExpression(nameof(self))] string expr = "") => CreateCall(self, device, expr).Invoke(device);
        public static Task<Failable<ByteArray>> Execute(this ReadProtocolDelegate self, HardwareIdentifier device, [CallerArgumentExpression(nameof(self))] string expr = "") => CreateCall(self,device,expr).Invoke(device);
    
    }
}
