using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;

namespace LanmeDex.DataModel;

public class DM_SatChannel : ISerilizableOld<DM_SatChannel>, IMustHaveDefaultConstructor
{
    /// <summary>
    /// "Implementation defined. Currently 6bit value." {VAS-MISSION}
    /// </summary>
    [BitField(0, 7)]
    public byte channel;
    /// <summary>
    /// "SIGNAL STRENGTH (posible 7 lvls)" {VAS-MISSION}
    /// </summary>
    [BitField(1, 3)]
    public byte strength;

    public IDataSerializer<DM_SatChannel> DataSerializer => new BitFieldAttributSerializer<DM_SatChannel>();
}
