/*
 * Reads data pages from a device through the driver API and passes each read through the inherited
 * invoke, so every read is published as a DeviceAccess and its byte result is returned. The two
 * public overloads differ only in where the page range comes from and in the context text used for
 * logging.
 */
using System.Threading.Tasks;
using IxdaVel.Types;

using DallaDex.Data;


using NorleRo.Classes;

using LanmeDex;

using IxdaVel;

namespace DallaDex.Communication
{
    public class DataComm : DeviceComm, IDataComm
    {
        public Task<Failable<ByteArray>> ReadData(DRANOVEXDevice device, VASDataType dataType, int startSector, int amountSectors)
        {
            var context = $"Reading page {startSector} ({dataType})";
            var result = api.ReadData(device.HardwareID, dataType, startSector, amountSectors);

            return invoke(result, device, context);
        }

        public Task<Failable<ByteArray>> ReadData(DRANOVEXDevice device, DataRequestToken token)
        {
            // A token that implements IHasName is described by its Name; otherwise, e.g. an
            // unnamed token of 4 pages gives "Reading [<type> data, 4 pages]".
            var context = token is NorleRo.Interfaces.IHasName name ? name.Name : $"{token.DataType} data, {token.AmountPages} pages";
            var result = api.ReadData(device.HardwareID, token.DataType, token.PageNumber, token.AmountPages);

            return invoke(result, device,$"Reading [{context}]");

        }

        private Task<Failable<ByteArray>> readData(DRANOVEXDevice device, DataRequestToken token)
        {
            var context = $"Reading page {token.PageNumber} ({token.DataType})";
            var result = api.ReadData(device.HardwareID, token.DataType, token.PageNumber, token.AmountPages);

            return invoke(result, device, context);
        }
    }
}
