/*
 * Base for decoding a byte array of fixed-length collar records. Deserialize slices the array into
 * ElementLength-sized batches and passes each to the subclass's deserializeItem; findType maps a
 * numeric type code to a device type, or to UNDEFINED when it is unknown.
 */
using System.Collections.Generic;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public abstract class CollarListBuilderBase
{

    public abstract int ElementLength { get; }

    #region Factory
    public IEnumerable<IDeviceIdentifier> Deserialize(ByteArray array)
      => array.Batch(ElementLength, true)
              .Select(deserializeItem);
    #endregion

    #region Helpers
    protected abstract IDeviceIdentifier deserializeItem(ByteArray data);


    protected DRANOVEXDeviceType findType(int value)
        => DeviceTypeQuery.TryFindType(value, out DRANOVEXDeviceType type)
            ? type
            : DRANOVEXDeviceType.UNDEFINED;
    #endregion
}
