/*
 * Converts device parameter values between raw bytes, a typed intermediate value and display or
 * input text. Each nested class derives from a number, double, object, plain or not-implemented
 * serializer base and overrides Decode/Encode for bytes, Parse for text input and ToString for
 * display. Numeric types mostly set a byte length and signedness in the base constructor and a
 * Factor pair that scales or offsets the stored value. Several serializers compose others:
 * CardSize joins a DateAndTime and a 4-byte number, PCB joins a Version and a DeviceType, Version
 * prefixes an optional DateOnly, and DateAndTime hands 3-byte input to DateOnly.
 */
using LanmeDex.Parameters;
using LanmeDex.Parameters.Parsers;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.EnumHelpers;
using NorleRo.Parsers;
using NorleRo.Generics;
using static NorleRo.Classes.ToByteArraySerializers;
using static NorleRo.Classes.FromByteArrayDeserializers;
using static NorleRo.Parsers.CompositeParser;
using static NorleRo.Parsers.BaseTypeParser;
using static NorleRo.Parsers.Tokenizer;
using static NorleRo.Generics.IOptionalExtensions;
using static NorleRo.Classes.ValidationExtension;
using LanmeDex.DataTypes;
using NorleRo.Types;
using static System.String;
using NorleRo.Formating;



namespace LanmeDex.Types ;

public static class ParamType {

    public class IP : ParameterNumberSerializer {
        /// <summary>
        /// Unsigned, four bytes.
        /// </summary>
        public IP() : base(false,4) {

        }

        /// <summary>
        /// Reads the dotted parts as the bytes in the order given, as Encode writes them back.
        /// </summary>
        public override ParseResult<int> Parse(string input) {
            ParseResult<List<int>> parts = IntArrayParser(".-","[]{}()")(input);
            // The parser's own message is discarded; a failure reports the whole input instead,
            // via the implicit string-to-failed-result conversion used throughout.
            if (parts.Failed(out string msg)) {
                return input + " not an IP Address";
            }
            // Each part is cast to a byte, and the bytes are combined using this serializer's
            // Endian.
            return map(parts.Value).ToInt(Endian);
        }

        public override string ToString(int intermediate) => Join(".", Encode(intermediate).Select(b => $"{b}"));

        private ByteArray map(List<int> list) {
            // The byte cast keeps only the low eight bits in the default unchecked context, so a
            // part of 256 becomes 0.
            return list.Select(i=>(byte)i).ToByteArray();
        }
    }

    public class IDList : NotImplementedSerializer {
    }

    public class FreqBand : NotImplementedSerializer {

    }

    public class Bit8array : NotImplementedSerializer {

    }


    public class BeepPattern : NotImplementedSerializer {
        /// <summary>
        /// Defaults to an 8-byte pattern.
        /// </summary>
        public BeepPattern() : this(8) {

        }

        public BeepPattern(int length) : base(length){

        }
    }




    public class DayTime : Timespan {
        /// <summary>
        /// Treats the span as a time of day by adding it to DateTime's default midnight; spans of a
        /// day or more wrap, so 25 hours shows "01:00:00".
        /// </summary>
        public override string ToString(TimeSpan value) {
            DateTime t = default(DateTime);
            t = t.AddSeconds(value.TotalSeconds);
            return t.ToString("HH:mm:ss");
        }
    }

    public class Timespan : ParameterObjectSerializer<TimeSpan> {
        /// <summary>
        /// Expression-bodied, so each access builds a new Lazy and a new signed serializer using
        /// the current Length.
        /// </summary>
        private System.Lazy<ParameterNumberSerializer> _numbers => new(new ParameterNumberSerializer(isSinged:true, length:this.Length));

        public ParameterNumberSerializer NumberSerializer => _numbers.Value;

        public override TimeSpan Decode(ByteArray source) {
            return TimeSpan.FromSeconds(NumberSerializer.Decode(source));
        }

        public override ByteArray Encode(TimeSpan target) {
           // The int cast drops fractional seconds, so 90.7 s is stored as 90.
           return NumberSerializer.Encode((int)target.TotalSeconds);
        }

        public override ParseResult<TimeSpan> Parse(string input) {
            // Text input is not accepted for this type; Parse always fails with this message.
            return "parsing not implemented";
        }
    }

