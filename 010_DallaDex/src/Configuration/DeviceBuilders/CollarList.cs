/*
 * Holds the collar identifiers known for one owning device. It decodes raw 5-byte collar records
 * into ID/type pairs, and it keeps the list in step with new selections or single additions,
 * removals and replacements.
 */
using System.Collections.Generic;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public class CollarList : List<IDeviceIdentifier>
{
    public DRANOVEXDevice Owner { get; init; } = DRANOVEXDevice.UNDEFINED;

    public CollarList() { }

    public CollarList(IEnumerable<IDeviceIdentifier> collars) : base(collars) { }


    #region Factory
    /// <summary>
    /// Extract Device ID's from given byte array received by BLE Stick
    /// </summary>
    public static IEnumerable<(uint ID, byte type)> ExtractCollarIDs(ByteArray array)
    {
        // Records here are 5 bytes: four little-endian ID bytes, then a single byte read as the
        // type code and narrowed to byte.
        return array.Batch(5, true)
            .Select((batch) =>
            {
                int id = FromByteArrayDeserializers.ToInt(batch.Take(4), Endian.Little);
                int type = FromByteArrayDeserializers.ToInt(batch.Skip(4), Endian.Little);

                return ((uint)id, (byte)type);
            });
    }
    #endregion


    #region Update
    public void UpdateDeviceList(IEnumerable<IDeviceIdentifier> collarList)
    {
        // An unchanged selection returns early, so the list and its order stay untouched.
        if (collarList.IsEqualSelection(this)) { return; }

        var kept = this.ApplySelection(collarList);
        var added = collarList.FilterSelection(this);

        // The list is rebuilt in place. Entries kept from the current list come first and newly
        // added ones follow, so the existing order leads.
        Clear();
        AddRange(kept);
        AddRange(added);
    }


    public void Replace(IDeviceIdentifier collar, DRANOVEXDevice registratedDevice)
    {
        // Only the first entry with the same ID is removed. The registered device is then inserted
        // at the front through AddDevice.
        this.RemoveFirstWhere((stored) => stored.ID == collar.ID);
        AddDevice(registratedDevice);
    }


    public void RemoveDevice(IDeviceIdentifier identifier)
    {
        this.RemoveID(identifier);
    }


    public void AddDevice(IDeviceIdentifier identifier)
    {
        // Inserting at index 0 keeps the most recently added device first.
        Insert(0, identifier);
    }
    #endregion

}
