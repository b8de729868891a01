/*
 * Record that pairs a name with a value. An implicit conversion builds it from a (string, value)
 * tuple, and Deconstruct splits it back, as in var (n, v) = nv.
 */
using System.Collections.Generic;
using System.Linq;
namespace NorleRo.Interfaces
{
    public record NamedValue<TType> : IHasName, IHasValue<TType>
    {
        public NamedValue(string Name, TType Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
        public string Name { get; init; }
        public TType Value { get; init; }
        public static implicit operator NamedValue<TType>((string, TType) tuple) => new NamedValue<TType>(tuple.Item1, tuple.Item2);
        /// <summary>
        /// Produces "Name : Value".
        /// </summary>
        public override string ToString() => $"{Name} : {Value}";
        public void Deconstruct(out string Name, out TType Value)
        {
            Name = this.Name;
            Value = this.Value;
        }
    }
}
