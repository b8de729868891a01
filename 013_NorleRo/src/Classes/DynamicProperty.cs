/*
 * Provides properties that read and write through delegates. VirtualProperty holds a protected
 * getter and setter that Value calls. Just and the value constructor keep their storage in a
 * captured local. LazyValue replaces the getter with a cached build. DynamicProperty adds a Signal
 * that fires on sets, and Property.Set wraps a plain value through Just.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace NorleRo.Classes
{
    public static class Property
    {
        public static IProperty<TValue> Set<TValue>(TValue value) => VirtualProperty<TValue>.Just(value);
    }
    public class LazyValue<TValue> : VirtualProperty<TValue>
    {
        public LazyValue(Getter<TValue> constructor)
        {
            var backingField = default(TValue);
            var created = false;
            // constructor runs on the first read and on any read while the cached value is null;
            // a null result is retried on the next read.
            @get = () =>
               {
                   if (!created || backingField == null)
                   {
                       backingField = constructor();
                       created = true;
                   }
                   return backingField;
               };
        }

    }
    public class VirtualProperty<TValue> : IProperty<TValue>
    {
        public static implicit operator TValue(VirtualProperty<TValue> prop) => prop.Value;
        public static implicit operator VirtualProperty<TValue>(TValue val) => Just(val);

        /// <summary>
        /// The captured local is the storage, so each call gets its own independent cell.
        /// </summary>
        public static VirtualProperty<TValue> Just(TValue value)
        {
            var backingField = value;
            return new VirtualProperty<TValue>(() => backingField, val => backingField = val);
        }

        public TValue Value { get => @get(); set => @set(value); }

        public VirtualProperty(Getter<TValue> getter, Setter<TValue> setter) => (@get, @set) = (getter, setter);

        protected Getter<TValue> @get = () => default;
        protected Setter<TValue> @set = _ => { };
        public VirtualProperty(TValue value)
        {
            var backingField = value;
            @get = () => backingField;
            @set = v => backingField = v;
        }
        public VirtualProperty(Getter<TValue> getter) => @get = getter;
        protected VirtualProperty() => (@get, @set) = (() => default, _ => { });
    }

    public class DynamicProperty<TValue> : VirtualProperty<TValue>, IDynamicProperty<TValue>
    {
        private TValue backingField;
        public ISignal Changed => signal;
        /// <summary>
        /// The field initializer runs before every constructor body; the three-argument constructor
        /// then replaces it with the caller's signal.
        /// </summary>
        private Signal signal = new Signal();

        public static implicit operator TValue(DynamicProperty<TValue> prop) => prop.Value;
        public DynamicProperty(TValue init)
        {
            backingField = init;
            @get = () => backingField;
            @set = value =>
            {
                backingField = value;
                signal.Notify();
            };
        }
        public DynamicProperty(Getter<TValue> getter, Setter<TValue> setter) : base(getter, setter) => @set = (TValue value) =>
        {
            setter(value);
            signal.Notify();
        };

        public DynamicProperty(Getter<TValue> getter, Setter<TValue> setter, Signal signal) : base(getter, setter) => this.signal = signal;

        public void Set(TValue val) => Value = val;
        /// <summary>
        /// Writes only backingField and skips the signal. With the getter/setter constructors the
        /// getter does not read this field, so the call has no visible effect.
        /// </summary>
        public void SetSilently(TValue val) => backingField = val;
        public void NotifyChanged() => signal.Notify();
    }
}
