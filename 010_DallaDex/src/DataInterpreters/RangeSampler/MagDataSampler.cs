/*
 * Reads times and samples from a byte array through the inherited Sample method. The start time
 * comes from the first sampled item at offset 0, and the end time from the last item sampled at
 * offset 5.
 */
using LanmeDex.Data;
using NorleRo.Classes;

namespace DallaDex.DataInterpreters.RangeSampler;

public class MagDataSampler : RangeSampler<MagData>
{
    public DateTime GetStartTime(ByteArray data)
    {
        return Sample(data).First().Time;
    }
    public DateTime GetEndTime(ByteArray data)
    {
        const int Next = 5;

        return Sample(data, Next).Last().Time;
    }
    /// <summary>
    /// Runs lazily and flattens the Samples of every sampled item, in order, into one sequence.
    /// </summary>
    public IEnumerable<MagData.MagSample> GetSampleData(ByteArray array)
    {
        foreach (var data in Sample(array))
        {
            foreach(var item in data.Samples)
            {
                yield return item;
            }
        }
    }
}
