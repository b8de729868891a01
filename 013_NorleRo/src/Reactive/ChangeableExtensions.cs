/*
 * Extension helpers that turn the Changed signal of ICanChange sources into value callbacks. They
 * cover single-source subscriptions with different first-call rules, tuple forms that combine two
 * or three sources, Update, and a Select that maps a source. Every handler reads Value when the
 * signal fires, so it sees the value current at that moment rather than a value carried by the
 * signal. The combined forms gather their separate subscriptions into one disposable, so disposing
 * it ends all of them.
 */
using System;
using System.Diagnostics;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Types;

namespace NorleRo.Reactive;
using System.Runtime.CompilerServices;

[DebuggerStepThrough]
public static class ChangeableExtensions
{
    public static IDisposable Subscribe<TValue1, TValue2, TValue3>(
        this (ICanChange<TValue1> obj1, ICanChange<TValue2> obj2, ICanChange<TValue3> obj3) self,
        Action<TValue1, TValue2, TValue3> onChanged)
    {
        // Built on the two-source form. A change of obj1 or obj2 calls onChanged with obj3's
        // current value, and a change of obj3 reads all three values fresh.
        return ((self.obj1, self.obj2)
                .Subscribe((a, b) => onChanged(a, b, self.obj3.Value)),
                self.obj3.Subscribe(i => onChanged(self.obj1.Value, self.obj2.Value, self.obj3.Value)))
            .Collect();
    }

    public static IDisposable Subscribe<TValue1, TValue2>(
        this (ICanChange<TValue1> obj1, ICanChange<TValue2> obj2) self, Action<TValue1, TValue2> onChanged)
    {
        // Each source gets its own subscription. A change on one side passes the new value
        // together with the other side's current value.
        return (self.obj1.Subscribe(val => onChanged(val, self.obj2.Value)),
                self.obj2.Subscribe(val => onChanged(self.obj1.Value, val)))
            .Collect();
    }

    public static void Update<TValue>(this Changeable<TValue> self, Action<TValue> withValue)
    {
        // withValue gets the current value, and Set is then called with that same value, so
        // changes made inside the callback are applied through Set.
        withValue(self);
        self.Set(self.Value);
    }

    public static IDisposable OnChanged(this ICanChange self, Action onChanged, bool callOnCreation = true)
    {
        // With callOnCreation, onChanged runs once before the subscription exists, and then once
        // for each signal.
        if (callOnCreation)
            onChanged();
        return self.Changed.Subscribe(onChanged);
    }

    public static IDisposable SubscribeOptional<TChangeOptional>(this TChangeOptional self,
        Action<bool> objectChanged) where TChangeOptional : ICanChange, IOptional
    {
        // The handler receives only the HasValue state at signal time, never the value itself.
        return self.Changed.Subscribe(() => objectChanged(self.HasValue));
    }

    public static IDisposable SubscribeNext<TValue>(this ICanChange<TValue> self, Action<TValue> onChanged,
        [CallerMemberName] string caller = "")
    {
        return self.Changed.Subscribe(() => onChanged(self.Value), caller);
    }

    public static IDisposable SubscribeWithValue<TValue>(this IVoidable<TValue> self, Action<TValue> onChanged,
        [CallerMemberName] string caller = "")
    {
        Action<IOptional<TValue>> invokeIfSet = optional =>
        {
            if (optional.HasValue)
                onChanged(optional.Value);
        };
        // First call, made right away: self is read through IOptional<TValue> and the handler runs
        // only if a value is present. After that it runs on each signal while a value is held, and
        // a cleared state produces no call.
        invokeIfSet((IOptional<TValue>)self);

        return self.Changed.Subscribe(() =>
        {
            if (self.HasValue)
                onChanged(self.Value);
        });
    }

    public static IDisposable Subscribe<TValue>(this ICanChange<TValue> self, Action<TValue> onChanged,
        [CallerMemberName] string caller = "")
    {
        var disp = self.Changed.Subscribe(() => onChanged(self.Value), caller);

        // The subscription is made first, and then the handler fires immediately only for a
        // non-null value. A value type is never null, so an int of 0 still gives the first call,
        // while a null reference waits for the first signal.
        if (self.Value != null)
            onChanged(self.Value);

        return disp;
    }

    /// <summary>
    /// With callOnCreation the handler also runs once right away with the current value, null
    /// included.
    /// </summary>
    public static IDisposable Subscribe<TValue>(this ICanChange<TValue> self, Action<TValue> onChanged,
        bool callOnCreation, [CallerMemberName] string caller = "")
    {
        var disp = self.Changed.Subscribe(() => onChanged(self.Value), caller);
        if (callOnCreation)
            onChanged(self.Value);
        return disp;
    }

    /// <summary>
    /// Calls the handler only while the optional holds a value; with fireFirst it also runs once
    /// right away with the current value, if there is one.
    /// </summary>
    public static IDisposable SubscribeNotNull<TValue>(this ICanChange<IOptional<TValue>> self, Action<TValue> onValue,
        bool fireFirst = false, [CallerMemberName] string caller = "")
        => self.Subscribe(optional =>
        {
            // The optional itself may be null as well as empty, for example on the callOnCreation
            // pass, so both cases are skipped.
            if (optional != null && optional.HasValue)
                onValue(optional.Value);
        }, fireFirst, caller);

    public static ICanChange<TTarget> Select<TSource, TTarget>(this ICanChange<TSource> self,
        Cast<TSource, TTarget> transform)
    {
        // Nothing is copied. The result shares the source's Changed signal and runs transform on
        // every read of Value, so transform runs once per read rather than once per change.
        return new ReadOnlyChangingObject<TTarget>(self.Changed, () => transform(self.Value));
    }
}
