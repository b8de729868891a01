/*
 * Chooses which callback or value applies for a release mode. ReleaseContext's static helpers
 * build a ReleaseContextWrapper with actions for the Debug, Production and Customer slots, then
 * invoke the one matching the wrapper's mode. Slots left unset are no-ops. The mode comes from
 * AppReleaseContext.getMode, which starts from Production, and CurrentContext likewise returns
 * Production.
 */
using NorleRo.Classes;

namespace NorleRo.Helpers;
public class AppReleaseContext
{
    protected virtual bool ForceBuildConfiguration { get; } = true;
    public static ReleaseMode DebugMode { get; set; }
    protected ReleaseMode Mode => this.getMode();

    /// <summary>
    /// DebugMode takes over only when the build configuration isn't forced and the mode is Debug.
    /// From the Production start shown here, getMode returns Production.
    /// </summary>
    private ReleaseMode getMode()
    {
        ReleaseMode mode = ReleaseMode.Production;

        if (!ForceBuildConfiguration && mode == ReleaseMode.Debug && mode != DebugMode)
            mode = DebugMode;

        return mode;        
    }
}

public class ReleaseContext
{
    public static bool DebugOnly => CurrentContext() == ReleaseMode.Debug;

    public static bool NotOnDebug => !DebugOnly;
    /// <summary>
    /// Runs a only in Debug mode.
    /// </summary>
    public static void OnDebug(Action a)
    {
        new ReleaseContextWrapper()
        {
            OnDebug = a
        }.Invoke();
    }

    /// <summary>
    /// Runs the action in Debug and Production, but not in Customer.
    /// </summary>
    public static void ExceptCustomer(Action a)
    {
        new ReleaseContextWrapper()
        {
            OnDebug = a,
            OnProduction = a
        }.Invoke();
    }
    /// <summary>
    /// The first action runs in Customer mode, the second in Debug and Production.
    /// </summary>
    public static void Customer(Action Customer, Action notCustomer)
    {
        new ReleaseContextWrapper()
        {
            OnCustomer = Customer,
            OnDebug = notCustomer,
            OnProduction = notCustomer
        }.Invoke();
    }
    public static void Customer(Action action)
    {
        new ReleaseContextWrapper()
        {
            OnCustomer = action,
        }.Invoke();
    }

    public static void Production(Action action)
    {
        new ReleaseContextWrapper()
        {
            OnProduction = action,
        }.Invoke();
    }

    public static ReleaseMode CurrentContext()
    {
        return ReleaseMode.Production;
    }
}

public class ReleaseContextWrapper : AppReleaseContext
{
    public Action OnDebug { get; init; } = () => { };
    public Action OnProduction { get; init; } = () => { };
    public Action OnCustomer { get; init; } = () => { };

    protected override bool ForceBuildConfiguration => false;

    /// <summary>
    /// Enum values not listed fall back to OnDebug. Unset slots are empty actions, so a mode with
    /// no action assigned does nothing.
    /// </summary>
    public void Invoke()
    {
        Action action = Mode switch
        {
            ReleaseMode.Debug => this.OnDebug,
            ReleaseMode.Customer => this.OnCustomer,
            ReleaseMode.Production => this.OnProduction,
            _ => this.OnDebug
        };
        action();
    }
}

/// <summary>
/// Each slot defaults to defaultValue. Get, and therefore the implicit conversion, returns
/// OnRelease.
/// </summary>
public class ReleaseContextWrapper<TReturn>(TReturn defaultValue)
{
    public TReturn OnDebug { get; init; } = defaultValue;
    public TReturn OnRelease { get; init; } = defaultValue;
    public TReturn OnCustomer { get; init; } = defaultValue;

    public static implicit operator TReturn(ReleaseContextWrapper<TReturn> context) => context.Get();

    public TReturn Get()
    {
        return this.OnRelease;
    }
}