    public class DateAndTime : ParameterObjectSerializer<DateTime> {
        public override ByteArray Encode(DateTime input) {
            // Stored as unsigned seconds since 2000-01-01, written little endian.
            return totalSeconds(input).ToByteArray(Endian.Little);
        }

        public override DateTime Decode(ByteArray input) {
            // Three-byte input is a date without time and is decoded by the shared DateOnly
            // serializer.
            if (input.Length == 3) {
                return dateOnlySerializer.Decode(input);
            }
            DateTime t = Millenium;
            // Seconds since 2000-01-01, little endian like the other parameter numbers; read as
            // unsigned so values above int.MaxValue still move forward in time.
            uint val = (uint)input.ToInt(Endian.Little);
            t = t.AddSeconds(val);
            return t;
        }

        DateTime Millenium = new DateTime(2000,1,1);
        /// <summary>
        /// Static, so one DateOnly instance is shared by every DateAndTime.
        /// </summary>
        static DateOnly dateOnlySerializer = new();

        private uint totalSeconds(DateTime input) => (uint)(input - Millenium).TotalSeconds;

        public override string ToString(DateTime intermediate) {
            // The hint is true only when the seconds component is nonzero: 12:30:05 gives true and
            // 12:30:00 gives false.
            var onlyDateHint = (intermediate.Second > 0);
            return intermediate.FriendlyDateAndTime(onlyDateHint);
        }

        public override ParseResult<DateTime> Parse(string input) {
            // DateTime.TryParse uses the current culture's date formats.
            if (!DateTime.TryParse(input, out DateTime value)) {
                return "Error validating date " + input;
            }
            else {
                return value;
            }
        }
    }

    public class DateOnly : ParameterObjectSerializer<DateTime> {
        /// <summary>
        /// Three bytes: year minus 2000, month and day, so 2023-05-17 becomes 23, 5, 17; years
        /// outside 2000 to 2255 wrap in the byte cast.
        /// </summary>
        public static new ByteArray ToBytes(DateTime date) {
            return ByteArray.Create(
                (byte)(date.Year - 2000),
                (byte)date.Month,
                (byte)date.Day
            );
        }

        public override int Length { get; set; } = 3;
        public override ByteArray Encode(DateTime input) {
            return DateOnly.ToBytes(input);
        }

        public override DateTime Decode(ByteArray input) {
            int year = input[0] + 2000;
            try {
                // Impossible combinations such as month 13 or day 0 make the constructor throw,
                // and the catch returns default(DateTime), 0001-01-01.
                return new DateTime(year, input[1],input[2]);
            }
            catch {
                return default(DateTime);
            }
        }

        public override string ToString(DateTime intermediate) {
            return intermediate.ToString("dd.MM.yyyy");
        }

        public override ParseResult<DateTime> Parse(string input) {
            if (!DateTime.TryParse(input, out DateTime value)) {
                return "Error validating date " + input;
            }
            else {
                return value;
            }
        }
    } 
    
    public class RelativeTime : ParameterObjectSerializer<TimeSpan> {
        /// <summary>
        /// Text is parsed by the library's TimeParser.
        /// </summary>
        public override ParseResult<TimeSpan> Parse(string input) => TimeParser(input);

        public override TimeSpan Decode(ByteArray array) {
            return TimeSpan.FromSeconds(numberSerializer.Decode(array));
        }

        public override ByteArray Encode(TimeSpan intermediate) {
            return numberSerializer.Encode((int)intermediate.TotalSeconds);
        }

        public override string ToString(TimeSpan intermediate) {
            return intermediate.Friendly24String();
        }

        public override int Length { get; set; } = 4;

        /// <summary>
        /// A signed 4-byte number of seconds, used through its intermediate byte-to-int converter.
        /// </summary>
        IConvertable<ByteArray,int> numberSerializer = new ParameterNumberSerializer(isSinged:true,length:4).Intermediate;
    }

    public class TimeZone : NotImplementedSerializer {
        const int MinuteFactor = 15;

        /// <summary>
        /// Defaults to a one-byte field.
        /// </summary>
        public TimeZone() : this(1) {

        }

        public TimeZone(int length) : base(length){

        }
    }


    public class MemoryBlock : ParameterNumberSerializer {
        public int BlockSize { get; init; }  = 1;
        /// <summary>
        /// Unsigned, four bytes; Encode and Decode use Length and Endian directly.
        /// </summary>
        public MemoryBlock() : base(false,4) {

        }

