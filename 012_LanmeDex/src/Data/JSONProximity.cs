/*
 * Writes a raw proximity byte stream as a JSON array. It cuts the stream into 10-byte records and
 * emits one object per record, holding the receive time, tag ID, RSSI and mortality fields.
 */
using System.Text.Json;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.SystemClassExtensions;

namespace LanmeDex.Data;

public class JSONProximity
{
    public void Write(Utf8JsonWriter writer, ByteArray array)
    {
        writer.WriteStartArray();

        var data = new ByteArrayEnumerator(array);
        // The record stride and offsets (0-3 time, 4-6 tag, 7 RSSI, 8 mortality) match
        // ProxPageData_3ByteID, and byte 9 is skipped.
        while (data.TryTake(10, out ByteArray sample))
        {
            writer.WriteStartObject();

            // The JSON keys come from ProxData_2ByteID property names via nameof, so renaming
            // those properties changes the output.
            writer.WriteString(nameof(ProxData_2ByteID.Time), Date.FromSeconds(sample.Slice(0, 4).ToInt()).ToString());
            writer.WriteNumber(nameof(ProxData_2ByteID.TAG_Id), BitMask.DownTo(23, sample.Slice(4, 3).ToInt()));
            writer.WriteNumber("RSSI", BitMask.DownTo(23, sample.Slice(7, 1).ToInt()));
            writer.WriteNumber("Mortality", sample.Slice(8, 1).ToInt());

            writer.WriteEndObject();
        }

        writer.WriteEndArray();
    }
}
