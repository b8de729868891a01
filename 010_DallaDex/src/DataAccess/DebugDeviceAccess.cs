/*
 * Builds device-access functions that talk to a device over a debug protocol to read memory
 * fields, single values and the log. Create first loads a ConnectToken from the device's version
 * response, then reads the token's test field through ReadValue and compares the bytes with the
 * expected value; it returns an access object only if they match. The token's buffer limits stay
 * with the object and bound every read. Read packs fields into one command with
 * Protocol.ReadArgument and decodes the reply with the serializer that call hands back, while
 * ReadValue wraps Read for a single field.
 */
using System.Threading.Tasks;
using DallaDex.Processing;
using IxdaVel.API;
using IxdaVel.Communication.Protocols;
using LanmeDex;
using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.DataAccess;

public class DebugDeviceAccess
{
    /// <summary>
    /// A single ReadArgument is shared by all access objects, which works because
    /// SerializeReadArgument keeps all of its working state in locals.
    /// </summary>
    private static Protocol.ReadArgument argumentCreation = new Protocol.ReadArgument();
    public DRANOVEXDevice Device { get; }
    /// <summary>
    /// Gives the expected test value stored in the token, not a value read back from the device.
    /// </summary>
    public MemoryValue TestToken => limits.TestField;

    /// <summary>
    /// The token read during Create. It supplies the in and out buffer sizes that limit every read,
    /// plus the test field.
    /// </summary>
    private readonly ConnectToken limits;

    /// <summary>
    /// Private, so instances come only from Create, after the token has loaded and the test field
    /// has matched.
    /// </summary>
    private DebugDeviceAccess(DRANOVEXDevice device, ConnectToken limits)
    {
        Device = device;
        this.limits = limits;
    }


    /// <summary>
    /// Both properties resolve through the runtime again on each use, so they follow whatever
    /// driver is current at call time.
    /// </summary>
    private static DebugCommands api => ContentLibraryRuntime.Runtime.Driver.Commands.DebugProtocol;

    private static DriverDebugEndpoint execute => ContentLibraryRuntime.Runtime.Driver.DeviceEndpoint.Tools;

    public static async Task<Failable<DebugDeviceAccess>> Create(DRANOVEXDevice device)
    {
        var limits = await HardwareDeviceAccess.Invoke(LoadConnectToken(),
                                                       device);

        if (limits.Failed)
        {
            return limits.Exception;
        }

        var access = new DebugDeviceAccess(device, limits.Value);

        // The worker of access.ReadValue depends on the limits the constructor just stored, which
        // is why it runs only after construction and before the object is returned.
        var testToken = await HardwareDeviceAccess.Invoke(access.ReadValue(limits.Value.TestField), device);

        if (testToken.Failed)
        {
            return testToken.Exception;
        }

        // The check compares the bytes one by one; any difference in length or content rejects the
        // device.
        if (!testToken.Value.Value.SequenceEqual(access.limits.TestField.Value))
        {
            return new Exception($"Evaluation of test field failed. Expected {access.limits.TestField.Value}, received {testToken.Value.Value}");
        }

        return access;
    }

    public static DeviceAccessFunction<ConnectToken> LoadConnectToken()
    {
        return new(loadConnectToken);

        async Task<Failable<ConnectToken>> loadConnectToken(IDeviceAccess access)
        {
            // ExecuteProtocol returns a function, which is then called straight away with the
            // device and a null second argument.
            var limits = await execute.ExecuteProtocol((HardwareIdentifier)access.Device, api.SendVersionInfo((HardwareIdentifier)access.Device))((HardwareIdentifier)access.Device, null);

            if (limits.Failed)
            {
                return limits.Exception;
            }

            var limit = limits.Value;

            // A response shorter than 32 bytes is rejected before deserializing, and a longer one
            // is passed on whole.
            if (limit.Length < 32)
            {
                return new Exception("unexpected response length");
            }

            // Looking up the deserializer can itself fail, and its error text is wrapped in an
            // exception.
            var serializer = IDataDeserializer.GetDeserializer<ConnectToken>();

            if (serializer.Failed(out var error))
            {
                return new Exception(error);
            }

            return serializer.Value.DeserializeItem<ConnectToken>(limit);
        }
    }

    public DeviceAccessFunction<Telemetry> Read(MemoryField[] fields)
    {
        return new(Worker);

        async Task<Failable<Telemetry>> Worker(IDeviceAccess access)
        {
            // Fields are packed in order until one would exceed a buffer limit; that field and
            // every later one are left out, so the Telemetry can hold fewer entries than fields
            // were passed.
            var command = argumentCreation.SerializeReadArgument(fields,
                                                                 limits,
                                                                 out var serializer);

            var response = await execute.ExecuteProtocol((HardwareIdentifier)access.Device,
                                                              api.ReadFields((HardwareIdentifier)access.Device, command))((HardwareIdentifier)access.Device, null);

            if (response.Failed)
            {
                return response.Exception;
            }

            // The serializer first checks that the reply length equals the summed response sizes,
            // then slices one value per packed field.
            var value = serializer(response);

            if (value.Failed(out var error))
            {
                return new Exception(error);
            }

            return value.Value;
        }
    }

    public DeviceAccessFunction<MemoryValue> ReadValue(MemoryField field)
    {
        return new(Worker);

        async Task<Failable<MemoryValue>> Worker(IDeviceAccess access)
        {
            // With one field, the out buffer must be at least 10 bytes and at least four bytes per
            // counted unit; for example, Count 5 needs an OutBufferSize of at least 20.
            if (limits.OutBufferSize < 10 || limits.OutBufferSize < field.Count * 4)
            {
                return new Exception("Buffer");
            }

            var response = await HardwareDeviceAccess.InvokeTraced(Read([field]),
                                                                   access,
                                                                   nameof(ReadValue),
                                                                   $"Read([field])");

            if (response.Failed)
            {
                return response.Exception;
            }

            // The read covers only this field, so its value is the first entry.
            return response.Value.Adresses[0];
        }
    }

    public DeviceAccessFunction<DebugLog.Item[]> ReadLog()
    {
        return new(Worker);

        async Task<Failable<DebugLog.Item[]>> Worker(IDeviceAccess access)
        {
            var response = await execute.ExecuteProtocol((HardwareIdentifier)access.Device,
                                                              api.ReadLogs((HardwareIdentifier)access.Device))((HardwareIdentifier)access.Device, null);

            if (response.Failed)
            {
                return response.Exception;
            }

            return DebugLog.DeserilizeLog(response);
        }
    }
}
