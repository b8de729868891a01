/*
 * Reads and writes parameter lists through the communication API. A read serializes the requested
 * list, and the raw bytes the device returns are parsed into a new list of the same user or
 * factory kind. A write serializes the list as a ParameterWriteList. After a successful write that
 * includes the SYSTEM._04_CollarID parameter, the device is removed from DeviceRegistration.
 */
using System.Threading.Tasks;
using static DallaDex.FileIO.Services;
using IxdaVel.Communication;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Linq;

namespace DallaDex.Communication;

/// <summary>
///     Used to read and write a parameterlist on the device
/// </summary>
public sealed class ParameterComm : DeviceComm, IParameterComm
{
    public async Task<Failable<ParameterList>> Read(DRANOVEXDevice device, ParameterList list)
    {
        var rawResult = await ReadRawResult(device, list);
        if (rawResult.Failed) return rawResult.Exception;

        // The returned list is built only from the device bytes; the request contributes just its
        // user or factory flag.
        return convertToParameterList(list, rawResult.Value);
    }

    public Task<Failable<ByteArray>> ReadRawResult(DRANOVEXDevice device, ParameterList list)
    {
        var info = $"Reading {list.Name} from {device}";
        var access = api.ReadParameter(device.HardwareID, list.Serialize());
        return invoke(access, device, info);
    }

    public async Task<Failable> Write(DRANOVEXDevice device, ParameterList list)
    {
        var info = $"Writing {list.Name} to {device}";

        // A list that is already a ParameterWriteList is serialized as is; any other list is
        // wrapped first.
        if (list is not ParameterWriteList writeList) writeList = new(list);

        var access = api.WriteParameter(device.HardwareID, writeList.Serialize());
        // no value is returned when writing so no need for string conversion
        var result = await invoke(access, device, info);
        if (result.Failed) return result.Exception;

        // Failed writes return above, so the registration is removed only after a successful
        // write.
        if (list.Contains(p => p.ID == ParameterDefinitions.SYSTEM._04_CollarID.ID))
        {
            DeviceRegistration.RemoveDevice(device);
        }

        return result;
    }

    private ParameterList convertToParameterList(ParameterList list, byte[] bytes) => new ParameterList(bytes, list.IsUserParameter);
}
