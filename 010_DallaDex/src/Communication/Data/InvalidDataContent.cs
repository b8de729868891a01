/*
 * Containers for data content: DeviceDataContent maps data types to content for an owner that
 * starts as UNDEFINED. InvalidDataContent records the error for a type that could not be resolved.
 */
using IxdaVel.Types;
using LanmeDex.Data;

namespace DallaDex.Communication.Data;
public class DeviceDataContent : Dictionary<VASDataType, IDataContent>
{
    public NorleRo.Types.HardwareIdentifier Owner { get; set; } = LanmeDex.DRANOVEXDevice.UNDEFINED;
}
public class InvalidDataContent : IDataContent
{      
    public required VASDataType DataType { get; init; }
    public required Exception Error { get; init; }    
    public IDataContent.unit Unit => IDataContent.Empty.Unit;
    public int Value { get; }
    public IPageAlignment Alignment => IDataContent.Empty.Alignment;
}