        public override ByteArray Encode(int target) {
            return target.ToByteArray(Length,Endian);
        }

        public override int Decode(ByteArray source) {
            return source.ToInt(Endian);
        }

        public override string ToString(int blockAmount) {
            // The byte figure is the block count times BlockSize, so 10 blocks with BlockSize 512
            // show 5120 KByte.
            return $"{blockAmount} blocks ({Friendly.ThousandSeperator(blockAmount * BlockSize)} KByte)";
        }
    }

    public class CardSize : ParameterObjectSerializer<SDCardSize> {
        DateAndTime dateSerializer = new();
        ParameterNumberSerializer sizeSerializer = new(false,4);
        public override int Length { get; set; } = 8;

        /// <summary>
        /// First four bytes are a DateAndTime timestamp, the last four an unsigned size.
        /// </summary>
        public override SDCardSize Decode(ByteArray array) {
            var left = array.Take(4);
            var right = array.Skip(4);

            DateTime dat = dateSerializer.Intermediate.Decode(left);
            int size = sizeSerializer.Intermediate.Decode(right);
            // The decoded int is cast to uint, keeping its bit pattern, so sizes above
            // int.MaxValue come back unchanged.
            return new SDCardSize(dat,(uint)size);
        }

        public override ParseResult<SDCardSize> Parse(string input) {
            return "Not Supported";
        }

        public override ByteArray Encode(SDCardSize sd) {
            ByteArray left = dateSerializer.Intermediate.Encode(sd.TimeStamp);
            // The reverse of Decode: the uint is cast to int so the 4-byte number serializer
            // writes its bit pattern.
            ByteArray right = sizeSerializer.Intermediate.Encode((int)sd.Value);

            return left.Concat( right);
        }
    }

    

    public class DeviceType : ParameterObjectSerializer<NorleRo.Types.DRANOVEXDeviceType> {
        public override int Length { get; set; } = 2;
        public override ParseResult<DRANOVEXDeviceType> Parse(string input) {
            // Every input gives UNDEFINED; device types are never parsed from text.
            return DRANOVEXDeviceType.UNDEFINED;
        }
        public override DRANOVEXDeviceType Decode(ByteArray array) {
            // Fewer than two bytes cannot hold a type code.
            if (array.Length < 2) {
                return DRANOVEXDeviceType.UNDEFINED;
            }
            // The two bytes are swapped before combining, so the second byte becomes the high
            // byte; codes not in the enum give UNDEFINED.
            var arr = array.Take(2).Edit().Reverse();
            var val = arr[0] << 8 | arr[1];
            if (Enums.IsDefined<NorleRo.Types.DRANOVEXDeviceType>(val)) {
                return (DRANOVEXDeviceType) val;
            }
            else {
                return DRANOVEXDeviceType.UNDEFINED;
            }
        }

        public override ByteArray Encode(DRANOVEXDeviceType intermediate) {
            // Writes JustType first and JustClass second; Decode treats the second byte as the
            // high byte of the code.
            return ByteArray.Create(
                intermediate.JustType(),
                intermediate.JustClass()
            );
            
        }
    }

    public class PCB : ParameterObjectSerializer<PCBType> {
        Version versionParser2 = new Version(2);
        Version versionParser3 = new Version(3);
        /// <summary>
        /// Device type is always two bytes inside the PCB value.
        /// </summary>
        DeviceType typeParser = new() {Length=2};
        public override int Length { get; set; } = 6;

        /// <summary>
        /// Only the version after the last separator is read; the device type is always UNDEFINED.
        /// </summary>
        public override ParseResult<PCBType> Parse(string input) {
            // With no separator the whole input is the last token, so "1.4" and "x,1.4" both parse
            // version 1.4.
            var last = Tokenize(input, ",;-").LastOrDefault();
            var verparse = versionParser2.Parse(last);
            if (verparse.Failed(out string msg)) {
                return msg;
            }
            return new PCBType(DRANOVEXDeviceType.UNDEFINED,verparse.Value);
        }

        public override PCBType Decode(ByteArray array) {
            // Only Length 5 selects the 3-byte version; 4, the default 6 and any other length use
            // the 2-byte version.
            var verVal = Length switch {
                4 => versionParser2,
                5 => versionParser3,
                _ => versionParser2
            };

            var ver = verVal.Intermediate.Decode(array.Slice(0,verVal.Length));
            // Everything after the version bytes goes to DeviceType, which reads only the first
            // two, so with a 6-byte value bytes 2 and 3 hold the type.
            var dev = typeParser.Decode(array.SliceTo(verVal.Length,array.Length-1));
            return new PCBType(dev,ver);
        }

