/*
 * Each implementer of IExtendedDriverServices exposes the same static Subject as HardwareEvents
 * unless it overrides that member.
 */
using System.Reactive.Subjects;
using IxdaVel.API;
using NorleRo.Reactive;

namespace IxdaVel.Driver;

public interface IExtendedDriverServices
{
    IObservableList<CommPort> CommPorts { get; }
    IObservable<HardwareEvent> HardwareEvents => ExtendedDriverExtensions.broadcast;
}


internal static class ExtendedDriverExtensions
{
    internal static Subject<HardwareEvent> broadcast = new();
}
