using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Linq;

namespace LanmeDex.DRANOVEXDeviceData
{
    /// <summary>
    /// logs from collars
    /// </summary>
    public class CollarLog : DRANOVEXData
    {
        public DateTime acquisitionTime { get; set; }
        public LogType logType { get; set; }
        public int value { get; set; }

        public enum LogType
        {
            TRANSMISSION_LOG,
            SYSTEM_LOG,
        }


        public class FromCSQ : CSQPageData, IDataSerializerB<CollarLog>
        {

            /// <summary>
            /// Codes below 20 are transmission logs and 20 or above are system logs; all three
            /// decoders share this split.
            /// </summary>
            private const int SYSTEM_MESSAGE_THESHOLD = 20; // CSQ CODES 0-19 are transmission logs, 20-255 are system logs

            private static System.Lazy<ByteFieldCtor> ctor = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<CSQPageData>().Value);

            /// <summary>
            /// Holds the byte values 65 through 136 (Range takes a start and a count of 72); a code
            /// in this set is paired with the following entry when one exists.
            /// </summary>
            private static readonly byte[] compositeErrors = Enumerable.Range(65, 72).Select(s => (byte)s).ToArray();

            /// <summary>
            /// Without a batcher this uses items of ctor's item length in 512-byte groups, which
            /// matches the one-argument Serialize overload.
            /// </summary>
            public static IEnumerable<CollarLog> Serialize(ByteArray input, DataSerializers.DataBatcher batcher = null)
            {
                // Batch the input into CSQPageData objects

                batcher ??= LanmeDex.DataSerializers.DataBatchers.ItemBatcher(ctor.Value.ItemLength, 512);
                return batcher.Invoke(input)
                            .Select(v => ctor.Value.DeserializeByteField<CSQPageData>(v, out _).Value)
                            .Select(data => new CollarLog()
                            {
                                logType = data.csq_code < SYSTEM_MESSAGE_THESHOLD ? LogType.TRANSMISSION_LOG : LogType.SYSTEM_LOG,
                                acquisitionTime = Date.FromSeconds(data.csq_log_time),
                                value = data.csq_code
                            });
            }

            /// <summary>
            /// Lite pages are decoded with 5-byte items in 260-byte groups, the same batcher the
            /// CSQ_Lite rule in DataRules registers.
            /// </summary>
            public static IEnumerable<CollarLog> SerializeLite(ByteArray input) => Serialize(input, DataSerializers.DataBatchers.ItemBatcher(5, 260));

            public static IEnumerable<CollarLog> Serialize(ByteArray input)
            {
                return LanmeDex.DataSerializers.DataBatchers.ItemBatcher(ctor.Value.ItemLength, 512)
                            .Invoke(input)
                            .Select(v => ctor.Value.DeserializeByteField<CSQPageData>(v, out _).Value)
                            .Select(data => new CollarLog()
                            {
                                acquisitionTime = Date.FromSeconds(data.csq_log_time),
                                logType = data.csq_code < SYSTEM_MESSAGE_THESHOLD ? LogType.TRANSMISSION_LOG : LogType.SYSTEM_LOG,
                                value = data.csq_code
                            });
            }

            private static CollarLog create(int time, LogType type, int value)
            {
                return new CollarLog()
                {
                    acquisitionTime = Date.FromSeconds(time),
                    logType = type,
                    value = value
                };
            }

            /// <summary>
            /// Transmission logs are written for all logs - CSQ codes range from 0x00 to 0xFF.
            /// 
            /// System logs are written only when error code detected:
            /// 
            /// Some system events have a composite key: E.g. errorcode "79" => 0x01FF byte.  the 01 depicts the low voltage being broadcast. the ff depicts the EV10 detecting the collar doing that, therefor the collar is dead.  
            /// You can have a partial log entry("01") where actual is "01FF" , but no partial log entry "0A" when actual is "0AFF".
            /// 
            /// </summary>
            /// <param name="input"></param>
            /// <returns></returns>
            public static IEnumerable<CollarLog> SerializeIoT(ByteArray input)
            {
                // Entries are walked one at a time because a composite code consumes the next
                // entry as well as its own.
                var array = ctor.Value.Batch<CSQPageData>(input);
                var iterator = new WindowedIterator<CSQPageData>(array);
                while(!iterator.Finished)
                {
                    var data = iterator.Current;
                    // The iterator advances before the checks, so Finished now means there is no
                    // entry after data.
                    iterator.MoveNext();

                    /// System Transmission Log  under SYSTEM_MESSAGE_THRESHOLD - just transmission logs
                    if(data.csq_code < SYSTEM_MESSAGE_THESHOLD)
                    {
                        yield return create(data.csq_log_time, LogType.TRANSMISSION_LOG, data.csq_code);
                    }
                    /// otherwise system log - need to check for composite errors
                    else if(compositeErrors.Contains(data.csq_code) && !iterator.Finished)
                    {
                        /// read one more in our collar
                        var next = iterator.Current;
                        iterator.MoveNext();
                        // The combined value takes the partner's timestamp, not the first entry's.
                        // For example, code 0x41 followed by code 0xFF gives 0x41FF.
                        yield return create(next.csq_log_time, LogType.SYSTEM_LOG, data.csq_code << 8 | next.csq_code);
                    }
                    else
                    {
                        yield return create(data.csq_log_time, LogType.SYSTEM_LOG, data.csq_code);
                    }
                }
            }
        }

        public class FromDebugLog : DebugLogPageData, IDataSerializerB<CollarLog>
        {
            static System.Lazy<ByteFieldCtor> ctor = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<DebugLogPageData>().Value);


            static CollarLog convert(DebugLogPageData data)
            {
                return new CollarLog
                {
                    acquisitionTime = Date.FromSeconds(data.log_time),
                    logType = LogType.SYSTEM_LOG,
                    value = (data.subsystem_code << 24) | (data.function_code << 16) | (data.error_log_code << 8) | (data.log_info_code)
                };
            }

            /// <summary>
            /// Debug logs are sent from Hyena Plus V3+
            /// There is an unknown extra page at the end of the data
            /// in the case there is just 1 page its not a power of 2 length so zeros are appended instead
            /// </summary>
            public static IEnumerable<CollarLog> Serialize(ByteArray input)
            {
                foreach (var member in input.Batch(512, true, true))
                {
                    // The final item of each 512-byte member is always dropped, so a member that
                    // holds a single item yields nothing.
                    foreach (var page in member.Batch(ctor.Value.ItemLength, true, true).SkipLast(1))
                    {
                        var data = (DebugLogPageData)ctor.Value.DeserializeByteField<DebugLogPageData>(page, out _);
                        yield return convert(data);
                    }
                }
            }
        }
    }
}
