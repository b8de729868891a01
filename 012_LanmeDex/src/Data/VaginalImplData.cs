/*
 * Parses a vaginal implant page into timestamped samples. Each 2-byte temperature is paired with
 * the activity byte at the same index, and the time steps forward by the record interval.
 */
using NorleRo.Classes;
using NorleRo.Linq;

namespace LanmeDex.Data;

public sealed class VaginalImplData : DRANOVEXData<VaginalImplPageData>
{
    public class VITSample : DRANOVEXData
    {
        public DateTime Time { get; set; }
        public float Temperature { get; set; }
        public byte ActivityValue { get; set; }
    }

    public DateTime Time => Types.Date.FromSeconds(pageField.vit_time);
    public byte PageNumber => pageField.data_page_number;
    public short RecordIntervall => pageField.record_intervall;
    public List<VITSample> Samples { get; set; } = new();

    public override void DeserializeProperties()
    {
        Samples.Clear();

        // The 336 temperature bytes give 168 values, which matches the 168 activity bytes. Every
        // pair becomes a sample, and there is no end marker.
        var tempSamples = pageField.TemperatureSamples.Batch(2);

        int iterator = 0;
        DateTime curTime = Time;
        foreach (ByteArray tempSample in tempSamples)
        {
            Samples.Add(new VITSample
            {
                Time = curTime,
                Temperature = convertTemperature(tempSample.ToShort()),
                ActivityValue = pageField.ActivitySamples[iterator],
            });
            // Sample times step by RecordIntervall seconds, so a start of 12:00:00 with an
            // interval of 600 gives 12:10:00, 12:20:00, and so on.
            curTime = curTime.AddSeconds(RecordIntervall);
            iterator++;
        }
    }

    static float convertTemperature(short temp) => temp / 128f;
}
