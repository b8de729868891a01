/*
 * Models one command as a subsystem byte plus parameter bytes and serializes it to a fixed
 * five-byte frame: subsystem, 0xFF, then the parameters. A command can be built from its parts or
 * from a byte sequence whose first byte is the subsystem. Empty and IsValid use subsystem 0 to
 * mean no command.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.DataTypes;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.DeviceCommands
{
    /// <summary>
    /// A command issued to the device
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Command {Name}")]
    public sealed class DeviceCommand : IMayHaveName, DevCommands.ITotallyADeviceCommand
    {

        string name = "";
        public string Name {
            get {
                // An unnamed command shows its serialized bytes instead, so Name is never empty
                // unless set to null.
                if (name == "") return $"{Serialize()}";
                return name;
            }
            set { name = value; }
        }
        public static implicit operator ByteArray(DeviceCommand cmd) => cmd.Serialize();
        public DeviceCommand(byte subsystem, ByteArray parameters)
        {
            Subsystem = subsystem;
            Parameters = parameters;
        }
        public DeviceCommand(byte subsystem) : this(subsystem, new(0)) { }
        /// <summary>
        /// An empty sequence leaves Subsystem at 0 with no parameters. Otherwise every byte after
        /// the first becomes a parameter.
        /// </summary>
        public DeviceCommand(IEnumerable<byte> arr)
        {
            if (arr.Count() > 0) {
                Subsystem = arr.First();
            }
            Parameters = arr.Skip(1).ToByteArray();
        }

        static byte EmptySubsystem = 0;
        /// <summary>
        /// No command issued
        /// </summary>
        public static DeviceCommand Empty => new(EmptySubsystem);

        /// <summary>
        /// Valid needs a non-zero subsystem, at most four parameter bytes and All00() being false.
        /// Empty fails the first test.
        /// </summary>
        public bool IsValid => Subsystem != EmptySubsystem && Parameters.Length <= 4 && !Parameters.All00();
        public byte Subsystem { get; }
        public ByteArray Parameters { get; set; }
        public ByteArray Serialize()
        {
            ByteList ret = ByteList.Create(Subsystem, 0xFF);
            ret.AddRange(Parameters);
            // The frame is set to five bytes whatever the parameter count, for example subsystem,
            // 0xFF, 1, 0, 0 for three parameters 1, 0, 0.
            ret.SetLength(5);
            return ret;
        }
    }
}
