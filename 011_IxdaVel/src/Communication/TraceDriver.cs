/*
 * Opens tracing activities around driver work: one for connecting to hardware and one for each
 * protocol run. The protocol activity is tagged with the device, the communication handle and a
 * summary of the protocol. Both methods return the activity as an IDisposable for the caller to
 * hold.
 */
using System;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Formatters;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.Communication {
    using Trace = NorleRo.Tracing.Trace;

    internal static class TraceDriver {

        const string CONNECT = "Driver.Connect";
        public static IDisposable Connect(HardwareIdentifier hardware) {
            return Trace.StartActivity<ProtocolExecution>(CONNECT, hardware);
        }

        const string PROTOCOL = "Driver.Protocol";
        public static IDisposable Protocol(Protocol Protocol, ICommHandle Handle, IDeviceIdentifier Device) {
            var activity = Trace.StartActivity<ProtocolExecution>(PROTOCOL);

            Trace.Tag("Device", Device);

            Func<string, string> Handleify = name => $"Handle.{name}";

            Trace.Tag(Handleify("Type"), Friendly.Type(Handle));
            // For a decorated handle, the type of the wrapped handle is tagged as well.
            if (Handle is CommHandleDecorator Decorator)
                Trace.Tag(Handleify("Uses"), Friendly.Type(Decorator.underlying));
            Trace.Tag(Handleify("Comm"), Handle.CommIdentifier);

            Func<string, string> Protocolify = name => $"Protocol.{name}";

            Trace.Tag(Protocolify("Name"), Protocol.Name);

            var Kind = Protocolify("Kind");
            if (Protocol is ReadProtocol Read) {
                Trace.Tag(Kind, "Read");
                // Falls back to an empty string when no friendly name is produced.
                Trace.Tag(Protocolify("Returns"), Read.Output.GetType().FriendlyName() ?? "");
            }
            else {
                // Protocols that are not reads are classified by name, ignoring case. For example,
                // "Handheld Command Setup" is tagged Device Command and "Write Parameter" is
                // tagged Write.
                if (Protocol.Name.Contains("Command", StringComparison.CurrentCultureIgnoreCase))
                    Trace.Tag(Kind, "Device Command");
                else
                    Trace.Tag(Kind, "Write");
            }

            return activity;
        }
    }
}
