/*
 * Turns parameters into text lines made of the name, a tab and the value, grouped by each
 * definition's subsystem. The extension methods build a ParameterListFormatter and join its lines
 * with newlines. The formatter pairs length-normalized names with their parameters and groups them
 * by subsystem in order of first appearance. It then either heads each group with its subsystem or
 * flattens the groups into plain lines.
 */
using System.Collections;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Extensions;
using NorleRo.Formatters;
using static NorleRo.Linq.LinqExtensions;

namespace LanmeDex.Parameters
{
    public static class ParameterListFormatterExtensions
    {
        public static string FormatParameters<TParameter>(this IEnumerable<TParameter> self,
            Func<TParameter, string> printFunc, bool DisplaySubsystems = true)
            where TParameter : Parameter
        {
            ParameterListFormatter formatter = new() { DisplaySubsystem = DisplaySubsystems };
            return string.Join('\n', formatter.PrintParameters(self, p => printFunc(p)));
        }

        public static string FormatParameterList(this ParameterList self, bool DisplaySubsystems = true) 
            => self.FormatParameters(p => p.Value.Text ?? "", DisplaySubsystems);
    }

    public class ParameterListFormatter
    {
        public bool DisplaySubsystem { get; set; } = true;

        private IEnumerable<(string, TParameter)> zipNames<TParameter>(IEnumerable<TParameter> parameter)
            where TParameter : Parameter
        {
            // Empty input returns early, so NormalizeLength never gets an empty set of names. Zip
            // pairs names and parameters by position.
            if (!parameter.Any())
                return new List<(string, TParameter)>();

            var names = StringFormater.NormalizeLength(parameter.Select(p => p.Name));
            return names.Zip(parameter);
        }

        public IEnumerable<string> PrintParameters<TParameter>(IEnumerable<TParameter> parameter,
            Func<TParameter, string> printFunc)
            where TParameter : Parameter
        {
            var ns = zipNames(parameter).GroupBy(p => p.Item2.Definition.Subsystem);

            Func<(string, TParameter), string> _print = (item) => item.Item1 + '\t' + printFunc(item.Item2);
            // Each group is one string that starts with a newline, so joining the groups leaves a
            // blank line before every subsystem header.
            if (DisplaySubsystem)
                return ns.Select(gr => $"\n{gr.Key}\n" + string.Join('\n', gr.Select(_print)));

            return ns.Select(gr => gr.Select(_print)).Flatten();
        }
    }
}
