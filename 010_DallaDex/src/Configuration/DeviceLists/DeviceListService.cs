/*
 * Keeps observable lists of connected devices in step with registration events. DeviceListService
 * adds a device when its status becomes Connected and removes it on Disconnected unless it is an
 * RF device. DeviceListBase and DeviceListener both follow such a source list. The base proxies it
 * as a typed list. The listener recomputes a single optional device on every change and then
 * raises Changed, and its subscription lasts until the listener is disposed.
 */
using System;
using System.Runtime.InteropServices;
using DallaDex.Configuration.Devices;
using DallaDex.Devices;
using IxdaVel.Driver;
using IxdaVel.Types;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceLists
{
    public class DeviceListService : ObservableListSource<DRANOVEXDevice>
    {
        /// <summary>
        /// Subscribes to nothing, so this list changes only through calls made on it directly.
        /// </summary>
        public DeviceListService() { }
        public DeviceListService(DeviceRegistration deviceRegistration)
        {
            deviceRegistration.ConnectionEvents.Subscribe(connectHandler);
        }
        /// <summary>
        /// A status other than Connected or Disconnected leaves the list unchanged.
        /// </summary>
        private void connectHandler(DRANOVEXDeviceConnectionStatus e)
        {
            DRANOVEXDevice device = e.Device;
            if (e.Status == DeviceStatus.Connected)
            {
                Add(e.Device);
            }
            if (e.Status == DeviceStatus.Disconnected)
            {
                // RF devices stay in the list when they disconnect; only wired devices are
                // removed.
                if (device.IsRF()) return;
                Remove(e.Device);
            }
        }
    }
    
    public class DeviceListBase<TDevice> : ObservableListProxy<DRANOVEXDevice, TDevice>, IDeviceList<TDevice> where TDevice : DRANOVEXDevice
    {
        /// <summary>
        /// Devices of another type map to an empty Optional, while a matching device converts to a
        /// filled one.
        /// </summary>
        static Optional<TDevice> defaultCast(DRANOVEXDevice device)
            => device is TDevice dranovexDevice ? dranovexDevice : new Optional<TDevice>();

        /// <summary>
        /// Follows the source list, keeping its TDevice devices that pass WhiteFilter (all, unless set).
        /// </summary>
        public DeviceListBase(IObservableList<DRANOVEXDevice> source) : base(source, defaultCast)
        {
        }
        public ICanChange<Optional<TDevice>> MostRecent { get; }
    }

    // the Listener stays active until it is disposed, changes the Value to the last device matching the predicate
    // the blacklist has priority
    public class DeviceListener<TDevice> : DisposableObject, ICanChange<IOptional<TDevice>> where TDevice : DRANOVEXDevice
    {
        public Predicate<TDevice> WhiteList   { get; init; } = dev => true;
        public Predicate<TDevice> BlackList   { get; init; } = dev => false;
        public ISignal Changed { get; }
        private Predicate<TDevice> getPredicate() => dev => WhiteList(dev) && !BlackList(dev);
        public IOptional<TDevice> Value { get; private set; }

        public DeviceListener(IObservableList<DRANOVEXDevice> source)
        {
            var changed = new Signal();
            Changed = changed;
            Value = new Optional<TDevice>();
            // Each notification rescans the whole list, so Value is the last device in list order
            // that passes. For example, with A, B, C and only C blacklisted, Value becomes B, and
            // with no match it is empty.
            source.Subscribe(devices =>
                {
                    // Read on every notification, so WhiteList and BlackList given in an object
                    // initializer, which runs after this constructor, apply from the next
                    // notification on.
                    var predicate = getPredicate();
                    var last = devices.OfType<TDevice>().LastOrDefault(dev => predicate(dev));
                    Value = last is null ? new Optional<TDevice>() : (Optional<TDevice>)last;
                    changed.Notify();
                }, true)
                .DisposeWith(this);
        }
    }
}
