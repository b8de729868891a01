/*
 * Exposes one accelerometer page as display properties and expands its packed sample bytes into
 * AccSample objects. Header fields come straight from pageField, with the sample-rate byte offset
 * by one and the temperature byte read as signed. Samples stays empty until DeserializeProperties
 * runs. That call rebuilds the list from pageField.Samples through one static deserializer shared
 * by all instances.
 */
using LanmeDex.DataModel;
using LanmeDex.DataSerializers;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Extensions;
using System.Collections.Generic;

namespace LanmeDex.Data
{
    using LanmeDex.Types.Attributes;

    /// <summary>
    /// Defines the <see cref="AccData" />
    /// </summary>
    [SectorSize(64, 512, 512)]
    public class AccData : DRANOVEXData<AccPageData>
    {
        static Lazy<IDataDeserializer> sampler = new(IDataDeserializer.GetDeserializer<AccSample>().Value);

        /// <summary>
        /// Gets the Time
        /// </summary>
        [DisplayAttribute("Relative Collar Time", "", "UTC time")]
        public DateTime Time => Date.FromSeconds(pageField.time);

        [DisplayAttribute("Collar's runtime", "s", "Time since last Reset/Power Up ")]
        public int Runtime
        {
            get => pageField.runtime;
            set => pageField.runtime = value;
        }

        [DisplayAttribute("RTC Counter", "ms", "Acceleration Sample relative to collar time")]
        public short RTC_counter
        {
            get => pageField.rtc_counter;
            set => pageField.rtc_counter = value;
        }

        [DisplayAttribute("Sample Rate Value", "Hz", "Acceleration sample rate")]
        public int SampleRateValue
        {
            // The stored byte is one below the rate: 0 reads as 1 Hz, 9 as 10 Hz and 255 as 256
            // Hz.
            get => pageField.sample_rate_value + 1;
        }

        [DisplayAttribute("Temperature", "°C", "Temperature range -128 to 127 degree celsius ")]
        public int Temperature
        {
            // Byte 0xF6 (246) reads as -10; the setter casts back, storing -10 as 246.
            get => (sbyte)pageField.temperature;
            set => pageField.temperature = (byte)value;
        }

        public override void DeserializeProperties()
        {
            // Without clearing, a second call would append another full set of samples to the same
            // list.
            Samples.Clear();
            var time = Time;
            var temperature = Temperature;
            // The foreach casts each object the deserializer yields to AccSample.
            foreach (AccSample sample in sampler.Value.Deserialize(pageField.Samples, DataSerializers.DataBatchers.DefaultBatcher(sampler.Value)))
            {
                // Every sample gets the header time and temperature; no per-sample time offset is
                // applied here, unlike AccelerationPriroro.
                sample.Time = time;
                sample.Temperature = temperature;
                Samples.Add(sample);
            }
        }

        /// <summary>
        /// Gets the Samples
        /// </summary>
        public List<AccSample> Samples { get; set; } = new();

        /// <summary>
        /// Time and Temperature are not read from the sample bytes; they keep their defaults until
        /// DeserializeProperties sets them.
        /// </summary>
        public class AccSample : DRANOVEXData<AccPageData.Sample>
        {
            public DateTime Time { get; set; }

            public int Temperature { get; set; }

            /// <summary>
            /// Gets the Acc_X
            /// </summary>
            [DisplayAttribute("Acceleration X")]
            public int MagnometerX => pageField.Acc_X;

            /// <summary>
            /// Gets the Acc_Y
            /// </summary>
            [DisplayAttribute("Acceleration Y")]
            public int MagnometerY => pageField.Acc_Y;

            /// <summary>
            /// Gets the Acc_Z
            /// </summary>
            [DisplayAttribute("Acceleration Z")]
            public int MagnometerZ => pageField.Acc_Z;
        }
    }
}