        public override ByteArray Encode(PCBType intermediate) {
            var verVal = Length switch {
                4 => versionParser2,
                5 => versionParser3,
                _ => versionParser2
            };
            ByteArray verbytes = verVal.Encode(intermediate.Version);
            ByteArray typbytes = typeParser.Encode(intermediate.DeviceType);
            // Version bytes then type bytes, so the default Length 6 yields 2 + 2 = 4 bytes.
            return ByteArray.Concat(verbytes,typbytes);
        }
    }
    
    public class Text : ParameterSerializerBase {
        public override string Name => "Text";        
        public override int Length { get; set; }
        public Text() {

        }

        public Text(int length) {
            Length = length;
        }

        private const byte WHITESPACE = 32;

        public override string Deserialize(ByteArray input) {
            return input.ToAnsiString(true);
        }
        public override ParseResult<ByteArray> Serialize(string input) {
            // Encoding.ASCII turns each non-ASCII character into '?'.
            ByteArray bytes = (ByteArray)System.Text.Encoding.ASCII.GetBytes(input);
            if (bytes.Length > Length) {
                return "Input does not fit Parameter length";
            }
            else{
                // Shorter input is padded with spaces up to Length: with Length 5, "ab" becomes 61
                // 62 20 20 20.
                return bytes.Edit().SetLength(Length,WHITESPACE).ToByteArray();
            }
        }

        /// <summary>
        /// Round-trips the bytes through Deserialize and Serialize and fails unless the re-encoded
        /// bytes match exactly.
        /// </summary>
        internal override Validation _testInput(ByteArray input) {
            #pragma warning disable CS8600
            // input will not be null because input len > 0 is a requirement
            string str = Deserialize(input);
            #pragma warning restore CS8600
            var result = Serialize(str);
            if (result.Failed(out string msg)) {
                return msg;
            }
            var equal = input.SequenceEqual(result.Value!);
            if (!equal) {
                return $"{input} != {result.Value}";
            }
            return true;
        }
    }

    public class SignalStrength : ParameterNumberSerializer {
        public override string Unit {get;set;} = "dBm";

        /// <summary>
        /// Range is in the unit above, -10 to 15 dBm.
        /// </summary>
        public override ValRange<int> Range {get;set;} = new(-10,15);
        /// <summary>
        /// Signed one-byte field; the Factor pair offsets stored and shown values by 128.
        /// </summary>
        public SignalStrength() : base(true,1) {
            Factor = new ValueCoding<int>(
                (int value) => value - 128,
                (int value) => value + 128
            );
        }

        public override string ToString(int intermediate) {
            return $"{intermediate} {Unit}";
        }
    }

    public class PowerAmplifier : ParameterDoubleSerializer {
        public override string Unit => "mV";
        public ValRange<double> Range {get;set;} = new(0.001, 3.9);
        public override Validator<double>? RangeCheck {get;set;}
        public PowerAmplifier() {
            
            // The lambda reads Range when it runs, so a Range set after construction is still
            // applied.
            RangeCheck = new((double v)=>Range.InRange(v));
            Factor = new ValueCoding<double>(
                (double value) => {
                    // Scaling by 1000 between the two forms, so 1.5 and 1500 correspond.
                    return value / 1000.0;
                },
                (double value) => {
                    return value * 1000.0;
                }
            );
        }

        public override ParseResult<ByteArray> Serialize(string input) {
            return base.Serialize(input);
        }

        public override string ToString(double intermediate) {
            return intermediate.ToString("n3") + " " + Unit;
        }
    }

    public class Frequency : ParameterDoubleSerializer {
        public override string Unit => "Mhz";
        public Frequency(ValRange<double> range) {
            // The given range is captured, so later changes to the caller's object are not seen;
            // the default is 100 to 1000.
            RangeCheck = new((double r)=> range.InRange(r));
            Factor = new ValueCoding<double>(
                (double value) => value / 1000_000.0,
                (double value) => value * 1000_000.0
            );
        }
        public Frequency() : this(new(100,1000)) {
            
        }
        public override string ToString(double intermediate) {
            return intermediate.ToString("n3") + " Mhz";
        }
    }

