using NorleRo.Parsers;
using NorleRo.Types;


namespace NorleRo.Classes
{
    public class ByteArrayTargetConvertables { }

    public class ByteArrayDoubleConvertable : IConvertable<ByteArray, double>
    {
        IntByteArrayConvertable Convertable;
        public Endian Endian { get => Convertable.Endian; init => Convertable = new IntByteArrayConvertable() { Length = 4, Endian = value }; }
        /// <summary>
        /// The inner converter starts little-endian; assigning Endian rebuilds it with the given order.
        /// </summary>
        public ByteArrayDoubleConvertable() => Convertable = new IntByteArrayConvertable() { Length = 4 };
        /// <summary>Source --> Target Type Cast</summary>
        public Cast<ByteArray, double> ToTarget => (ByteArray arr) => System.Convert.ToDouble(Convertable.ToTarget(arr));
        /// <summary>Target --> Source Type Cast</summary>
        public Cast<double, ByteArray> FromTarget => (double val) => Convertable.FromTarget(System.Convert.ToInt32(val));
    }

    public class IntByteArrayConvertable : IConvertable<ByteArray, int>
    {
        /// <summary>
        /// Writing uses Endian with Length bytes; reading uses Endian.
        /// </summary>
        public Cast<int, ByteArray> FromTarget => (int value) => value.ToByteArray(Length, Endian);
        public Cast<ByteArray, int> ToTarget => (ByteArray value) => value.ToInt(Endian);

        public Endian Endian { get; init; } = Endian.Little;
        public int Length { get; init; } = 4;
    }
}
