/*
 * Describes pages of raw data. IPage and SimplePage carry a page number and page count for a
 * request. DataPage holds the bytes read, together with a timestamp and an emptiness flag.
 * DRANOVEXDeviceData adds the data type, the owning device and a deserializer, and counts pages
 * from the byte length.
 */
using System.Diagnostics;
using IxdaVel.Types;
using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Data
{
    public interface IPage
    {
        int PageNumber { get; }
        int AmountPages { get; }

        public static IPage Create(int pageNumber, int amount = 1)
            => new SimplePage { AmountPages = amount, PageNumber = pageNumber };
    }

    public class SimplePage : IPage
    {
        public int PageNumber  { get; init; }
        public int AmountPages { get; init; } = 1;
    }

    public class DataPage : IHasTimestamp
    {
        public ByteArray Data      { get; }
        public int       AmountPages { get; init; } = 1;

        public DateTime TimeStamp { get; init; } = DateTime.Now;
        
        public DataPage(int pageNumber, ByteArray data)
        {
            PageNumber   = pageNumber;
            this.Data    = data;
            // IsEmpty is computed once here, from AllFF on the data passed in.
            this.IsEmpty = data.AllFF();
        }

        public DataPage(IPage request, ByteArray data)
            : this(request.PageNumber, data)
        => AmountPages       = request.AmountPages;

        public bool IsEmpty { get; }

        public int PageNumber { get; init; }
    }

    [DebuggerDisplay("{debuggerDisplay}")]
    public class DRANOVEXDeviceData : DataPage
    {
        public VASDataType       DataType     { get; init; }
        public DRANOVEXDevice         Owner        { get; init; } = DRANOVEXDevice.UNDEFINED;

        public IDataDeserializer Deserializer { get; }
        private string debuggerDisplay        => $"{Owner} {DataType} data";

        public static DRANOVEXDeviceData Empty { get; } =
            new DRANOVEXDeviceData(1, VASDataType.NULL, IDataDeserializer.Empty, new ByteArray());

        public DRANOVEXDeviceData(int pageNumber, VASDataType type, IDataDeserializer deserializer, ByteArray data)
            : base(pageNumber, data)
        {
            // This is integer division by a 512-byte page: 1024 bytes give 2 and 1500 bytes also
            // give 2. Empty, which has no bytes, gets 0.
            AmountPages     = data.Length / 512;
            Deserializer      = deserializer;
            DataType          = type;
        }
    }
}
