/*
 * Driver entry point: starts a device scan and exposes the command endpoint, connection events and
 * an observable comm port list.
 */
using System;
using IxdaVel.Communication;
using IxdaVel.Driver;

namespace IxdaVel
{
    public interface IDriverAPI
    {
        void ScanForDevices();
        DriverEndpoint DeviceCommands { get; }
        IObservable<DeviceConnectionEvent> ConnectionEvents { get; }
        NorleRo.Reactive.IObservableList<CommPort> CommPorts { get; }
    }
}
