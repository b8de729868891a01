/*
 * Caches identified devices in two stores: devices that must be connected to, keyed by their
 * identifier, and locally attached devices, keyed by comm identifier. A third slot remembers only
 * the latest non-specific update for a device that must be connected to, paired with its comm
 * identifier. Lookups route by key: MustConnect keys go to the remote store, hardware keys go to
 * the local store by comm identifier, and any other key is matched by ID across both stores.
 * DeviceIdentification reads and fills this cache so that it can skip identifying a device again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanmeDex;
using LanmeDex.Qualifiers;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using System.Xml.Linq;

namespace DallaDex.Devices;

public class DeviceCache : ICache<IDeviceIdentifier, DRANOVEXDevice> {

    /// <summary>
    /// Subclass that exposes the stored values; its overrides only forward to the base cache.
    /// </summary>
    private class cache<TKey,TVal> : Cache<TKey, TVal> where TKey: notnull {

        public IEnumerable<TVal> Values => this.localCache.Values;
        public override bool CacheHit(TKey key) {
            return base.CacheHit(key);
        }

        public override bool TryGet(TKey key, out TVal value) {
            return base.TryGet(key, out value);
        }

    }

    private cache<CommIdentifier, DRANOVEXDevice> usbDevices = new cache<CommIdentifier, DRANOVEXDevice>();

    private cache<IDeviceIdentifier, DRANOVEXDevice> remoteDevices = new cache<IDeviceIdentifier, DRANOVEXDevice>();

    /// <summary>
    /// Holds a single pair, and each new update of that kind replaces the previous one.
    /// </summary>
    private Optional<(CommIdentifier comm, DRANOVEXDevice device)> lastRFUpdate = new Optional<(CommIdentifier, DRANOVEXDevice)>();



    private DRANOVEXDevice[] _debug => usbDevices.Values.Concat(remoteDevices.Values).ToArray();

    /// <summary>
    /// The lastRFUpdate slot is not counted.
    /// </summary>
    public int Count => this.usbDevices.Count + this.remoteDevices.Count;

    public IEnumerable<DRANOVEXDevice> USBDevices(IEnumerable<HardwareIdentifier> identifier) {
        // Identifiers with no cached local device are dropped, so the result can be shorter than
        // the input.
        return identifier.SelectNotNull((HardwareIdentifier i) => (this.usbDevices.TryGet(i.CommIdentifier, out var value)) ? value : null);
            
    }

    public bool CacheHit(IDeviceIdentifier key) {
        return this.TryGet(key, out _);
    }

    public DRANOVEXDevice Get(IDeviceIdentifier key) {
        if (!this.TryGet(key, out DRANOVEXDevice value)) {
            // A miss in TryGet becomes an ArgumentException.
            throw new ArgumentException();
        }
        return value;
    }

    public bool TryGet(IDeviceIdentifier key, out DRANOVEXDevice value) {
        if (key.MustConnect()) {
            return this.remoteDevices.TryGet(key, out value);
        }


        if (key is HardwareIdentifier hardware) {
            return this.usbDevices.TryGet(hardware.CommIdentifier, out value);
        }

        // Reached only for keys that neither must connect nor are hardware identifiers.
        return this.TryFind(key, out value);
    }

    public bool TryFind(IDeviceIdentifier key, out DRANOVEXDevice value) {
        var cache = this.usbDevices.Values.Concat(this.remoteDevices.Values);
        // Local devices are searched before remote ones, and the first device with a matching ID
        // wins.
        value = cache.Where(dev => dev.ID == key.ID).FirstOrDefault();
        return value is not null;
    }

    /// <summary>
    /// The lastRFUpdate slot is checked first, so when its comm identifier also exists in the local
    /// store, the slot's device is returned.
    /// </summary>
    public bool TryGet(CommIdentifier comm, out DRANOVEXDevice value) {
        value = null;
        if (this.lastRFUpdate.HasValue(out var cache) && cache.comm.Equals(comm)) {
            value = cache.device;
        } else if (usbDevices.TryGet(comm, out var device)) {

            value = device;
        }
        return value is not null;
    }

    public void Update(DRANOVEXDevice device) => Update(device, device);

    /// <summary>
    /// A MustConnect key for a specific device goes to the remote store, a non-specific MustConnect
    /// hardware key only replaces lastRFUpdate, and any other MustConnect key is ignored. Other
    /// hardware keys go to the local store, and all remaining keys store nothing.
    /// </summary>
    public void Update(IDeviceIdentifier key, DRANOVEXDevice value) {
        if (key.MustConnect()) {
            if (key.IsSpecificDevice()) {
                this.remoteDevices.Update(key, value);
                return;
            }

            if (key is HardwareIdentifier hardware) {
                lastRFUpdate.Value = (hardware.CommIdentifier, value);
            }

            return;
        }

        if (key is HardwareIdentifier usbHardware) {
            this.usbDevices.Update(usbHardware.CommIdentifier, value);
        }
        return;
    }

    /// <summary>
    /// Only the remote store's keys are listed.
    /// </summary>
    public IEnumerable<IDeviceIdentifier> StoredKeys() => this.remoteDevices.StoredKeys();

    /// <summary>
    /// Removes the remote entry by key and the first local device with the same ID; the
    /// lastRFUpdate slot is left unchanged.
    /// </summary>
    public void Remove(IDeviceIdentifier identifier) {
        remoteDevices.Remove(identifier);
        var hardware = usbDevices.Values.Where(id => id.ID == identifier.ID).FirstOrDefault(); 
        if (hardware is not null) {
            usbDevices.Remove(hardware.CommIdentifier);
        }
    }

}
