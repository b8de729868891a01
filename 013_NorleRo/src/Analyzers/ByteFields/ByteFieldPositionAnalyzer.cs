/*
 * Turns a type's public fields that carry a BytePositionAttribute into byte positions sorted by
 * start offset. Relative ByteCountAttribute entries are resolved against a running total of the
 * byte counts of the attributed fields seen before them.
 */
using System.Reflection;
using LanmeDex.Types.Attributes;

namespace NorleRo.Analyzers.ByteFields;

public sealed class ByteFieldPositionAnalyzer
{
    public List<ByteFieldPosition> GetBytePositions(Type type)
    {
        var posInfos = new List<ByteFieldPosition>();

        var runningPos = 0;
        foreach (var info in getPositionAttributes(type))
        {
            var field = info.Item1;
            var attribute = info.Item2;

            // Only ByteCountAttribute is resolved from runningPos; any other BytePositionAttribute
            // is used as declared and must already have a StartByte.
            var pattr = attribute as ByteCountAttribute is ByteCountAttribute 
                ? (attribute as ByteCountAttribute)?.AbsolutePosition(runningPos)
                : attribute;

            // The running total grows for every attributed field, including those with absolute
            // positions, in GetFields order.
            runningPos += pattr!.ByteCount;


            var posInfo = new ByteFieldPosition(field, pattr.StartByte!.Value, pattr.ByteCount) { 
                Endian = pattr.Endian,                
            };
            
            posInfos.Add(posInfo);
        }

        // Sorting lets relative and absolute fields mix in any declaration order.
        posInfos.Sort((i1, i2) => i1.Start.CompareTo(i2.Start));
        return posInfos;
    }

    private List<(FieldInfo, BytePositionAttribute)> getPositionAttributes(Type type)
    {
        var results = new List<(FieldInfo, BytePositionAttribute)>();
        var fields = type.GetFields();

        foreach (var field in fields)
        {
            if (field.GetCustomAttribute<BytePositionAttribute>() is var attribute && attribute != null)
            {
                results.Add((field, attribute));
            }
        }

        return results;
    }
}
