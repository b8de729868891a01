/*
 * Wraps values behind getter and setter delegates as properties, adds boolean toggles that keep a
 * local state and forward changes, and tracks an integer selection that publishes added and
 * removed differences. Property<TValue> holds the get and set delegates, which ToggleProperty and
 * OptionalToggleProperty replace with closures over their own state. SelectionEditor stores the
 * current Selection and pushes each effective difference to a subject. SyncFlag runs an action
 * only while no other action holds its flag, and GUIFlag builds on it to drop repeated updates and
 * retry blocked ones after a delay. PerformaceStepper logs how long named steps took.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using NorleRo.CleanUp;
using NorleRo.Formating;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace NorleRo.Classes;

public class DebuggerProperty : ToogleProperty
{
	public DebuggerProperty() : base() { }
	/// <summary>
	/// Passes binding.NotifyChanged as the change callback, so every write through Value notifies
	/// the binding.
	/// </summary>
	public DebuggerProperty(IChangable binding) : this(binding.NotifyChanged) { }

	public DebuggerProperty(Action notifyChanged) : base(notifyChanged)
	{

	}

	public static implicit operator bool(DebuggerProperty prop) => prop.Value;
}

public class ToogleProperty : IProperty<bool>
{
	/// <summary>
	/// Defaults to a no-op so setValue can call it unconditionally; it is replaced only when a
	/// non-null notification is given.
	/// </summary>
	private Action changed = () => { };

	/// <summary>
	/// Reading and writing are independent delegates: the default getter returns false and ignores
	/// SetValue, so a written value is only read back if GetValue reads the same state.
	/// </summary>
	public Func<bool> GetValue { get; set; } = () => false;
	public Action<bool> SetValue { get; init; } = _ => { };

	public Action<bool> SetEnabled { get; init; } = _ => { };

	public ToogleProperty(Action? changedNotification = null)
	{
		if (changedNotification != null)
		{
			changed = changedNotification;
		}
	}

	/// <summary>
	/// Reads the current value through GetValue and writes its negation through setValue, so the
	/// change notification also fires for toggles.
	/// </summary>
	public void Toggle()
	{
		setValue(!Value);
	}

	public bool Value
	{
		get => GetValue();
		set => setValue(value);
	}

	/// <summary>
	/// The setter runs before the notification, so listeners observe the state after the write; the
	/// notification fires even when the value did not change.
	/// </summary>
	private void setValue(bool value)
	{
		SetValue(value);
		changed();
	}
}

public static class GetterExtensions
{


	/// <summary>
	/// Invokes each PredicateGetter once and keeps Item2 of every result whose Item1 is true, in
	/// the original order.
	/// </summary>
	public static IEnumerable<TValue> SelectValids<TValue>(this IEnumerable<PredicateGetter<TValue>> self) => self.Select(predicate => predicate()).Where(res => res.Item1).Select(res => res.Item2);
	public static IEnumerable<TValue> SelectWhere<TKey, TValue>(this IEnumerable<TKey> self, PredicateGetter<TKey, TValue> predicate) => self.Select((item) => predicate(item)).Where(item => item.Item1).Select(item => item.Item2);
	public static bool TryGet<TValue>(this PredicateGetter<TValue> self, [MaybeNullWhen(false)] out TValue onTrue) => self().TryGet(out onTrue);
	public static bool TryGet<TKey, TValue>(this PredicateGetter<TKey, TValue> self, TKey key, [MaybeNullWhen(false)] out TValue onTrue) => self.Invoke(key).TryGet(out onTrue);

	/// <summary>
	/// onTrue is always assigned Item2, even when Item1 is false; MaybeNullWhen(false) tells
	/// callers not to rely on it in that case.
	/// </summary>
	public static bool TryGet<TValue>(this (bool Item1, TValue Item2) self, [MaybeNullWhen(false)] out TValue onTrue)
	{
		onTrue = self.Item2;
		return self.Item1;
	}

	/// <summary>
	/// Calls the getter once and splits the returned pair into the two out parameters.
	/// </summary>
	public static void Unpack<TItem1, TItem2>(this Getter<(TItem1, TItem2)> self, out TItem1 Item1, out TItem2 Item2)
	{
		(Item1, Item2) = self();
	}

}

public class OptionalToggleProperty : ToggleProperty, IOptional
{
    private readonly Optional<bool> optional;
    private bool state = false;

    /// <summary>
    /// True writes the remembered state into the optional; false, which is also the default when
    /// called with no argument, clears it.
    /// </summary>
    public void SetEnabled(bool isEnabled = false)
    {
        if (isEnabled)
        {
            optional.Value = state;
        }
        else
        {
            optional.Clear();
        }
    }
    /// <summary>
    /// base.Toggle already goes through the setter built in the constructor; writing state again
    /// afterwards makes the optional match the new state even when a custom toggle callback handled
    /// the write instead.
    /// </summary>
    public override void Toggle()
    {
        base.Toggle();
        if (optional.HasValue)
        {
            optional.Value = state;
        }

    }
    public bool HasValue => optional.HasValue;

    /// <summary>
    /// Replaces the inherited delegates: writes always update state, but reach the optional (or the
    /// toggle callback) only while it has a value. Example: while cleared, setting true only stores
    /// state; a later SetEnabled(true) copies true into the optional.
    /// </summary>
    public OptionalToggleProperty(Optional<bool> optional, Action<bool>? toggle = null) : base()
    {
        this.optional = optional;
        this.set = new Setter<bool>((value) =>
        {
			if (HasValue)
			{
				if (toggle != null)
				{
					toggle(value);
				}
				else {
					optional.Value = value;
				}
			}
			state = value;
        });
        this.get = new Getter<bool>(() => this.state);
    }
}

public interface IProperty<TValue> : IHasValue<TValue>
{
    TValue Value { get; set; }

    /// <summary>
    /// Captures a fresh local per call, so each returned property has its own storage.
    /// </summary>
    public static IProperty<TValue> Just(TValue value)
    {
        TValue backingField = value;
        return new Property<TValue>(() => backingField, (val) => backingField = val);
    }
}

public class Property<TValue> : IProperty<TValue>
{
    /// <summary>
    /// These defaults return default and discard writes; the getter-only constructor keeps the
    /// discarding setter, so writes to such a property are lost.
    /// </summary>
    protected Getter<TValue> get = () => default;
    protected Setter<TValue> set = (value) => { };
    public static implicit operator TValue(Property<TValue> prop) => prop.Value;
    public TValue Value
    {
        get => get();
        set => set(value);
    }


    public Property(Getter<TValue> getter, Setter<TValue> setter)
    {
        get = getter;
        set = setter;
    }

    /// <summary>
    /// Both closures capture the same local, so the getter returns whatever the setter last stored.
    /// </summary>
    public Property(TValue value)
    {
        TValue backingField = value;
        get = () => backingField;
        set = (v) => backingField = v;
    }

    public Property(Getter<TValue> getter)
    {
        get = getter;
    }

    protected Property() { }
}

/// <summary>
/// Adding a toggle action or overloading it.
/// </summary>
public class ToggleProperty : Property<bool>
{
    /// <summary>
    /// Only the init/toggle constructor uses state; the protected constructor leaves the inherited
    /// defaults for subclasses to replace.
    /// </summary>
    bool state;
    public virtual void Toggle()
    {
        set(!get());
    }

    protected ToggleProperty() { }
    public ToggleProperty(bool init, Action<bool> toggle)
    {
        state = init;
        // state is updated before the callback runs, so a callback that reads Value sees the new
        // value.
        set = value =>
        {
            state = value;
            toggle(value);
        };

        get = () => state;
    }
}


public static class PropertyExtensions
{
    /// <summary>
    /// Seeds a Changeable with the current value, pushes later source changes into it through Set,
    /// and forwards its own changes to setSelf, giving a two-way binding.
    /// </summary>
    public static IDynamicProperty<TValue> AsDynamicProperty<TValue>(this ICanChange<TValue> self, Action<TValue> setSelf)
    {
        var propDisp = new Changeable<TValue>(self.Value);
        self.Subscribe(propDisp.Set, nameof(AsDynamicProperty));
        propDisp.Subscribe(setSelf, nameof(AsDynamicProperty));
        return propDisp;
    }
}

public class SelectionEditor : ICanChange<Selection>
{
    public static implicit operator Selection(SelectionEditor editor) => editor.Value;
    private Changeable<Selection> _selected = new(new Selection(Array.Empty<int>()));

    /// <summary>
    /// Each effective change emits the changed ids with true for added or false for removed;
    /// Changes, Added and Removed are views of this one subject.
    /// </summary>
    private Subject<(Selection, bool)> _changes = new Subject<(Selection, bool)>();
    public int Count => _selected.Value.Count;
    public ISignal Changed => _selected.Changed;
    public Selection Value => _selected.Value;

    public IObservable<Selection> Changes => _changes.Select(i => i.Item1);
    private IObservable<Selection> _valueStream(bool value) => _changes.Where(i => i.Item2 == value).Select(i => i.Item1);
    public IObservable<Selection> Removed => _valueStream(false);
    public IObservable<Selection> Added => _valueStream(true);
    public bool IsSelected(int id) => Value.Contains(id);
    public bool IsSelected(Selection sel) => Value.Contains(sel);
    public void Toogle(int id)
    {
        if (IsSelected(id))
        {
            Remove(id);
        }
        else
        {
            Add(id);
        }
    }
    /// <summary>
    /// Diffs old against new in both directions and returns without any event when nothing differs.
    /// The value is stored before emitting, so subscribers read the new selection, and removals are
    /// emitted before additions. Example: {1,2} set to {2,3} emits removed {1}, then added {3}.
    /// </summary>
    public void Set(Selection selection)
    {
        var removed = _selected.Value.Filter(selection);
        var added = selection.Filter(_selected.Value); // Not found in

        if (removed.Count + added.Count == 0) return;

        _selected.Value = selection;
        if (removed.Count > 0)
        {
            _changes.OnNext((removed, false));
        }

        if (added.Count > 0) _changes.OnNext((added, true));

    }

    /// <summary>
    /// Only ids not already selected are appended and emitted. Example: {1,2} plus {2,5} becomes
    /// {1,2,5} and Added emits {5}.
    /// </summary>
    public void Add(Selection selection)
    {
        var not_in = selection.Filter(Value);
        if (not_in.IsEmpty) return;
        _selected.Value = Value.Concat(not_in);
        _changes.OnNext((not_in, true));
    }
    public void Remove(Selection selection)
    {
        if (Value.Count == 0) return;
        // Only ids actually present are reported as removed, so removing unselected ids emits
        // nothing.
        var in_this = Value.IntersectSelections(selection); // Found in
        if (in_this.IsEmpty) return;
        _selected.Value = Value.Filter(selection);
        _changes.OnNext((in_this, false));
    }
    public void Clear()
    {
        // An empty selection emits nothing; otherwise the whole previous selection is reported as
        // removed.
        if (_selected.Value.NotEmpty)
        {
            var removed = _selected.Value;
            _selected.Value = Selection.Empty;
            _changes.OnNext((removed, false));
        }
    }
}
public static class SelectionEditorExtensions
{
    /// <summary>
    /// Each helper wraps a single id in a one-element Selection and forwards to the Selection
    /// overload.
    /// </summary>
    public static void Remove(this SelectionEditor self, int id) => self.Remove(new Selection(new[] { id }));
    public static void Remove(this SelectionEditor self, IHasID id) => self.Remove(new Selection(new[] { id.ID }));
    public static void Add(this SelectionEditor self, IHasID id) => self.Add(new Selection(new[] { id.ID }));
    public static void Add(this SelectionEditor self, int id) => self.Add(new Selection(new[] { id }));
    public static bool IsSelected(this SelectionEditor self, IHasID id) => self.IsSelected(id.ID);
    public static void Toogle(this SelectionEditor self, IHasID id) => self.Toogle(id.ID);

}

public class GUIFlag : SyncFlag
{
    private bool TimerIsRunning = false;
    /// <summary>
    /// Serves both as the window for skipping a repeated selection and as the retry delay of the
    /// background loop.
    /// </summary>
    public TimeSpan Window { get; init; } = TimeSpan.FromMilliseconds(100);
    private Optional<Timed<Selection>> lastUpdate = new();
    private Selection lastSelection => lastUpdate.Value.Value;
    private IHasTimestamp updateTime => lastUpdate.Value;
    /// <summary>
    /// A stack, so TryPop applies the most recently queued update; older queued ones are dropped by
    /// the Clear after a run.
    /// </summary>
    private ConcurrentStack<(Selection, Action)> Updates = new();
    /// <summary>
    /// The base constructor receives an empty name, which is then overwritten with the caller
    /// member name.
    /// </summary>
    public GUIFlag([CallerMemberName] string source = "") : base("")
    {
        Name = source;
    }

    public void Invoke(Selection state, Action action)
    {

        // Skips the call when the last applied update had an equal selection and its timestamp
        // passes IsMoreRecentThan(Window).
        if (lastUpdate.HasValue && lastSelection.IsEqualSelection(state) && updateTime.IsMoreRecentThan(Window))
        {
            return;
        }
        if (IsFlagged)
        {
            Updates.Push((state, action));

            bool startTimer;
            // The lock makes the check and set of TimerIsRunning atomic, so at most one background
            // loop starts; other callers only push their update.
            lock (Updates)
            {
                startTimer = !TimerIsRunning;
                TimerIsRunning = true;
            }
            if (startTimer)
            {
                Task.Run(async () =>
                {
                    var ran = false;
                    while (!ran)
                    {
                        await Task.Delay(Window);
                        // Locked returns without running the action if the flag is still held when
                        // the delay ends; the queued updates then wait for another delayed run,
                        // which takes the newest one once the flag is free.
                        Locked(() =>
                        {
                            ran = true;
                            if (!Updates.TryPop(out var arguments)) return;
                            arguments.Item2();
                            // Records the applied selection with a timestamp for the
                            // repeated-selection check.
                            lastUpdate.Value = (Timed<Selection>)arguments.Item1;
                        });
                    }
                    Updates.Clear();
                    lock (Updates)
                    {
                        TimerIsRunning = false;
                    }
                });
            }
        }
        else
        {
            // The flag is free, so the action runs at once; Locked still skips it if the flag is
            // taken before the test-and-set.
            Locked(() =>
            {
                action();
                lastUpdate.Value = (Timed<Selection>)state;
            });


        }
    }


}

public class SyncFlag : Named, IFlag
{
    public bool IsFlagged { get; private set; } = false;
    private readonly object flagSync = new();
    public SyncFlag([CallerMemberName] string source = "")
    {
        Name = source;
    }
    /// <summary>
    /// Test-and-set under flagSync lets one caller in; a nested or concurrent call while the flag
    /// is set returns without running its action.
    /// </summary>
    public virtual void Locked(Action action)
    {
        lock (flagSync)
        {
            if (IsFlagged) return;
            IsFlagged = true;
        }
        action();
        IsFlagged = false;
    }
    /// <summary>
    /// Sets the flag without checking it and returns a disposable that clears it; while it is held,
    /// every Locked call is skipped.
    /// </summary>
    public IDisposable Lock()
    {
        IsFlagged = true;
        void unlock()
        {
            IsFlagged = false;
        }
        return Disposables.Do(unlock);
    }
}

public static class IFlagExtensions
{
    static bool LogAttempts => false;
    /// <summary>
    /// The int and IHasID overloads convert their state to a Selection and forward to the Selection
    /// overload below.
    /// </summary>
    public static void Invoke(this GUIFlag self, int state, Action locked, string action = "")
    {
        self.Invoke(new Selection(new[] { state }), locked, action);
    }
    public static void Invoke(this GUIFlag self, IEnumerable<IHasID> state, Action locked, string action = "")
    {
        self.Invoke(state.AsSelection(), locked, action);
    }

    public static void Invoke(this GUIFlag self, Selection state, Action locked, string action = "")
    {
        if (!LogAttempts)
        {
            self.Invoke(state, () =>
            {
                locked();
            });
            return;
        }
        Action lockAndLog = () =>
        {
            locked();
        };

        self.Invoke(state, lockAndLog);
    }

    /// <summary>
    /// Returns a deferred action that goes through Locked on each invocation; the expression text
    /// becomes empty if longer than 100 characters, otherwise it is prefixed with ": ".
    /// </summary>
    public static Action DoLocked(this IFlag self, Action locked, [CallerArgumentExpression("locked")] string action = "")
    {
        action = action.Length > 100 ? "" : ": " + action;
        Action result = () =>
        {
            self.Locked(locked);
        };

        if (LogAttempts) return () =>
        {
            result();
        };
        return result;
    }

    /// <summary>
    /// The argument is ignored; each call runs the parameterless locked action.
    /// </summary>
    public static Action<TValue> DoLocked<TValue>(this IFlag self, Action locked, [CallerArgumentExpression("locked")] string action = "") => (TValue _) => self.DoLocked(locked, action)();
    public static Action<TValue> DoLocked<TValue>(this IFlag self, Action<TValue> locked, [CallerArgumentExpression("locked")] string action = "")
    {
        action = action.Length > 100 ? "" : ": " + action;
        Action<TValue> result = val =>
        {
            self.Locked(() => locked(val));
        };
        if (LogAttempts) return val =>
        {
            // The log label combines the flag name, the expression text and the runtime type name
            // of the value.
            using var perf = new LoggedPerformance($"[Flag] {self.Name}{action} ({val.GetType().FriendlyName()})");
            result(val);
        };
        return result;
    }
}

public static class IHasTimerExtensions
{
    public static string TimePassedString(this IHasTimer self) => self.Timer.TimePassedString();
    public static string TimePassedString(this PerformanceTimer self)
    {
        // A timer with no value yields an empty string.
        if (!self.HasValue) return "";
        return self.Value.TimerString();
    }
}

/// <summary>
/// Logs step durations: starting a step logs the elapsed time of the step before it, the returned
/// disposable logs its own step again, and Dispose logs the last step plus, when it differs from
/// the first, the total since construction under the first step's name.
/// </summary>
public class PerformaceStepper : DisposableObject, IHasTimestamp
{
    public DateTime TimeStamp { get; } = DateTime.Now;

    private class _running : Timed
    {
        public string Name { get; set; } = "";
    }

    private _running? running = null;
    private string? firstName = null;

    public IDisposable Start(string name)
    {
        if (running != null)
        {
            Log.Information(running.Name + " finished in [" + running.TimePassed().TimerString() + "]");
        }
        var here = new _running { Name = name };
        running = here;
        // Only the first started step's name is kept, for the total logged in Dispose.
        firstName = firstName ?? name;
        void finish()
        {
            Log.Information(here.Name + " finished in [" + here.TimePassed().TimerString() + "]");
        }
        return Disposables.Do(finish);
    }

    public override void Dispose()
    {
        base.Dispose();
        if (running != null)
        {
            Log.Information(running.Name + " finished in [" + running.TimePassed().TimerString() + "]");
            if (running.Name != firstName)
            {
                Log.Information(firstName + " finished in [" + this.TimePassed().TimerString() + "]");
            }
        }
    }

}
