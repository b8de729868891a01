/*
 * Bit-packed payload model with two temperature readings, n0 and n1, whose placement is given by
 * BitField attributes.
 */
using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;

namespace LanmeDex.Models;

public class DM_VITPayloadT2 : IMustHaveDefaultConstructor, ISerilizableOld<DM_VITPayloadT2>
{
    /// <summary>
    /// payload_vitals_t2t.temperature_n0
    /// </summary>
    [BitField(0, 12)]
    public int temperature_n0;
    /// <summary>
    /// payload_vitals_t2.temperature_n1
    /// </summary>
    [BitField(1, 12)]
    public int temperature_n1;

    /// <summary>
    /// Each access returns a new bit-field serializer for this type.
    /// </summary>
    public IDataSerializer<DM_VITPayloadT2> DataSerializer => new BitFieldAttributSerializer<DM_VITPayloadT2>();
}
