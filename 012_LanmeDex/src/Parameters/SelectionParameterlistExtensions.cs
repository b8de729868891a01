/*
 * Converts between ParameterList and Selection, which is built from parameter definitions, and
 * filters or intersects them by parameter ID.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Interfaces;

namespace LanmeDex.Parameters
{
    public static class SelectionParameterlistExtensions
    {
        public static Selection AsSelection(this ParameterList self)
        {
            return self.Select(f => f.Definition).AsSelection();
        }

        public static Selection AsSelection(this IEnumerable<Parameter> self)
        {
            return self.Select(p => p.Definition).AsSelection();
        }

        /// <summary>
        /// Keeps only parameters whose ID is not in doNotInclude. The new list has IsUserParameter
        /// false and does not take over the source's Name.
        /// </summary>
        public static ParameterList Filter(this ParameterList self, Selection doNotInclude)
        {
            return new(self.Where(p => !doNotInclude.Value.Contains(p.Definition.ID)), false);
        }

        public static Selection Intersect(this Selection self, ParameterList plist) => self.Intersect(plist.AsSelection());
        /// <summary>
        /// Keeps the IDs present in both selections.
        /// </summary>
        public static Selection Intersect(this Selection self, Selection other) => new(self.Value.Intersect(other.Value));
    }
}
