/*
 * Optional backed by callbacks: HasValue reruns the predicate on each read, each Value read builds
 * a new value or returns default, and setting Value does nothing.
 */
using System;

namespace NorleRo.Generics
{
    public class OptionalConstructor<T> : Optional<T>
    {
        Func<bool> valueFunc;
        Func<T> constructFunc;
        public override bool HasValue => valueFunc();
        public override T Value 
        {   
            get => HasValue ? constructFunc() : default;
            set { }
        }
        public OptionalConstructor( Func<bool> hasValue, Func<T> ConstructValue )
        {
            valueFunc = hasValue;
            constructFunc = ConstructValue;
        }
    }
}
