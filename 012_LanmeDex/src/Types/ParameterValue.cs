/*
 * Holds a parameter's raw bytes with display text and an optional unit, and adds helpers that
 * compare values by bytes or replace a parameter's value with all-zero or all-0xFF bytes of the
 * same length.
 */
using LanmeDex.Parameters;
using LanmeDex.Serialization;
using NorleRo;
using NorleRo.Classes;
using System;
using System.Linq;

namespace LanmeDex.Types
{
    public record ParameterValue(ByteArray Data, string Text)
    {
        public ByteArray Data { get; init; } = Data;
        public string Text { get; init; } = Text;
        public static ParameterValue Empty => new(new ByteArray(), "");
        public static implicit operator ByteArray(ParameterValue val) => val.Data;
        public string Unit { get; init; } = "";
        /// <summary>
        /// The unit follows after a space only when it is set, for example Text "12" with Unit "V"
        /// prints "12 V".
        /// </summary>
        public override string ToString() {
            string ret = Text;
            if (Unit != "") { ret += " " + Unit; }
            return ret;
        }
    }

    public static class ParameterSpecialTypeExtensions
    {
        /// <summary>
        /// Compares only the ID and the raw bytes, so differing Text or Unit still counts as equal.
        /// </summary>
        public static bool IsEqual(this Parameter<ParameterValue> self, Parameter<ParameterValue> other) {
            return self.ID == other.ID && IsEqual(self.Value, other.Value);
        }
        public static bool IsEqual(this ParameterValue self, ParameterValue other) {
            return self.Data.SequenceEqual(other.Data);
        }
    }

    public static class ParameterChangingExtensions
    {
        public static Parameter<ParameterValue> SetZero(this Parameter<ParameterValue> self)
        {
            // Keeps the current byte count, so a two-byte value becomes 0x00, 0x00 with text "0".
            // SetUndefined does the same with 0xFF bytes and text "undefined".
            return self.AddParameterValue(self.Value.Data.Select(_ => (byte)0).ToByteArray(), "0");
        }
        public static Parameter<ParameterValue> SetUndefined(this Parameter<ParameterValue> self)
        {

            return self.AddParameterValue(self.Value.Data.Select(_ => (byte)0xFF).ToByteArray(), "undefined");
        }
    }
}
