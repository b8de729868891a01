/*
 * Builds the device-side protocols for debug commands, each of which enters debug mode, sends an
 * 8-byte header carrying a command code and a payload length, and then reads an 8-byte response
 * header. The response header's last byte gives its type, and a length field tells how many
 * payload bytes follow. ReadResponse accepts only the final type 0xC0 and reads one payload.
 * ReadLogResponse keeps reading header-plus-chunk pairs while the type is 0xC1, and joins them
 * once a 0xC0 header arrives.
 */
using NorleRo.Interfaces;
using NorleRo.Classes;
using NorleRo.Linq;
using IxdaVel.ProtocolFramework;
using IxdaVel.Driver;
using NorleRo.Types;

namespace IxdaVel.Communication.Protocols;

public class DebugCommands
{
    /// <summary>
    /// Command code written into the first field of the outgoing header; ReadAdress is the one
    /// ReadFields uses.
    /// </summary>
    public enum Commands
    {
        SendVersion = 0,
        ReadLogs = 1,
        ReadAdress = 0xc1
    }

    /// <summary>
    /// Outgoing command headers and incoming response headers share this size.
    /// </summary>
    private const int HEADER_SIZE = 8;

    /// <summary>
    /// The length tells the device how many bytes follow the header: ReadFields passes the field
    /// parameter's length, while the log and version commands pass 0 because they send nothing
    /// after it.
    /// </summary>
    private IProtocolAction SendDebugCommand(Commands command, int length)
    {


        var setup = new CommandArray(HEADER_SIZE)
            .Set(0, 1, command)
            .Set(2, 2, length);

        return new IProtocolAction[] {
            ProtocolBuilders.SendData(setup),
        }.Run().Named($"Send {command} command");
    }

    private IProtocolReadAction ReadResponse()
    {
        // Written by the header check and read later through the Getter, so ReceiveData gets the
        // length from the same response even though the action list is built before any byte
        // arrives.
        int responeLength = 0;

        // A Getter instead of a plain int postpones reading until ReceiveData runs; passing
        // responeLength directly would freeze it at 0.
        var length = new Getter<int>(() => responeLength);


        return new IProtocolAction[]{
            ProtocolBuilders.GetResponse(HEADER_SIZE, 2000, (_, response) =>
            {
                // The type byte is the header's last byte.
                var type = response.Last();

                if(type != 0xC0)
                {
                    // new debug command app: 0xc1 never happens as he response 
                    // to such a command may be large
                    // therefore we assume that anythign non 0xC0 is unexpected type and not "END" 
                    return new ResponseEvaluationException($"Error response {response.Last()}, Expected data");                
                }

                // Sets the count for the following ReceiveData, which therefore must run after
                // this check.
                responeLength = (int)response.ExtractValue(2,2);
                return true;
            }),
            ProtocolBuilders.ReceiveData(length, 2000).ForwardOutput(out var data)
        }.Run().SetOutput(data).Named("Read Debug response");


    }

    /// <summary>
    /// The delegate is first set to null so the lambda can call itself; each call reads one header
    /// and one chunk, and recurses only for type 0xC1. For example, headers C1/100, C1/50, C0/10
    /// collect chunks of 100, 50 and 10 bytes, and a single 160-byte result is returned.
    /// </summary>
    private IProtocolReadAction ReadLogResponse()
    {
        int responeLength = 0;
        // Shared by every recursive call, so chunks accumulate in arrival order.
        var result = new ByteArrayVector();
        ReadProtocolDelegate readResponse = null;
        readResponse = async (ICommHandle handle) =>
        {

            // first Byte and length
            var valueBytes = await ProtocolBuilders.ReceiveData(HEADER_SIZE, 2000).ExecuteRead(handle);

            if (valueBytes.Failed)
            {
                return valueBytes.Exception;
            }

            var type = valueBytes.Value.Last();

            // Unlike ReadResponse, 0xC1 is accepted here as "more data follows".
            if (type !=0xC0 && type != 0xC1)
            {
                return new Exception($"Error response {type}, Expected data");
            }

            responeLength = (int)valueBytes.Value.ExtractValue(2, 2);
            var value = await ProtocolBuilders.ReceiveData(responeLength, 2000).ExecuteRead(handle);

            if (value.Failed)
            {
                return value.Exception;
            }

            result.Add(value.Value);

            if (type == 0xC0)
            {
                return result.Flatten();
            }

            if(type == 0xC1)
            {
                return await readResponse(handle);
            }

            return new Exception("Invalid receice State");
        };



        return ProtocolBuilders.Execute(readResponse, "ReadLogResponse");
    }



    /// <summary>
    /// The field parameter goes out straight after the header whose length field announced its
    /// size, and the reply payload becomes the protocol output.
    /// </summary>
    public ReadProtocol ReadFields(HardwareIdentifier device, ByteArray fieldParameter)
    {


        return new IProtocolAction[] {
            DebugProtocols.EnterDebugMode(device),
            SendDebugCommand(Commands.ReadAdress, fieldParameter.Length),
            ProtocolBuilders.SendData(fieldParameter),
            ReadResponse().ForwardOutput(out var field).Named("Receive Payload")
        }.Run().SetOutput(field).Named("Read Debug Fields");
    }

    
    /// <summary>
    /// No parameter bytes are sent; the reply may arrive in several chunks, so the chunk-joining
    /// reader is used.
    /// </summary>
    public ReadProtocol ReadLogs(HardwareIdentifier device)
    {


        IProtocolAction[] actions = new IProtocolAction[] {
          DebugProtocols.EnterDebugMode(device),
            SendDebugCommand(Commands.ReadLogs, 0),
            ReadLogResponse().ForwardOutput(out var field).Named("Receive Payload")
        };

        return actions.Run().SetOutput(field).Named("Read Logs Protocol");

    }


    /// <summary>
    /// Sends the version command with an empty payload and returns the single reply payload.
    /// </summary>
    public ReadProtocol SendVersionInfo(HardwareIdentifier device)
    {


        return new IProtocolAction[] {
            DebugProtocols.EnterDebugMode(device),
            SendDebugCommand(Commands.SendVersion,0),
            ReadResponse().ForwardOutput(out var field).Named("Receive Payload")
        }.Run().SetOutput(field).Named("Send Version info Protocol");
    }
}
