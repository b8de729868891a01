/*
 * Defines GUI and bus log-mode options, a log callback taking the sender and a string getter, plus
 * contracts exposing an invoker handle or signing a value.
 */
using System.Reactive.Subjects;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Threading;

#nullable disable warnings

namespace NorleRo.Logging;

public enum GUILogMode
{
    All,
    Assert,
    OptIn
}
public enum BusLogMode
{
    All,
    In,
    Assert,
    Off
}
public delegate void LogDelegate(IOwner sender, Getter<string> Event);

public interface IInvoke
{
    Invoker Handle { get; }
}

public interface ITrack<TValue>
{
    TValue Sign(LogSigniature signature);
}

#nullable restore
