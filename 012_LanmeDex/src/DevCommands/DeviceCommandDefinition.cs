/*
 * Gathers device commands by reflection and documents them as text tables. Command factories
 * expose each command as a public property, and reading it builds the command. GetDefined walks a
 * definitions object's properties and recurses into nested definition groups. AllDefined holds
 * every command from the factory properties of DeviceCommands. PrintDocumentation renders one
 * table per factory, grouped by definitions property. The nested classes supply the concrete
 * commands, each tied to one subsystem byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanmeDex.DeviceCommands;
using LanmeDex.Types;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Reflexion;
using NorleRo.StringFormating;

namespace LanmeDex.DevCommands
{
    /// <summary>
    /// Collects and documents the defined device commands
    /// </summary>
    public static class DeviceCommandDefinition
    {
        /// <summary>
        /// Built from the static factory properties of DeviceCommands when this class's static
        /// field initializes, and shared by every caller afterwards.
        /// </summary>
        public static List<DeviceCommand> AllDefined => defined.Value;

        /// <summary>
        /// Collects every public DeviceCommand property value on a factory, so each listed command
        /// is built fresh by its getter.
        /// </summary>
        static List<DeviceCommand> getDefined(object instance)
            => instance.GetType().GetPublicPropertyValues<DeviceCommand>(instance).ToList();

        public static List<DeviceCommand> GetDefined(this IDeviceCommandDefinitions instance)
        {
            List<DeviceCommand> ret = new();
            foreach (PropertyInfo property in instance.GetType().GetProperties()) {
                // The factory test must come first because DeviceCommandFactory itself implements
                // IDeviceCommandDefinitions, and a factory sent down the recursive branch would
                // yield no commands.
                if (property.PropertyType.Is<DeviceCommandFactory>()) {
                    object factory = property.GetValue(instance, null);
                    ret.AddRange(getDefined(factory));
                }
                else if (property.PropertyType.Is<IDeviceCommandDefinitions>()) {
                    object definitions = property.GetValue(instance, null);
                    // Recursion lets definition groups nest to any depth, with each level's
                    // factories added in property order.
                    ret.AddRange(((IDeviceCommandDefinitions)definitions).GetDefined());
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads each static DeviceCommandFactory property of DeviceCommands, expands it into its
        /// commands and flattens the per-factory lists into one list.
        /// </summary>
        static List<DeviceCommand> getDefined()
            => new StaticPropertyParser<DeviceCommandFactory>(typeof(DeviceCommands))
                .GetPropertyValues()
                .Select(f => getDefined(f))
                .Flatten<DeviceCommand>()
                .ToList();

        public static string PrintDocumentation()
        {
            string ret = "Defined Device Commands\n";
            ret += "(References class: " + typeof(DeviceCommands).FullName + "\n\n";
            // A property holding a bare factory gets one table under its own name. Any other
            // definitions object gets a heading, then one tab-indented table for each public
            // factory property it exposes.
            foreach (var (property, definitions) in new StaticPropertyParser<IDeviceCommandDefinitions>(typeof(DeviceCommands)).GetProperties()) {
                if (definitions is DeviceCommandFactory factory) {
                    ret += property.Name + " Device Commands:\n";
                    ret += generateCommandTable(factory);
                }
                else {
                    ret += property.Name + " Command Definitions\n";
                    foreach (PropertyInfo factoryProperty in definitions.GetType().GetPublicProperties<DeviceCommandFactory>()) {
                        ret += "\t" + factoryProperty.Name + " Device Commands:\n";
                        DeviceCommandFactory subFactory = (DeviceCommandFactory)factoryProperty.GetValue(definitions);
                        ret += generateCommandTable(subFactory) + "\n";
                    }
                }
                ret += "\n\n";
            }
            return ret;
        }

        static string generateCommandTable(DeviceCommandFactory instance)
        {
            IEnumerable<DeviceCommand> commands = instance.GetType().GetPublicPropertyValues<DeviceCommand>(instance);
            string[] header = new string[] { "Command Name", "Subsystem", "Command Array" };
            // Subsystem is printed as two hex digits. The last column is the serialized five-byte
            // form, for example subsystem, 0xFF, 2, 0, 0 for a command built with
            // SetFirstParameter(2).
            IEnumerable<string[]> rows = commands.Select(c => new string[] { c.Name ?? "", $"{c.Subsystem:x2}", $"{c.Serialize()}" });
            // The two tabs nest the table under its heading, which has either no indentation or
            // one tab.
            return StringFormater.AddIndentation(new ASCII_Table(header, rows).GenerateTable(), "\t\t");
        }

        /// <summary>
        /// getDefined() is called here, not deferred, so the Lazy is created already holding the
        /// finished list.
        /// </summary>
        static Lazy<List<DeviceCommand>> defined = new(getDefined());

        /// <summary>
        /// Magnetometer commands put the command number in the first parameter byte.
        /// </summary>
        public sealed class Magnetometer : DeviceCommandFactory
        {
            public DeviceCommand EreaseData => SetFirstParameter(1).Named("Erease Magnetometer Data");
            public DeviceCommand Monitor => SetFirstParameter(3).Named("Montitor Magnetometer Command");
            protected override byte Subsystem { get; } = (byte)DeviceSubsystem.MAGNETOMETER;
        }

        public sealed class UHF_Radio : DeviceCommandFactory
        {
            public DeviceCommand SensibilityTest => SetFirstParameter(4).Named("Sensibility Test");
            protected override byte Subsystem { get; } = (byte)DeviceSubsystem.UHF_COMMUNICATION;
        }

        /// <summary>
        /// System-level commands use the plain SYSTEM subsystem. The RunCam System group below sets
        /// the timeout bit on that same subsystem.
        /// </summary>
        public sealed class Firmware : DeviceCommandFactory
        {
            public DeviceCommand RequestBootloader => SetFirstParameter(1).Named("Jump To Bootloader");
            public DeviceCommand FirmwareJump => SetFirstParameter(2).Named("Jump to Firmware");
            public DeviceCommand EreaseFirmware => SetFirstParameter(3).Named("Erease Firmware");
            protected override byte Subsystem { get; } = (byte)DeviceSubsystem.SYSTEM;
        }

        /// <summary>
        /// Groups three factories under one name so GetDefined and PrintDocumentation treat them as
        /// a nested definition set. Radio reuses the outer UHF_Radio and keeps its subsystem
        /// without the timeout bit.
        /// </summary>
        public sealed class RunCam : IHasName, IDeviceCommandDefinitions
        {
            public string Name => "RunCam Device Commands";
            public UHF_System System { get; } = new();
            public UHF_Radio Radio { get; } = new();
            public UHF_Camera Camera { get; } = new();

            public sealed class UHF_System : DeviceCommandFactory
            {
                /// <summary>
                /// ORs 0x80 onto SYSTEM. These commands carry their number in the second parameter
                /// byte, so ClearResetCounters has parameters 0, 3, 0.
                /// </summary>
                protected override byte Subsystem => useTimeoutProtocol((byte)DeviceSubsystem.SYSTEM);
                public DeviceCommand ClearResetCounters => SetSecondParameter(3).Named("Clear Reset Counters");
                public DeviceCommand EreaseUserConfig => SetSecondParameter(4).Named("Erease User Config");
                public DeviceCommand EreaseLogFile => SetSecondParameter(5).Named("Erease Log File");
            }

            public sealed class UHF_Camera : DeviceCommandFactory
            {
                /// <summary>
                /// Camera commands set the timeout bit and number from 0, so StateCheck has
                /// parameters 0, 0, 0.
                /// </summary>
                protected override byte Subsystem => useTimeoutProtocol((byte)DeviceSubsystem.CAMERA_CONTROL);
                public DeviceCommand StateCheck => SetFirstParameter(0).Named("State Check");
                public DeviceCommand TakePhoto => SetFirstParameter(1).Named("Take Photo");
                public DeviceCommand Record10Seconds => SetFirstParameter(2).Named("Record 10 second Video");
                public DeviceCommand FunctionalityTest => SetFirstParameter(3).Named("Functionality Test");
                public DeviceCommand CameraUpdate => SetFirstParameter(4).Named("Camera Firmware Update");
            }
        }
    }
}
