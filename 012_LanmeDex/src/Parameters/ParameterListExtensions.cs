/*
 * Extension helpers for merging, filtering and reading ParameterList contents. The merges return
 * the receiving list itself, while the selection helpers build a new list that keeps the source's
 * IsUserParameter flag and Name.
 */
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using static LanmeDex.Types.IParameterExtensions;

namespace LanmeDex.Parameters
{
    public static class ParameterListExtensions
    {
        /// <summary>
        /// Passes each parameter of other to self.AddOrUpdate in other's order, then returns self
        /// for chaining.
        /// </summary>
        public static ParameterList AddOrUpdate(this ParameterList self, ParameterList other)
        {
            other.ForEach(self.AddOrUpdate);
            return self;
        }
        public static ParameterList AddOrUpdate(this ParameterList self, params Parameter<ParameterValue>[] other)
        {
            other.ForEach(self.AddOrUpdate);
            return self;
        }
        /// <summary>
        /// Filter in SelectionParameterlistExtensions drops the selected IDs and builds its list
        /// with IsUserParameter false. Wrapping that result again here restores the source's flag
        /// and Name.
        /// </summary>
        public static ParameterList FilterParameter(this ParameterList self, Selection selection)
            => new(self.Filter(selection), self.IsUserParameter) { Name = self.Name };
        public static ParameterList ApplyParameterSelection(this ParameterList self, Selection selection)
            => new(self.ApplySelection(selection), self.IsUserParameter) { Name = self.Name };
        public static ParameterList ApplyParameterSelection(this ParameterList self, IEnumerable<IHasID> selection)
            => new(self.ApplySelection(selection), self.IsUserParameter) { Name = self.Name };
        public static ParameterValue? ValueOrNull(this ParameterList self, Parameter param) => self.ValueOrNull(param.Definition);
        /// <summary>
        /// Returns null in three cases: the ID is absent, the definition is listed in
        /// InvalidParameters, or the stored data reports AllFF. Otherwise it returns the stored
        /// value.
        /// </summary>
        public static ParameterValue? ValueOrNull(this ParameterList self, ParameterDefinition def)
        {
            if (!self.Lookup.ContainsKey(def.ID))
                return null;
            if (self.InvalidParameters.Contains(def))
                return null;

            var parameter = self.Lookup[def.ID];
            return parameter.Value.Data.AllFF() ? null : parameter.Value;
        }

        public static bool IsTelemetryList(this ParameterList self) => self is TelemetryParameterList;

        /// <summary>
        /// The setter runs only when the key's ID is present; otherwise nothing happens.
        /// </summary>
        public static void TrySetFrom(this ParameterList self, IHasID key, Setter<ByteArray> setIfContains)
        {
            if (self.Lookup.TryGetValue(key.ID, out Parameter<ParameterValue>? value))
                setIfContains.Invoke((ByteArray)value.Value);
        }

        public static void AddOrUpdate<TValue>(this ParameterList<TValue> self, Parameter key, TValue value)
        {
            self.AddOrUpdate(key.AddValue(value));
        }

        public static bool ContainsKey<TValue>(this ParameterList<TValue> self, IHasID key) => self.Lookup.ContainsKey(key.ID);
    }
}
