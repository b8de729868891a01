using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Classes
{
    public class Lazy<TValue> : IHasValue<TValue>
    {
        TValue value = default;
        bool built;
        readonly Getter<TValue> constructor;
        public static implicit operator TValue(Lazy<TValue> lazy) => lazy.Value;
        public Lazy(Getter<TValue> Constructor) => constructor = Constructor;
        public TValue Value => getValue();

        private TValue getValue()
        {
            // Builds on the first read, and on later reads while the value is null; a null result makes the next read
            // call constructor again.
            if(!built || value == null)
            {
                value = constructor();
                built = true;
            }
            return value;
        }
    }
}
