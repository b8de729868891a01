/*
 * Parses a packet into device identifiers: each 6-byte group becomes one identifier, with its
 * first four bytes as the id and its remaining bytes as a type code, tagged with the packet's
 * source.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;

namespace LanmeDex.Models;

public class CollarList
{
    public static List<IDeviceIdentifier> Create(ByteArray packet, CommType source)
    {
        return new CollarList(packet, source).DeviceList;
    }

    public List<IDeviceIdentifier> DeviceList = new();

    public CollarList(ByteArray packet, CommType source)
    {
        //32bit = esn 
        //16bit = type
        DeviceList = packet
            .Batch(6)
            .Select(b => asIdentifier(b, source))
            .ToList();
    }

    private DRANOVEXDeviceType getType(int typeCode)
    {
        // Sets bit 8 on the code, e.g. type code 0x23 becomes device type 0x123.
        return (DRANOVEXDeviceType)(0x100 | typeCode);
    }

    private IDeviceIdentifier asIdentifier(ByteArray arr, CommType source)
    {
        uint id = (uint)arr.Take(4).ToByteArray().ToInt();
        var type = getType(arr.Skip(4).ToByteArray().ToInt());

        return new DeviceIdentifier(id, type, source);
    }
}
