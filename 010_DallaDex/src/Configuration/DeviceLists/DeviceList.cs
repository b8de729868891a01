/*
 * Gives static access to the device list held by the content library. Each Select, Where or Single
 * call builds a new selector over that source with an optional predicate, while Control is one
 * selector created once and shared.
 */
using System;
using System.Linq;

using LanmeDex;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceLists;

public static class DeviceList {

    private static IDeviceList<DRANOVEXDevice> Source => ContentLibrary.DeviceList;



    public static IDeviceList<DRANOVEXDevice> AllDevices => Source;

    /// <summary>
    /// The type argument narrows the result to devices of TDevice, and the predicate filters the
    /// base device type.
    /// </summary>
    public static IDeviceList<TDevice> Select<TDevice>(Predicate<DRANOVEXDevice> filter = null) where TDevice : DRANOVEXDevice => new DeviceListSelector.Select<TDevice>(filter);

    public static IDeviceList<DRANOVEXDevice> Where(Predicate<DRANOVEXDevice> filter = null) => new DeviceListSelector.Where(filter);


    public static IVoidable<DRANOVEXDevice> Single(Predicate<DRANOVEXDevice> filter = null) => new DeviceListSelector.Single<DRANOVEXDevice>(filter);

    public static IVoidable<TDevice> Single<TDevice>(Predicate<DRANOVEXDevice> filter = null) where TDevice : DRANOVEXDevice => new DeviceListSelector.Single<TDevice>(filter);


    /// <summary>
    /// Created once and reused; the Bluetooth polling list searches it for the BLE stick.
    /// </summary>
    public static IDeviceList<ControlDevice> Control { get; } = new DeviceListSelector.Select<ControlDevice>();

}
