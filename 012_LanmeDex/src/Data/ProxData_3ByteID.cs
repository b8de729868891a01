/*
 * Exposes one 3-byte-ID proximity record as typed properties that read the raw fields of pageField
 * on every access. Only the mortality state can be written back.
 */
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Formatters;
using NorleRo.SystemClassExtensions;

namespace LanmeDex.Data;

public class ProxData_3ByteID : DRANOVEXData<ProxPageData_3ByteID>
{
    [Display("Proximity Receive Time", "", "UTC time")]
    public DateTime Time => Date.FromSeconds(pageField.proximity_receive_time);

    [Display("Tag ID", "", "Received Collar ID / Tag ID")]
    public int TAG_Id => BitMask.DownTo(23, pageField.tag_id); //from bit 23 downto 0

    /// <summary>
    /// The cast reinterprets the stored byte as signed, so 0xC4 (196) reads as -60.
    /// </summary>
    [Display("RSSI Value", "", "Signal strength of received collar/id tag ID in dB")]
    public sbyte RssiValue => (sbyte) pageField.rssi_value;

    [Display("Mortality State", "", "Mortality state flag of received collar/id tag ")]
    public MortalityState MortalityState
    {
        get => (MortalityState) pageField.tag_mortality_state;
        set => pageField.tag_mortality_state = (byte) value;
    }
}
