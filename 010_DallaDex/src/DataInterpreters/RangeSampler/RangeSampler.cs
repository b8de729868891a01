/*
 * A sampler for one DRANOVEXData subtype. It builds a byte-field constructor for that subtype's
 * page type once per sampler instance, and Sample attaches a freshly constructed page to a new
 * item of that type.
 */
using LanmeDex.Data;
using NorleRo.Analyzers.ByteFields;
using NorleRo.Classes;
namespace DallaDex.DataInterpreters.RangeSampler;

public class RangeSampler<TVASData>
    where TVASData : DRANOVEXData, new()
{
    static ByteFieldAnalyzer fieldConstructor = new ByteFieldAnalyzer();
    ByteFieldCtor field = fieldConstructor.CreateConstructor(new TVASData().GetPage().GetType()).Value;

    public IEnumerable<TVASData> Sample(ByteArray data, int offset = 0)
    {
        var point = new TVASData();
        var ext = field.CreateNew();

        point.SetPage(ext);

        data.SliceTo(offset, data.Length);

        return null;
    }
}
