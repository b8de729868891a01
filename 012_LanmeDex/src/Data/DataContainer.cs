/*
 * Turns raw sector byte arrays into DRANOVEXData records collected in Data. Batch starts a new
 * Data list and cuts each sector into fixed 15-byte slices. BatchAux walks each sector as
 * type-length records and appends the deserialized records of one type to Data. BatchAux only
 * appends, so Data must already hold a list, as Batch leaves it, before BatchAux runs.
 */
using IxdaVel.Types;
using LanmeDex.Serialization;
using NorleRo.Classes;
using MoreLinq;

namespace LanmeDex.Data
{
    public class DataContainer
    {
        private VASDataType DataType;
        private Type DataModel;
        private List<ByteArray> _sectorData;

        public List<DRANOVEXData>? Data { get; private set; }

        public DataContainer() { }

        public DataContainer(List<ByteArray> sectorData)
        {
            _sectorData = sectorData;

        }

        public void Batch<TDataType>() where TDataType : DRANOVEXData
        {
            TDataType d = (TDataType)Activator.CreateInstance(typeof(TDataType));
            int DataSize = 15;
            Data = new List<DRANOVEXData>();
            foreach (var s in _sectorData)
            {
                // Slices shorter than 15 bytes, such as the tail of a 512-byte sector (512 = 34 ×
                // 15 + 2), and slices for which ZeroOrFF holds are dropped.
                s.Batch(DataSize)
                .Where(entry => !ByteArrayLinqExtension.ZeroOrFF(entry.ToArray())
                && entry.Count() == DataSize)
                .ForEach(d =>
                    {
                        TDataType data = (TDataType)Activator.CreateInstance(typeof(TDataType));

                    }
                );
            }
        }

        public void BatchAux<TDataType>(int Type) where TDataType : DRANOVEXData, IDataSerializer<TDataType>
        {
            foreach (var s in _sectorData)
            {

                ByteArray remaining = s.Copy();
                // Each record is a type byte, a size byte and then size payload bytes, so 05 03 AA
                // BB CC is one 5-byte record of type 5. The walk stops once ZeroOrFF holds for the
                // rest or a record would run past the end.
                while (remaining.Length >= 2)
                {
                    if (remaining.ZeroOrFF())
                        break;

                    int recordType = remaining[0];
                    int size = remaining[1];
                    if (remaining.Length >= (2 + size))
                    {
                        byte[] currentData = remaining.ToArray().Take(2 + size).ToArray();
                        remaining = remaining.ToArray().Skip(2 + size).ToArray();
                        if (recordType == Type)
                        {
                            TDataType data = (TDataType)Activator.CreateInstance(typeof(TDataType));
                            Data.Add(data.Deserialize(currentData));
                        }
                    }
                    else
                        break;
                }
            }
        }
    }
}
