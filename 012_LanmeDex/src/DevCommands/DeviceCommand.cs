/*
 * Holds one device command as a subsystem byte followed by parameter bytes. It can be built from
 * parts or from a raw byte sequence, and Serialize writes it back out in the same layout.
 */
using System.Collections;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace LanmeDex.DevCommands;

public sealed class DeviceCommand : IMayHaveName, ITotallyADeviceCommand
{
    string name = "";
    /// <summary>
    /// When no name has been set, the name falls back to the text of the serialized bytes.
    /// </summary>
    public string Name { get => (name != "") ? name : $"{Serialize()}"; set => name = value; }

    private static byte EmptySubsystem = 0x00; 
    public static DeviceCommand Empty => new DeviceCommand(EmptySubsystem);

    /// <summary>
    /// Valid only with a nonzero subsystem and exactly three parameter bytes, which is the shape
    /// setFirst and setSecond produce.
    /// </summary>
    public bool IsValid => Subsystem != EmptySubsystem && Parameters.Length == 3;

    public DeviceCommand(byte subsystem, ByteArray parameters)
    {
        this.Subsystem = subsystem;
        this.Parameters = parameters;
    }

    public DeviceCommand(byte subsystem) : this(subsystem, new ByteArray(0)) { }

    /// <summary>
    /// An empty sequence leaves Subsystem at 0x00, which IsValid rejects. For example, {0x05, 0x04,
    /// 0x00, 0x00} gives subsystem 0x05 and parameters {0x04, 0x00, 0x00}.
    /// </summary>
    public DeviceCommand(IEnumerable<byte> arr)
    {
        if (arr.Count() > 0) Subsystem = arr.First();
        this.Parameters = arr.Skip(1).ToByteArray();
    }

    public byte Subsystem { get; }

    public ByteArray Parameters { get; set; }

    public ByteArray Serialize() => new byte[] { Subsystem }.Concat(Parameters).ToByteArray();
}
