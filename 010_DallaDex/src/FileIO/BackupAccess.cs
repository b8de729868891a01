/*
 * Defines JSON-serialized backup file shapes and adds helpers that turn a DeviceBackup into
 * identity and telemetry objects. BackupFile carries a timestamp plus type and version bytes.
 * DeviceBackup adds device info and factory and user parameter blobs. CollarBackup and
 * TerminalBackup fix the type byte to 1 and 2 and add schedules and stored data, or collar
 * references. TerminalBackup and its nested StoredCollar each build a key string from IDs and CRCs
 * in GenerateKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using LanmeDex.Data;
using LanmeDex.Serialization;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Types;

namespace DallaDex.FileIO
{
    public static class BackupAccessExtensions
    {
        static private ParameterListSerializer listSerializer = new ParameterListSerializer();

        static public IDeviceIdentifier GetDeviceIdentifier(this DeviceBackup self)
        {
            // Only DeviceID comes from the backup; the device type is UNDEFINED and the comm type
            // is File.
            return new DeviceIdentifier(self.Device.DeviceID, DRANOVEXDeviceType.UNDEFINED, CommType.File);
        }
        static public Communication.DeviceTelemetry GetDeviceTelemetry(this DeviceBackup self)
        {
            // Both blobs are parsed by the one shared listSerializer, and .Value is read straight
            // from each result.
            return new Communication.DeviceTelemetry()
            {
                Owner = new HardwareIdentifier(self.GetDeviceIdentifier(), CommIdentifier.UNDEFINED),
                FactoryParameter = listSerializer.Deserialize(self.Config.Factory).Value,
                UserParamter = listSerializer.Deserialize(self.Config.User).Value,
            };
        }
    }

    public abstract class BackupFile : JsonFile, NorleRo.Interfaces.IHasTimestamp
    {
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        public virtual byte FileType { get; set; }
        public virtual byte FileVersion { get; set; } = 1;
    }

    public class DeviceBackup : BackupFile
    {
        public class Configuration
        {
            public byte[] Factory = new byte[0];
            public byte[] User = new byte[0];
        }

        public class Schedule : Configuration, NorleRo.Interfaces.IHasName
        {
            public string Name { get; set; } = "";
            public ushort Type;
        }

        public class StoredData : NorleRo.Interfaces.Named
        {
            public ushort Type;
            public byte[] Data = new byte[0];
        }

        public class DeviceInfo : NorleRo.Interfaces.Named
        {
            public uint DeviceID;
            public short DeviceClass;
        }

        public DeviceInfo Device = new DeviceInfo();
        public Configuration Config = new Configuration();
    }

    public class CollarBackup : DeviceBackup
    {
        /// <summary>
        /// The sealed override pins the type byte to 1 for collar backups, against 2 for terminal
        /// backups.
        /// </summary>
        public sealed override byte FileType { get; set; } = 1;

        public DeviceBackup.Schedule[] Schedules = new DeviceBackup.Schedule[0];
        public DeviceBackup.StoredData[] Data = new DeviceBackup.StoredData[0];
    }

    public class TerminalBackup : DeviceBackup, IHashedFile
    {
        public sealed override byte FileType { get; set; } = 2;

        public class CollarRef
        {
            public uint CollarID;
            public byte DeviceVersion = 1;
            public string   Reference;
        }

        public class StoredCollar : CollarBackup, IHashedFile
        {
            public uint CollarID;

            /// <summary>
            /// Collars stored inside a terminal backup default to version 2, while other backups
            /// default to 1.
            /// </summary>
            override public byte FileVersion { get; set; } = 2;

            public virtual string GenerateKey()
            {
                // Example: collar 42 with 3 data blocks gives "42 3 <factory CRC> <sum of the
                // three block CRCs>". Because the block CRCs are summed, reordering the blocks
                // leaves the key unchanged.
                return $"{CollarID} {Data.Length} {NorleRo.CRC.CRCAlgorithms.CalculateCRC(this.Config.Factory)} {this.Data.Sum(d => NorleRo.CRC.CRCAlgorithms.CalculateCRC(d.Data))}";
            }

            public string SHA { get; set; } = "";

            public byte DeviceVersion = 1;
            public DallaDex.Configuration.DeviceBuilders.TerminalCollarInfoPacket InfoPacket = new DallaDex.Configuration.DeviceBuilders.TerminalCollarInfoPacket();
        }

        public List<CollarRef> StoredCollars = new List<CollarRef>();

        public string SHA { get; set; } = "";

        virtual public string GenerateKey()
        {
            // The key joins the device ID and the CRC of the factory blob, e.g. "1001 <crc>".
            return $"{Device.DeviceID} {NorleRo.CRC.CRCAlgorithms.CalculateCRC(this.Config.Factory)}";
        }
    }
}
