/*
 * Records how many entries a parameter list reports for each data kind. The GPS memory counter and
 * the ACC data block count, when TrySetFrom supplies them, are stored as ints keyed by
 * VASDataType. Available is true if either was found.
 */
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.Parameters;
using NorleRo.Classes;

namespace LanmeDex.DeviceConfiguration
{
    public class AvailableDeviceDataContent
    {
        public bool Available => Result.Count > 0;
        public Dictionary<VASDataType, int> Result { get; } = new();
        public AvailableDeviceDataContent(ParameterList list)
        {
            Action<VASDataType, ByteArray> set = (VASDataType dataType, ByteArray value) => Result.Add(dataType, value.ToInt());

            list.TrySetFrom(ParameterDefinitions.GPS._03_MEMORY_COUNTER, value => set(VASDataType.GPS, value));

            list.TrySetFrom(ParameterDefinitions.MOR_HIB_ACT._15_ACC_DataBlocks, value => set(VASDataType.ACC, value));
        }
    }
}
