/*
 * Reads a device's software identity. It requests the firmware version, PCB type, production
 * number and device ID parameters and builds a SoftwareIdentifier from them. If the identifier is
 * not valid, it reads the telemetry parameter set and tries again. The request is created once and
 * shared, while each builder instance has its own ParameterReadAccess.
 */
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.Configuration.DeviceBuilders;

public class SoftwareIdentifierBuilder : ConfigBuilder<SoftwareIdentifier>
{

    private ParameterReadAccess parameter = new ParameterReadAccess();

    /// <summary>
    /// Set once in the static constructor, before any instance or static member is used.
    /// </summary>
    public static ParameterDeviceRequest Identification { get; }

    static SoftwareIdentifierBuilder()
    {
        ParameterDeviceRequest request = new ParameterDeviceRequest(false);

        request.Add(ParameterTable.SYSTEM._08_Firmware_Version);
        request.Add(ParameterTable.SYSTEM._03_PCB_Type);
        request.Add(ParameterTable.SYSTEM._01_Production_Number);
        request.Add(ParameterTable.SYSTEM._04_Device_ID);

        Identification = request.Named("Identification Parameter");
    }


    protected override async Task<Failable<SoftwareIdentifier>> Build(IDeviceAccess access)
    {
        //Read New
        ParameterDeviceRequest request = Identification;

        // A failed read ends the build at once, without trying the telemetry fallback.
        var work = await parameter.Read(request).InvokeTraced(access, "Build", "parameter.Read(request)");

        if (work.Failed)
        { return work.Exception; }

        var result = FromParameter(work);

        if (result.Success)
        { return result; }

        // The fallback runs only when the first read succeeded but gave an invalid identifier. Its
        // outcome is returned whether it is valid or not.
        var old = parameter.Read(ParameterList.Telemetry);
        var oldresult = await old.InvokeTraced(access, "Build", "parameter.Read(ParameterList.Telemetry)");

        return FromParameter(oldresult);
    }


    /// <summary>
    /// Wraps the parameters in a SoftwareIdentifier and returns a DeviceBuilderException unless
    /// IsValid holds.
    /// </summary>
    public Failable<SoftwareIdentifier> FromParameter(ParameterList telemetry)
    {
        SoftwareIdentifier id = new SoftwareIdentifier(telemetry);

        return id.IsValid
            ? id
            : new DeviceBuilderException("Software Identifer undefined");
    }
}
