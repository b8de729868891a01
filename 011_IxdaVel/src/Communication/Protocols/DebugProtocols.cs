/*
 * Builds the protocol action that switches a supported terminal into debug mode. EnterDebugMode
 * takes the command byte and frame length from CommandMap and writes the command at index 0. For
 * the two terminal types it adds one type-specific byte, then sends the frame and reads the reply
 * with a 1000 timeout argument. The reply passes when it is at least one byte longer than the
 * listed length and its last byte is 0.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Threading;
using NorleRo.Types;
using static System.Net.Mime.MediaTypeNames;
using static IxdaVel.Communication.Win32USBWatcher;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication.Protocols
{
    public sealed class DebugProtocols
    {
        public static IProtocolAction EnterDebugMode(HardwareIdentifier device)
        {
            command command;
            if (!CommandMap.TryGetValue(p => p.DeviceType == device.DeviceType, out command))
            {
                // An unsupported type gets an action that yields NotSupportedException when run,
                // not an immediate throw.
                return Return(() => (Exception)new NotSupportedException($"{device.DeviceType} is not supported"));
            }

            CommandArray cmd = new CommandArray(command.CommandLength)
                .Set(0, 1, command.Command)
                ;

            if (device.DeviceType == DRANOVEXDeviceType.URG_UHF_Terminal)
            {
                // The extra byte goes at index CommandLength, just past the listed frame; the
                // third map entry gets none.
                cmd.Set(command.CommandLength, 1, 0xD0);
            }
            else if(device.DeviceType == DRANOVEXDeviceType.Handheld_Terminal)
            {
                cmd.Set(command.CommandLength, 1, 0x10);
            }

            // E.g. for URG_UHF_Terminal the listed length is 11, so the reply must have at least
            // 12 bytes and end in 0; any other last byte is reported in a
            // ResponseEvaluationException.
            int responseLength = command.CommandLength + 1;

            return SendData(cmd)
                .Then(
                    GetResponse(responseLength, 1000,
                    (_, response) =>
                        response.Length >= responseLength ?
                            response.Last() == 0 ? true : (Exception)new ResponseEvaluationException($"Error response {response.Last()}")
                            : (Exception)new ResponseEvaluationException($"Response must have the legnth {responseLength}")
                   )
               );
        }

        static command[] CommandMap = [
           (DRANOVEXDeviceType.URG_UHF_Terminal, 0xDF, 11),
           (DRANOVEXDeviceType.Handheld_Terminal, 0xDF, 11),
                    ((DRANOVEXDeviceType)0x0107, 0xDF,  7)
        ];

        class command
        {
            public static implicit operator command((DRANOVEXDeviceType Item1, byte Item2, int Item3) item) => new command() 
            { 
                DeviceType = item.Item1, 
                Command =  item.Item2, 
                CommandLength = item.Item3 
            };

            public DRANOVEXDeviceType DeviceType { get; init; }
            public required byte Command { get; init; }
            public required int CommandLength { get; init; }
        }
    }
}
