/*
 * Renders a camera schedule as an indented text tree. The root is named after the schedule's
 * runtime type, and each rule becomes a numbered child. Each public property of a rule is read by
 * reflection and becomes a "Name : value" grandchild. The tree is printed with three-space
 * indentation.
 */
using System.Reflection;
using LanmeDex.Schedules;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace DallaDex.Classes;


public class CameraScheduleTreeDisplay
{
    public string Generate(CameraSchedule schedule)
    {
        var root = new NorleRo.Classes.TextNode(schedule.GetType().Name);

        root.Childs.AddRange(GenerateRules(schedule.Rules));

        return root.PrintTree("   ");

    }

    /// <summary>
    /// Every branch ends in build, so each property yields a node and none is dropped. A null value
    /// interpolates to an empty string, giving "Name : ".
    /// </summary>
    Optional<TextNode> getValue(PropertyInfo prop, object value)
    {
        Func<string, TextNode> build = d =>
        {
            return new TextNode(prop.Name + " : " + d);
        };

        if (prop.PropertyType.IsValueType)
        {
            return build($"{value}");
        }
        

        if( value is TimeSpan v)
        {
            return build($"{v}");
        }

        if (value is DateOnly d)
        {
            return build($"{d}");
        }

        return build($"{value}");
    }
    IEnumerable<TextNode> GenerateRules(IEnumerable<CameraSchedule.Rule> rules)
    {
        var i = 1;
        foreach (var rule in rules)
        {
            // Numbering starts at 1 and follows the enumeration order of the rules, e.g. "Rule 1",
            // "Rule 2".
            var rs = new TextNode($"Rule {i++}");

            foreach (var v in rule.GetType().GetProperties()
                .Select(p=> getValue(p, p.GetValue(rule)))
                .SelectValues()
                )
            {
                rs.Add(v);
            }
            yield return rs;
        }
    }
}
