using IxdaVel.Types;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;


namespace LanmeDex.Data;

using static LanmeDex.Parameters.ParameterTable;

/// <summary>
/// Union Deconstruction 
/// <para/> #1 Decide how many pages are necessaray for data 
/// <para/> #2 Create a mapping with their parameter for reading the correct slices  
/// </summary>
[System.Diagnostics.DebuggerDisplay("{Parameter.Name} {Type}")]
public record PageAmountParameter(VASDataType Type, Parameter Parameter, IDataContent.unit Unit) : IEntry
{
    /// <summary>
    /// Contains various pre-definitions how data slices can be read by converting arrays into Parameters
    /// as well as the unit needed for that
    /// </summary>
    private static factory definitions(VASDataType type) => type switch
    {
        VASDataType.GPS                     => Fix(GPS._03_GPS),
        VASDataType.Proximity      => Pages(UHF_RECEIVER_EXTERNAL_SENSOR._0A_Proximity),
        VASDataType.Separation     => Sectors(UHF_RECEIVER_EXTERNAL_SENSOR._20_Separation_Receiver),
        VASDataType.MIT            => Sectors(UHF_RECEIVER_EXTERNAL_SENSOR._1E_MIT_Receiver),
        VASDataType.DebugLog              =>  OneOf(
                                                    Pages(CAMERA_CONTROL._6C_Data_Pages_Cnt_),
                                                    Pages(SYSTEM._35_Debug_Log)
        ),
        VASDataType.MAG   => Sectors(MAGNETOMETER._02_Magnetometer),
        VASDataType.VIT            => Sectors(UHF_RECEIVER_EXTERNAL_SENSOR._1F_VIT_Receiver),
        VASDataType.Temperature             => Pages(TEMP_ACT._04_Temp__Act__Data_Count),
        VASDataType.Activity                => Pages(MOR_HIB_ACT._28_Activity),
        VASDataType.ExternalSensor               => OneOf(Pages(DOSIMETER._02_Data_Count)),
        VASDataType.CSQ         => OneOf( 
                                                    Pages(GLOBALSTAR._07_Globalstar_CSQ),
                                                    Pages(IRIDIUM._03_Iridium_CSQ),
                                                    Pages(GSM._06_GSM_CSQ),
                                                    Pages(NBIOT._14_IoT_CSQ)
        ),
        VASDataType.ACC           => Sectors(MOR_HIB_ACT._15_Acceleration),
        _                                   => EMPTY
    }; 

    /// <summary>
    /// Collects multiple pre-definitions and flattens them into a single list
    /// </summary>
    public static IEnumerable<PageAmountParameter> GetDeviceRequests(params VASDataType[] types)
    {
        // Each type expands to zero or more entries, joined in request order. Unknown types add
        // nothing, and a repeated type adds its entries again.
        return (from type in types 
                select definitions(type).Invoke(type)
        ).Flatten();
    }

    /// <summary>
    /// GPS storage is counted in fixes, Sectors types in blocks and Pages types in pages.
    /// </summary>
    private static factory Fix(Parameter param) => @set(IDataContent.unit.Fixes, param); 
    private static factory Sectors(Parameter param) => @set(IDataContent.unit.Blocks, param); 
    private static factory Pages(Parameter param) => @set(IDataContent.unit.Pages, param);
    /// <summary>
    /// Every listed factory runs and all results are kept, so DebugLog yields two entries and
    /// CSQ four, each tagged with the same data type.
    /// </summary>
    private static factory OneOf(params factory[] various) => data => [.. various.Select(v => v(data)).Flatten()];

    /// <summary>
    /// The entry records the requested type, so one parameter can appear under several data types.
    /// </summary>
    private static factory @set(IDataContent.unit unit, Parameter parameter) 
        => data => [new(data, parameter, unit)];

    /// <summary>
    /// Factory that yields no definitions
    /// </summary>
    private static factory EMPTY = _ => []; 

    /// <summary>
    /// Define union which decides how many pages and how to read them
    /// </summary>
    private delegate PageAmountParameter[] factory(VASDataType type); 

    /// <summary>
    /// ID and Name come from the wrapped parameter, so two entries sharing a parameter report the
    /// same identity.
    /// </summary>
    public int ID => Parameter.ID; 

    public string Name => Parameter.Name;
}
