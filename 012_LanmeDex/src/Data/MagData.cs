/*
 * Decodes a magnetometer page: a header with time, runtime, RTC offset, sample rate and
 * temperature, followed by packed three-axis samples. DeserializeProperties splits the sample
 * bytes into MagSample objects with the shared static deserializer. It stamps each sample with a
 * time, starting at the page time plus the RTC offset and stepping by the sample period. Samples
 * reflects the page only after that method has run.
 */
using System;
using System.Collections.Generic;
using LanmeDex.DataSerializers;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    [SectorSize(64, 512, 512)]
    public class MagData : DRANOVEXData<MagPageData>
    {
        [Display("Relative Collar Time", "", "UTC time")]
        public DateTime Time
        {
            get { return Date.FromSeconds(pageField.time); }
        }


        [Display("Collar's runtime", "s", "Time since last Reset/Power Up ")]
        public int Runtime
        {
            get { return pageField.runtime; }
            set { pageField.runtime = value; }
        }


        [Display("RTC Counter", "ms", "Magnetometer Sample relative to collar time")]
        public short RTC_counter
        {
            get { return pageField.rtc_counter; }
        }


        [Display("Sample Rate Value", "Hz", "Magnetometer sample rate")]
        public short SampleRateValue
        {
            get { return pageField.sample_rate_value; }
        }

        [Display("Temperature", "°C", "Temperature range -128 to 127 degree celsius ")]
        public int Temperature
        {
            get { return (sbyte)pageField.temperature; }
            set { pageField.temperature = (byte) value; }
        }


        private static double calculateMSFromRTC(short rtc)
        {
            // Treats rtc as units of 1/32768 s and converts it to milliseconds, so 16384 gives 500
            // ms.
            return ((double) rtc / 32768 * 1000);
        }


        public List<MagSample> Samples { get; set; } = new List<MagSample>();
        /// <summary>
        /// Being static, one MagSample deserializer is shared by every MagData instance.
        /// </summary>
        private static Lazy<IDataDeserializer> sampler 
            = new (IDataDeserializer.GetDeserializer<MagSample>().Value);


        public class MagSample:DRANOVEXData<MagPageData.Sample>
        {
            private static double sensitivity = 1.5;

            static double miliGauss(int value)
            {
                // Raw 2000 gives 2000 × 1.5 / 1000 = 3.0.
                return value * sensitivity / 1000;
            }

            [Display("Sample Time", "", "")]
            public DateTime Time { get; set; }

            [Display("Magnometer X")]
            public double MagnometerX
            {
                get { return miliGauss(pageField.Magnometer_X); }
            }

            [Display("Magnometer Y")]
            public double MagnometerY
            {
                get { return miliGauss(pageField.Magnometer_Y); }
            }

            [Display("Magnometer Z")]
            public double MagnometerZ
            {
                get { return miliGauss(pageField.Magnometer_Z); }
            }
        }

        public override void DeserializeProperties()
        {
            // The list is cleared so that a second call rebuilds it instead of appending.
            Samples.Clear();
            DateTime time = Time.AddMilliseconds(calculateMSFromRTC(RTC_counter));
            // The period uses integer division, so a sample rate value of 9 gives 1000/10 = 100
            // ms. The byte source keeps the divisor between 1 and 256, so it is never zero and the
            // shortest period is 3 ms.
            int samplingMS=1000/ (SampleRateValue+1);

            // The 498 sample bytes have room for 83 six-byte samples.
            var samples = MagData.sampler.Value.Deserialize(pageField.Samples, DataBatchers.DefaultBatcher(sampler.Value));

            foreach (MagSample s in samples) {
                s.Time = time;
                Samples.Add(s);

                // Time advances only after a sample is stamped, so the first sample sits exactly
                // at the start time.
                time = time.AddMilliseconds(samplingMS);
               }

        }
    }
}
