using NorleRo.Classes;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;

namespace IxdaVel.Communication
{
    public interface IHasDataProtocols : IHasProtocols
    {
        /// <summary>
        /// The output callback gets the data that is read.
        /// </summary>
        Protocol ReadData(VASDataType dataType, int startSector, int amountSectors, Action<ByteArray> forwardOutput);

        /// <summary>
        /// The form the endpoints call: what the protocol forwards becomes its output.
        /// </summary>
        ReadProtocol ReadData(VASDataType dataType, int startSector, int amountSectors)
        {
            var output = new ByteArray();
            return ReadData(dataType, startSector, amountSectors, data => output = data).SetOutput(() => output);
        }
    }
}
