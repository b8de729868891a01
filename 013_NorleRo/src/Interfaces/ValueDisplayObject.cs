/*
 * Displayable with a typed value set only at construction. Constructors without a value leave it
 * at default, and the private setter keeps it fixed from outside.
 */
using NorleRo.Attributes;


namespace NorleRo.Interfaces
{
    public class ValueDisplayObject<TValue> : Displayable, IValueDisplayObject<TValue>
    {
        public TValue Value { get; private set; }

        public ValueDisplayObject(string DisplayName) : base(DisplayName) { }

        public ValueDisplayObject(string DisplayName, TValue value) : base(DisplayName) => Value = value;

        public ValueDisplayObject(string DisplayName, string Discription) : base(DisplayName, Discription) { }

        public ValueDisplayObject(string DisplayName, string Discription, TValue value) : base(DisplayName, Discription) => Value = value;
    }
}
