/*
 * Extension methods that connect a device by identifier. The overload taking a control device
 * hands the work to a shared registration listener, and routes linked identifiers through a shared
 * LinkedAccessController. The overload without one returns an already known connection, or else
 * connects through the first RF remote stick in the device lists.
 */
using System;
using System.Linq;

using System.Threading.Tasks;
using System.Reactive.Linq;

using DallaDex.Devices;
using DallaDex.Configuration;
using DallaDex.Configuration.DeviceLists;

using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Linq;

using LanmeDex;
using IxdaVel.Types;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using IxdaVel;
using IxdaVel.Communication;
using DallaDex.Processing;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public static class DeviceConnectCommExtensions
    {
        /// <summary>
        /// Static, so every connect call on every IConnectComm goes through the same listener.
        /// </summary>
        static DeviceRegistrationListener registrationListener = new DeviceRegistrationListener();

        static LinkedAccessController linkedAccess = new();
        /// <summary>
        /// Tries to connect to given <paramref name="scope"/> using <paramref name="controldevice"/>. 
        /// </summary>
        public static Task<Failable<DRANOVEXDevice>> ConnectDevice(this IConnectComm comm, ControlDevice controldevice, IDeviceIdentifier scope)
        {
            Func<Task<Failable<DRANOVEXDevice>>> connectTaskLaunch = () => registrationListener.ConnectIdentifier(comm, controldevice, scope);


            // For a linked identifier the launcher is handed to linkedAccess unstarted; any other
            // identifier connects at once.
            if (scope is LinkedDeviceIdentifer linkedScope)
                return linkedAccess.Connect(linkedScope, connectTaskLaunch);
            else
                return connectTaskLaunch(); //dont link
        }

        private static bool tryGetAnyRemoteStick(out RFRemoteStick stick)
        {
            // Takes the first RFRemoteStick in DeviceLists.AllDevices; with none, stick is null
            // and the method returns false.
            stick = DeviceLists.AllDevices.SelectType<RFRemoteStick>().FirstOrDefault()!;
            return stick != null;

        }
        public static async Task<Failable<DRANOVEXDevice>> ConnectDevice(this IConnectComm comm, IDeviceIdentifier scope)
        {
            // A connection the listener already knows is returned without contacting any device;
            // when no stick exists, the result is a RemoteStickMissingException failure.
            if (registrationListener.IsConnected(scope, out var device))
                return device;

            if (!tryGetAnyRemoteStick(out var stick))
                return new RemoteStickMissingException(scope);

            return await comm.ConnectDevice(stick, scope);
        }
    }
}
