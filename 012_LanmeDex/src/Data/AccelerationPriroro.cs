/*
 * Turns an accelerometer page into timed SamplePoint records. Sampler is itself an AccPageData, so
 * GetSamples reads the header fields directly. It builds a start time from the seconds count plus
 * the RTC counter. Each three-byte sample gets the current time, and the time then steps forward
 * by one sample period.
 */
using System.Collections.Generic;
using LanmeDex.DataModel;
using LanmeDex.DataSerializers;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Extensions;

namespace LanmeDex.Data
{
    public class AccelerationPriroro
    {
        public class SamplePoint : DRANOVEXData
        {
            public DateTime acquisitionTime { get; set; }

            public sbyte temperature { get; set; }

            public int X { get; set; }

            public int Y { get; set; }

            public int Z { get; set; }
        }

        [Wiki("http://wiki.example/index.php/TechWiki:Data_Formats#Acceleration_Data")]
        public class Sampler : AccPageData, IFieldData.Samples
        {
            private static System.Lazy<ByteFieldCtor> sampler = new System.Lazy<ByteFieldCtor>(ByteField.CreateConstructor<Sample>().Value);

            private static double calculateMSFromRTC(short rtc)
            {
                // Treats the counter as 1/32768-second ticks, so 16384 gives 500 ms.
                return rtc / 32768.0 * 1000;
            }

            public IEnumerable<DRANOVEXData> GetSamples()
            {
                var headerTime = Date.FromSeconds(time).AddMilliseconds(calculateMSFromRTC(rtc_counter));
                // Integer division: rate byte 0 gives 1000 ms, 2 gives 333 ms and 255 gives 3 ms.
                int sampleRateMS = 1000 / (sample_rate_value + 1);
                foreach (var s in sampler.Value.Batch<Sample>(Samples))
                {
                    yield return new SamplePoint()
                    {
                        acquisitionTime = headerTime,
                        temperature = TemperatureSbyte(this.temperature),
                        X = s.Acc_X,
                        Y = s.Acc_Y,
                        Z = s.Acc_Z
                    };
                    headerTime = headerTime.AddMilliseconds(sampleRateMS);
                }
            }

            public Type ModelType { get; } = typeof(SamplePoint);
        }

        /// <summary>
        /// Returns the byte as signed, so 0xFF gives -1 and 0xF6 gives -10.
        /// </summary>
        public static sbyte TemperatureSbyte(byte value) => (sbyte)(value == 0xff ? -1 : value);
    }
}
