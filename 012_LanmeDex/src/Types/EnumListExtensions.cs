/*
 * Extension queries over an EnumList of named integer values: membership, name lookup, and two
 * text renderings that both use isSequential to choose between a compact form and a full listing.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using NorleRo.Linq;

namespace LanmeDex.Types
{
    public static class EnumListExtensions
    {
        public static bool IncludeValue(this EnumList self, int value)
        {
            return self.Any(p => p.Value == value);
        }

        public static string GetNameOfValue(this EnumList self, int value)
        {
            if (self.TryGet(v => (v.Value == value), out EnumValue val))
            {
                return $"{val}";
            }
            else
            {
                return $"{value}";
            }
        }
        /// <summary>
        /// True only when the values appear in ascending steps of one: {1,2,3} passes, {3,2,1} and
        /// {1,3} fail. An empty list makes Min throw.
        /// </summary>
        public static bool isSequential(this EnumList self)
        {
            IEnumerable<int> valList = self.Select(v => v.Value);
            int min = valList.Min();
            int max = valList.Max();

            var range = Enumerable.Range(min, max - min + 1);
            return valList.SequenceEqual(range);
        }

        public static string ValueRangeToString(this EnumList self)
        {
            IEnumerable<int> valList = self.Select(v => v.Value);
            if (self.isSequential())
            {
                return $"{valList.Min()} - {valList.Max()}";
            }
            else
            {
                return string.Join(", ", valList);
            }
        }
        public static string ValuesToString(this EnumList self)
        {
            IEnumerable<int> valList = self.Select(v => v.Value);
            if (self.isSequential())
            {
                int min = valList.Min();
                // A run starting at 0 gets no prefix; one starting at 2 gets "from 2: " before the
                // names.
                string preamble = (min != 0) ? $"from {min}: " : "";
                return preamble + string.Join(", ", self.Select(v => v.Name));
            }
            else
            {
                // Non-sequential values are shown as two-digit uppercase hex, so 10 prints as
                // "Name : 0A".
                return string.Join(", ", self.Select(v => v.Name + " : " + v.Value.ToString("X2")));
            }
        }
    }
}
