/*
 * Builds the binary header placed before downloaded data and returns it as bytes.
 * GenerateDataHeader returns a device-access function that fills in the device ID, the current
 * time, the firmware version and the data type. It then reads the sensor range and temperature
 * mode parameters from the device and serializes the header. Each parameter comes from the factory
 * set when it is present and not all 0xFF, and otherwise from the user set. The identification and
 * parameter readers are static and shared, while the serializer is created lazily for each
 * instance.
 */
using DallaDex.Configuration;
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.DRANOVEXDeviceData;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.Types;

namespace DallaDex.Communication.Data
{
    /// <summary>
    /// Creates the Binary File Header given for .BIN2 data file.
    /// </summary>
    public class BinaryFileHeaderCreator : IDeviceAccessObject
    {
        private static IdentificationBuilder identification = new IdentificationBuilder();
        private static ParameterReadAccess parameterAccess = new ParameterReadAccess();

        /// <summary>
        /// True only for ACC and MAG; every other data type yields false.
        /// </summary>
        public static Predicate<VASDataType> DataTypeWithHeader { get; } = type => type switch
        {
            VASDataType.ACC => true,
            VASDataType.MAG => true,
            _ => false
        };

        public DeviceAccessFunction<ByteArray> GenerateDataHeader(VASDataType dataType) => async access =>
        {
            // Uses the firmware version of the already identified device when there is one.
            // Otherwise it runs a fresh identification read, which falls back to a default
            // VersionNumber if the build fails.
            VersionNumber? fwVersion = access.Device?.SoftwareIdentifier.FirmwareVersion ?? await firmwareVersion(access);
            var header = new BinDataFileHeader
            {
                CollarID = (int)access.Device!.DeviceID,
                CreationDate = LanmeDex.Types.DateTimeExtension.GetBytes(DateTime.Now),
                FirmwareVersion = new byte[]
                {(byte)fwVersion!.Major, (byte)fwVersion!.Minor, (byte)fwVersion!.Bug},
                DataType = (ushort)dataType
            };

            // If the parameter read fails, its exception becomes the result of the whole function
            // and no header bytes are produced.
            var fetch = await HardwareDeviceAccess.InvokeTraced(readHeaderParameter(), access, nameof(GenerateDataHeader),
                "readHeaderParameter()");
            if (fetch.Failed)
                return fetch.Exception;

            header.SensorRange = fetch.Value.SensorRange;
            header.TemperatureMode = fetch.Value.TemperaturMode;
            header.RecordingRange = fetch.Value.RecordingRange;
            // This runs after the fetched values are copied so that the text can quote the sensor
            // range and the temperature mode.
            header.FreeText = FlavourText(header, access.Device, fwVersion, dataType);

            // The serializer is built on the first call and reused by later calls on this
            // instance.
            return headerSerializer.Value.Serializer(header);
        };

        private static string FlavourText(BinDataFileHeader header, IDeviceIdentifier device, VersionNumber fwVersion, VASDataType dataType)
        {
            string dataName = dataType switch
            {
                VASDataType.ACC => "Acceleration Data File",
                VASDataType.MAG => "Magnetometer Data File",
                _ => $"{dataType} Data File"
            };

            // Mode values 0 and 1 read as "Off", and any value above 1 reads as "On". The 0xFF
            // default, left when no mode parameter was found, therefore shows "On".
            var temp = header.TemperatureMode > 1 ? "On" : "Off";

            var items = new[]
            {
                "SYNENEX AEROSPACE GmbH - BINV2 " + dataName,
                "Time of Readout " + DateTime.Now.FriendlyDateAndTime(true),
                $"Collar ID: {device.DeviceID} ({device.DeviceType})",
                $"FW Version: {fwVersion}",
                $"Sensor Range: {header.SensorRange}g",
                "Temperature Mode: " + temp
            };

            // The six lines are joined with ".." between them into a single text field.
            return string.Join("..", items);
        }

        private async Task<VersionNumber?> firmwareVersion(IDeviceAccess access)
        {
            // The build result is truthy on success, and only then does it carry an identifier.
            var build = await identification.BuildDevice(access);
            if(build)
                return build.Value.SoftwareIdentifier.FirmwareVersion;
            return new VersionNumber();
        }

        private readonly System.Lazy<ByteFieldCtor> headerSerializer =
            new(() => ByteField.CreateConstructor<BinDataFileHeader>().Value!);

        private record _parameter
        {
            public _parameter(byte SensorRange, byte TemperaturMode)
            {
                this.SensorRange = SensorRange;
                this.TemperaturMode = TemperaturMode;
                // RecordingRange has only a getter, so it is always 0xFF; `with` copies keep it
                // unchanged.
                RecordingRange = byte.MaxValue;
            }

            public byte SensorRange { get; init; }
            public byte TemperaturMode { get; init; }
            public byte RecordingRange { get; }

            public void Deconstruct(out byte SensorRange, out byte TemperaturMode)
            {
                SensorRange = this.SensorRange;
                TemperaturMode = this.TemperaturMode;
            }

            private static List<Parameter> headerParameter = new List<Parameter>
            {
                ParameterTable.MOR_HIB_ACT._18_Sensor_Range,
                ParameterTable.MOR_HIB_ACT._20_Mode
            };

            /// <summary>
            /// Factory and User request the same two parameters and differ only in the flag passed
            /// to the request.
            /// </summary>
            public static ParameterDeviceRequest Factory { get; } = new(false) { headerParameter };
            public static ParameterDeviceRequest User { get; } = new(true) { headerParameter };
        }

        private DeviceAccessFunction<_parameter> readHeaderParameter() => async access =>
        {
            ByteArray readBytes;

           // Both sets are read before either is inspected, so a failure in one still leaves the
           // other usable.
           var factory = await HardwareDeviceAccess.InvokeTraced(
                parameterAccess.Read(_parameter.Factory),
                access, nameof(readHeaderParameter),
               "parameterAccess.Read(_parameter.Factory)");


           var user = await HardwareDeviceAccess.InvokeTraced(
               parameterAccess.Read(_parameter.User),
               access, nameof(readHeaderParameter),
               "parameterAccess.Read(_parameter.User)");
            

            
            if (factory.Failed && user.Failed)
                return new Exception("Error fetching Sensor Range Parameter");

            // Both values start at 0xFF. The mode keeps that value if neither set provides it.
            var param = new _parameter(0xFF, 0xFF);
            // `&&` binds tighter than `||`. The factory bytes are taken when that read succeeded,
            // the entry exists and its bytes are not all 0xFF. Otherwise the user entry is tried,
            // and readBytes holds whichever set matched.
            if (!factory.Failed && ((ParameterList)factory.Value).TryGetBytes(ParameterTable.MOR_HIB_ACT._18_Sensor_Range, out readBytes) &&
                !readBytes.AllFF() ||
                ((ParameterList)user.Value).TryGetBytes(ParameterTable.MOR_HIB_ACT._18_Sensor_Range, out readBytes))
            {
                param = param with { SensorRange = readBytes[0] };
            }
            else
                return new Exception("No Sensor range Parameter detected");

            // Same preference as for the sensor range, but here a missing mode is not an error.
            if (!factory.Failed && ((ParameterList)factory.Value).TryGetBytes(ParameterTable.MOR_HIB_ACT._20_Mode, out readBytes) &&
                !readBytes.AllFF() ||
                ((ParameterList)user.Value).TryGetBytes(ParameterTable.MOR_HIB_ACT._20_Mode, out readBytes))
            {
                param = param with { TemperaturMode = readBytes[0] };
            }

            return param;
        };


    }
}
