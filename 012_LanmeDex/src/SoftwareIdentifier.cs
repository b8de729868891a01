/*
 * Holds what a device reports about itself: its ID, firmware version and PCB type. The values are
 * set directly or read from a parameter list that came from the device.
 */
using System.Diagnostics.CodeAnalysis;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using static LanmeDex.Types.ParamType;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Types;


namespace LanmeDex;

public class SoftwareIdentifier
{
    /// <summary>
    /// It is valid only when the PCB device type is defined and the ID is nonzero.
    /// </summary>
    public bool IsValid => PCB.DeviceType.IsDefined() && DeviceID != 0;

    public uint DeviceID { get; set; }
    public VersionNumber FirmwareVersion { get; } = new VersionNumber();
    public PCBType PCB { get; set; } = new PCBType();

    public SoftwareIdentifier(uint DeviceID)
    {
        this.DeviceID = DeviceID;
    }
    public SoftwareIdentifier()
    {
    }

    public override string ToString()
    {
        return $"{PCB.DeviceType} {DeviceID}, FW {FirmwareVersion}, PCB: {PCB.Version}";
    }
    
    public SoftwareIdentifier(ParameterList list)
    {
        // Each parameter is optional: a missing firmware version gives an empty VersionNumber, and
        // a missing PCB type or device ID keeps its default.
        this.FirmwareVersion = list.TryGetBytes(ParameterTable.SYSTEM._08_Firmware_Version, out ByteArray versionArray) ? new LanmeDex.Types.ParamType.Version().Decode(versionArray) : new VersionNumber();
        list.TrySetFrom(ParameterTable.SYSTEM._03_PCB_Type, PCB.InitFromArray);
        list.TrySetFrom(ParameterTable.SYSTEM._04_Device_ID,
            (ByteArray arr) => DeviceID = (uint)arr.ToInt());
    }
}
