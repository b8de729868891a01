/*
 * Factories for DataBatchers that cut a byte array into item-sized chunks, walking through it in
 * pages of 512 bytes by default or 1056 for BLE.
 */
using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Linq;

namespace LanmeDex.DataSerializers;

public static class DataBatchers
{
    public static DataBatcher DefaultBatcher(IDataDeserializer deserializer)
    {
        return ItemBatcher(deserializer.ItemLength, 512);
    }

    public static DataBatcher DefaultBatcher(ByteFieldCtor fieldCtor)
    {
        return ItemBatcher(fieldCtor.ItemLength, 512);
    }

    public static DataBatcher ItemBatcher(int itemLength, int pageSize)
    {
        return new DataBatcher(array => batchArray(array, itemLength, pageSize));
    }

    public static DataBatcher BLEBatcher(int itemLength)
    {
        return ItemBatcher(itemLength, 528 * 2);
    }

    static IEnumerable<ByteArray> batchArray(ByteArray array, int itemLength, int pageSize)
    {
        // Items smaller than a page are cut within each page, so no item spans a page boundary.
        if (itemLength < pageSize)
            foreach (ByteArray page in array.Batch(pageSize, true, true))
                foreach (ByteArray data in page.Batch(itemLength))
                {
                    // Chunks of only 0x00 or only 0xFF count as unwritten space and are skipped.
                    if (data.All00() || data.AllFF()) //spot for empty bytes at end of page
                        continue;
                    yield return data;
                }
        else
            foreach (ByteArray page in array.Batch(itemLength, true))
                yield return page;
    }
}
