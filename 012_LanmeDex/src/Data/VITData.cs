/*
 * Parses a VIT page into a header (start time, page number, interval) and a flat list of
 * temperature/activity samples. DeserializeProperties cuts the page's sample area into fixed-size
 * Sample chunks using one serializer shared by all instances. Each chunk yields four samples,
 * which carry no timestamp of their own.
 */
using NorleRo.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;

public class VITData : DRANOVEXData<VITPageData>
{
    static System.Lazy<ByteFieldCtor> sampleSerializer = new(ByteField.CreateConstructor<VITPageData.Sample>().Value);

    public List<VitSample> Samples { get; set; } = new();
    
    [Comment("Recording time of first temperature/activity sample of this sector")]
    public DateTime Time => Types.Date.FromSeconds(pageField.vit_time);
    [Comment("Number of VIT data page ")]
    public byte PageNumber => pageField.data_page_number;
    [Comment("Time interval between single temperature/activity values ")]
    public short RecordIntervall => pageField.record_intervall;

    public override void DeserializeProperties()
    {
        // Clearing first stops repeated calls from appending duplicate samples.
        Samples.Clear();

        ByteArray remainingBytes = pageField.Samples;
        while (remainingBytes.Length >= sampleSerializer.Value.ItemLength)
        {
            // Parsing stops once every remaining byte is 0xFF. A 0xFF chunk that is followed by
            // other data is still read.
            if (remainingBytes.AllFF())
                break;

            // The out parameter advances remainingBytes past the chunk just read, which is what
            // moves the loop forward.
            VITPageData.Sample deserialized = sampleSerializer.Value.DeserializeByteField<VITPageData.Sample>(remainingBytes, out remainingBytes).Value;
            // Each chunk stores four temperatures and then four activity values, and the n-th of
            // each are paired. With 504 sample bytes and 12-byte chunks, a full page gives at most
            // 168 samples.
            Samples.Add(new VitSample { Temperature = convertTemperature(deserialized.temp_0), ActivityValue = deserialized.act_value_0 });
            Samples.Add(new VitSample { Temperature = convertTemperature(deserialized.temp_1), ActivityValue = deserialized.act_value_1 });
            Samples.Add(new VitSample { Temperature = convertTemperature(deserialized.temp_2), ActivityValue = deserialized.act_value_2 });
            Samples.Add(new VitSample { Temperature = convertTemperature(deserialized.temp_3), ActivityValue = deserialized.act_value_3 });
        }
    }

    /// <summary>
    /// Raw values are in steps of 1/128, so 4736 / 128 = 37.0.
    /// </summary>
    static float convertTemperature(short temp) => temp / 128f;

    public class VitSample : DRANOVEXData
    {
        public float Temperature { get; set; }
        public byte ActivityValue { get; set; }
    }
}
