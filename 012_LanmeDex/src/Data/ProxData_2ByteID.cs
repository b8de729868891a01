using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.SystemClassExtensions;

namespace LanmeDex.Data;

/// <summary>
/// Typed view over one 2-byte-ID proximity record; every property reads from or writes to the raw
/// fields in pageField.
/// </summary>
public class ProxData_2ByteID : DRANOVEXData<ProxPageData_2ByteID>
{
    [Display("Proximity Receive Time", "", "UTC time")]
    public DateTime Time => Date.FromSeconds(pageField.proximity_receive_time);

    [Display("Tag ID", "", "Received Collar ID / Tag ID")]
    public int TAG_Id => BitMask.DownTo(15, pageField.tag_id); //from bit 15 downto 0

    [Display("RSSI Value", "", "Signal strength of received collar/id tag ID in dB")]
    public sbyte RssiValue => (sbyte) pageField.rssi_value;

    [Display("Mortality State", "", "Mortality state flag of received collar/id tag ")]
    public MortalityState MortalityState
    {
        get=>(MortalityState) pageField.tag_mortality_state;
        set=>pageField.tag_mortality_state = (byte) value;
    }
}
