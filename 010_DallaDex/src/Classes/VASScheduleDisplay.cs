/*
 * Renders any DRANOVEXSchedule as an indented text tree by reflection. The caller supplies a
 * function that picks the top-level items, and each item becomes a numbered "Rules n" node whose
 * children are its properties. Properties that are generic lists of DRANOVEXData recurse into a
 * "Sequences" node of numbered "Sequence n" children, so nesting follows the shape of the data to
 * any depth. The tree is printed with three-space indentation.
 */
using System.Collections;
using System.Reflection;
using LanmeDex.Data;
using LanmeDex.Schedules;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace DallaDex.Classes;


public class VASScheduleDisplay
{
    public string Generate<TSchedule>(TSchedule schedule, Func<TSchedule, IEnumerable<DRANOVEXData>> getRules) where TSchedule : DRANOVEXSchedule
    {


        var root = new NorleRo.Classes.TextNode(schedule.GetType().Name);

         
        // Passing "Rules" as the name labels the top nodes "Rules 1", "Rules 2" and so on.
        root.Childs.AddRange(GenerateValues(getRules(schedule), "Rules")); 

        return root.PrintTree("   ");

    }

    /// <summary>
    /// Anything that is not IEnumerable yields nothing. Each element is cast to DRANOVEXData, so other
    /// element types throw.
    /// </summary>
    IEnumerable<DRANOVEXData> enumerateValue(object value)
    {
        if (value is IEnumerable rules)
        {
            foreach (DRANOVEXData rule in rules)
                yield return rule;
        }
    }

    Optional<TextNode> getValue(PropertyInfo prop, object value)
    {
        Func<string, TextNode> build = i =>
        {
            return new TextNode(prop.Name + " : " + i);
        };

        var t = prop.PropertyType;

        // Lists of DRANOVEXData become a nested "Sequences" node. An empty list returns no value, so
        // the property is left out of the tree.
        if(t.IsGenericList(out var type))
        {
            if (type.Is<DRANOVEXData>())
            {
                var rules = enumerateValue(value);
                // The sequence is lazy: Empty reads it once here, and GenerateValues walks it
                // again from the start.
                if (rules.Empty())
                {
                    return new Optional<TextNode>();
                }
                else
                {
                     
                    var sequences = new TextNode("Sequences");
                    GenerateValues(rules, "Sequence")
                        .ForEach(sequences.Add); 

                    return sequences;
                }
                
            }
        }

        // The list check must come first, because list types are not value types and would
        // otherwise fall through to the plain string form. Lists of other element types still end
        // up there, printed with their ToString.
        if (t.IsValueType)
        {
            return build($"{value}");
        }

        if (value is TimeSpan v)
        {
            return build($"{v}");
        }

        if (value is DateOnly d)
        {
            return build($"{d}");
        }

        return build($"{value}");
    }
    IEnumerable<TextNode> GenerateValues(IEnumerable<DRANOVEXData> rules, string Name)
    {
        var i = 1;
        foreach (var rule in rules)
        {
            // The counter is local to each call, so every nested Sequences node numbers its
            // children from 1 again.
            var rs = new TextNode($"{Name} {i++}");

            foreach (var v in rule.GetType().GetProperties()
                .Select(p => getValue(p, p.GetValue(rule)))
                .SelectValues()
                )
            {
                rs.Add(v);
            }
            yield return rs;
        }
    }
}
