/*
 * Renders a GPS schedule as an indented text tree, printed with three-space indentation. Each rule
 * gets a numbered node with its start, end and period length, plus an optional skip count. Each of
 * its sequences gets a numbered node with offset, duration and fix rate.
 */
using LanmeDex.Schedules;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Classes;

public class GPSScheduleTreeDisplay
{
    public string Generate(GPSSchedule schedule)
    {
        TextNode root = new("GPS Schedule");
        root.Childs.AddRange(GenerateRules(schedule));

        return root.PrintTree("   ");
    }

    private IEnumerable<TextNode> GenerateRules(GPSSchedule schedule)
    {
        // Numbering starts at 1. Rules are yielded lazily, so the counter advances only as
        // Generate's AddRange enumerates them.
        int i = 1;

        foreach (var rule in schedule.Rules)
        {
            TextNode rulenode = new($"Rule {i++}");
            rulenode.AddChilds(
                $"Start: {rule.StartTime}",
                $"End: {rule.EndTime}",
                $"Length: {rule.PeriodLength}"
                );

            if(rule.SkipCount is not null)
                rulenode.AddChilds($"Skip Count: {rule.SkipCount.Value}");

            // The Sequences node is added only when the rule has at least one sequence, so a rule
            // without sequences shows no empty heading.
            if (rule.Sequences.Any())
            {
                TextNode sequences = rulenode.AddChild("Sequences");

                int j = 1;
                foreach (var sequence in rule.Sequences)
                {
                    sequences.AddChild($"Sequence {j++}").AddChilds(
                        $"Offset: {sequence.Offset}",
                        $"Duration: {sequence.Duration}",
                        $"Fix Rate: {sequence.FixRate}");
                }
            }

            yield return rulenode;
        }

    }
}