    public class Capacity : ParameterNumberSerializer {
        /// <summary>
        /// This field hides the inherited Factor; only ToString reads it, so 1234 shows as "12.34".
        /// </summary>
        public double Factor = 100.0;
        public Capacity() : this(length:1) {
            
        }
        public Capacity(int length) : base(false,length) {
            
        }

        public override string ToString(int intermediate) {
            return (intermediate/Factor).ToString("n2");
        }
    }

    public class Temperature : ParameterNumberSerializer {
        public override string Unit => "°C";
        public Temperature() : base(false,1) {
            // Unsigned byte with an offset of 128 between stored and shown value.
            Factor = new ValueCoding<int>(
                (val) => val - 128,
                (val) => val + 128
            );
        }

        public override string ToString(int intermediate) {
            return $"{intermediate} °C";
        }
    }

    public class Voltage : ParameterDoubleSerializer {
        
        public Voltage() {
            // A 0.02 scale between the two forms, so 250 and 5.00 V correspond.
            Factor = new ValueCoding<double>(
                (value) => value * 0.02,
                (value) => value / 0.02
            );
        }

        public override string ToString(double intermediate) {
            return intermediate.ToString("n2")+ " V";
        }
    }
    
    
    public class Version : ParameterObjectSerializer<NorleRo.Classes.VersionNumber> {
        
        public override int Length { get; set; } = 3;

        string[] VersionPrefix = new[]{"V","v","Ver","Ver."};

        DateOnly dateSerializer = new();

        public Version() : this(3) {
            
        }

        public Version(int length) {
            Length = length;
        }

        public override ParseResult<VersionNumber> Parse(string input) {
            // Leading "V", "v", "Ver" or "Ver." are removed before the numbers are read.
            input = input.TrimStart(VersionPrefix);
            ParseResult<List<int>> res = IntArrayParser(".","[]{}()")(input);
            if (res.Failed(out string msg)) {
                return msg;
            }

            List<int> list = res.Value;
            // Missing parts read as 0, so "V1.2" becomes 1.2.0.
            Func<int,int> f = (i) => list.Count > i ? list[i] : 0;
            return new VersionNumber {
                Major = f(0),
                Minor = f(1),
                Bug = f(2)
            };
             
        }

        delegate (int,int,int) VersionReadOut(ByteArray array);

        public override VersionNumber Decode(ByteArray array) {
            Optional<DateTime> maybeDate = new();
            // Six or more bytes hold a three-byte DateOnly first, then major, minor and bug in
            // bytes 3 to 5.
            if (array.Length >= 6) {
                maybeDate = dateSerializer.Decode(array.SliceTo(0,2));
                array = array.SliceTo(3,5);
            }
            else if (array.Length == 2) {
                // Two bytes are stored minor first, as Encode writes them, so reversing and
                // extending to three gives 05 02 as 2.5.0.
                array = array.Reverse().Edit().SetLength(3).ToByteArray();
            }
            // Components beyond the array read as 0, so one byte gives only a major version.
            Func<int,byte> f = (i) => array.Length > i ? array[i] : (byte)0;
            VersionNumber result = new() {
                Major = f(0),
                Minor = f(1),
                Bug = f(2)
            };
            if (maybeDate.HasValue) {
                result.SetDate((DateTime)maybeDate);
            }
            return result;
        }

        ByteArray setArray(params int[] numbers) {
            // Each number is cast to a byte, keeping only its low eight bits.
            return new ByteArray(numbers.Select(n=>(byte)n));
        }

        public override ByteArray Encode(VersionNumber ver) {
            // Six bytes: the date, or default(DateTime) when the version has none, followed by
            // major, minor and bug.
            if (Length == 6) {
                DateTime dat = ver.Date.ValueOr(default(DateTime));
                return dateSerializer.Encode(dat).Concat(setArray(ver.Major,ver.Minor,ver.Bug));
            }
            switch (Length) {
                case 3:
                    return setArray(ver.Major,ver.Minor,ver.Bug);
                case 2:
                    return setArray(ver.Minor,ver.Major);
                case 1:
                    return setArray(ver.Major);
                default:
                    // Any other Length produces an empty array.
                    return new();
            }
        }

        public override string ToString(VersionNumber intermediate) {
            return intermediate.ToString();
        }
    }
}
