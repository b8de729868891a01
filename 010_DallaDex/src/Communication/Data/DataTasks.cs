/*
 * Reads data pages from a device and describes how much data of each type the device holds.
 * DataContentAccess reads page-amount parameters for the requested data types and resolves them
 * into IDataContent entries keyed by type. DataAccess first fetches that content for the requested
 * type, turns a relative request into an absolute one, looks up the device-specific map entry,
 * reads the pages through HardwareDeviceAccess and wraps the bytes with the matching deserializer.
 * Each step returns early with the failure of the one before it, so a failed content or mapping
 * lookup means no hardware read is made.
 */
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using static LanmeDex.DeviceConfiguration.DataMap;
using static LanmeDex.DeviceConfiguration.DataRules;
using LanmeDex.DataSerializers;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Types;
using NorleRo.SystemClassExtensions;
using IxdaVel.API;
using DallaDex.Data;
using NorleRo.Generics;
using LanmeDex;
using Serilog;
using static DallaDex.Communication.Data.DataContentAccess;

namespace DallaDex.Communication.Data;
public class DataAccess
{
    /// <summary>
    /// Static, so one splitter is shared by every DataAccess instance.
    /// </summary>
    private static DataDownloadSplitter splitter = new DataDownloadSplitter();
    public DataContentAccess ContentAccess { get; init; } = new DataContentAccess();

    /// <summary>
    /// The content is fetched here and handed to the two-argument overload, so it is not fetched a
    /// second time.
    /// </summary>
    public virtual DeviceAccessFunction<DRANOVEXDeviceData> ReadAllData (VASDataType type) => new(async access =>
    {
        var content = await ContentAccess.GetDataContent(type)(access);
        if (content.Failed)
        {
            return content.Exception;
        }
        //The Amount of Pages can be unknown, therefore ask the driver to returns "endless" amount pages and translate them later into a successful result
        var request = new AllPageRequestToken(type);

        return await ReadDeviceData(request, content.Value)(access);
    });
    public virtual DeviceAccessFunction<DRANOVEXDeviceData> ReadDeviceData (DataRequestToken request) => new(async access =>
    {
        //Get the Properties of the requested DataType:
        var content = await ContentAccess.GetDataContent(request.DataType)(access);
        if (content.Failed)
        {
            return content.Exception;
        }
        return await ReadDeviceData(request, content.Value)(access);
    });
    /// <summary>
    /// The content must belong to the same data type as the request, because it supplies the page
    /// count that relative tokens are resolved against.
    /// </summary>
    public DeviceAccessFunction<DRANOVEXDeviceData> ReadDeviceData (DataRequestToken request, IDataContent content) => new(async access =>
    {
        if (request as IRelativeRequestToken is IRelativeRequestToken rel)
        {
            // ToAbsolute needs the total page count from NormalizeToPages to turn a relative
            // position into fixed page numbers.
            request = rel.ToAbsolute(content.NormalizeToPages());
        }

        // Only a DRANOVEXDevice can be read, since its CommType drives the alignment and it
        // becomes the Owner of the result.
        if (access.Device is not DRANOVEXDevice device)
        {
            return new Exception($"{access.Device} not a registrated device");
        }

        //By using GetTypeImpl() instead of DataMap.Entries[request.DataType] any device and type specific information  such as the real data start alignment or resizing of the page can be considered.
        Failable<DataMap.Qualified> type = Mapping.GetDataType(access.Device, request.DataType);
        if (type.Failed)
        {
            return type.Exception;
        }
        //Splitter validates if the call matches the page alignment
        var result = splitter.AlignRequest(request, IPageAlignment.GetAlignment(((DataMap)type.Value).Implementation).Value, device.CommType);

        //Once the Register Address is shifted by a Constant, the amount of pages to be read can either remain the same or has to be increased by one

        var read = await HardwareDeviceAccess.Access(access, d => d.ReadData(access.Device, request.DataType, request.PageNumber, request.AmountPages), nameof(ReadDeviceData));
        // A failed hardware read is passed on as is, and no deserializer is looked up.
        if (read.Failed)
        {
            return read.Exception;
        }
        //Obtain the correct serializer from the type
        Validation<IDataDeserializer> deserializer = IDataDeserializer.GetDeserializer((DataMap)type.Value);

        // The result keeps the starting page and data type next to the raw read, so the
        // deserializer can interpret it later.
        return new DRANOVEXDeviceData(request.PageNumber, request.DataType, deserializer.Value, read) { Owner = device };
    });
}
/// <summary>
/// Builds, per data type, a description of the device's stored data from its page-amount
/// parameters.
/// </summary>
public class DataContentAccess : DeviceAccessControl
{
    static ParameterReadAccess parameterAccess = new ParameterReadAccess();
    public DeviceDataMapper.Delegate Mapping { get; set; }
    /// <summary>
    /// Single-type form: it requests a set holding just this type and unwraps that entry.
    /// </summary>
    public DeviceAccessFunction<IDataContent> GetDataContent (VASDataType type) => async access =>
    {
        var result = await GetDataContent(new[] { type })(access);
        if (result.Failed)
        {
            return result.Exception;
        }
        if(result.Value.TryGetValue(type, out var content))
        {
            // An InvalidDataContent entry is turned into its Error, so callers get a failure
            // instead of empty content.
            if(content is InvalidDataContent invalid)
            {
                return invalid.Error;
            }
            return Failable.Ok(content);            
        }
        // Reached when the type was left out of the dictionary, for example when its parameter was
        // not returned or its mapping failed.
        return new Exception($"Content for {type} could not be fetched");
    };
    /// <summary>
    /// An empty type list means every type; see the check below.
    /// </summary>
    public DeviceAccessFunction<DeviceDataContent> GetDataContent () => GetDataContent(Array.Empty<VASDataType>());
    public DeviceAccessFunction<DeviceDataContent> GetDataContent (params VASDataType[] types) => new(
        async access =>
        {
            // The flag is kept for the BLE fallback at the end, because types is overwritten with
            // every VASDataType value.
            bool getAllAvailable = types.Empty();
            if (getAllAvailable)
            {
                types = Enum.GetValues<VASDataType>();
            }

            var request = PageAmountRequest.Create(types);

            var valueResult = await parameterAccess.Read(request)(access);
            if (valueResult.Failed)
            {
                return valueResult.Exception;
            }
            DeviceDataContent deviceData = new DeviceDataContent { Owner = access.Device };
            // Only types whose page-amount parameter came back in the read are resolved; the
            // others are absent from the result instead of failing the whole call.
            var implDefinitions = request.PageAmountDefinitions.Where(p => valueResult.Value.Lookup.ContainsKey(p.Parameter.ID));
            var resolver = DataContentMapping.CreateResolver(access.Device, implDefinitions, valueResult, Mapping);

            foreach (var type in implDefinitions.Select(p => p.Type))
            {
                var content = resolver(type);
                if (content.Failed)
                {
                    // A failed mapping only logs a warning and leaves the type out, so one bad
                    // type does not fail the others.
                    Log.Warning($"Map Error {type}, " + content.Exception.ToString());
                }
                else
                {
                    deviceData.Add(type, content.Value);
                }
            }
            //No support in the BLE Firmware to read type AirMeasurementVersion(2)
            if (getAllAvailable && (CommType.BLE, CommType.CBridge, CommType.NBridge).Contains(access.Device.CommType))
            {
                // This is added only for full requests over BLE, CBridge or NBridge, with version
                // 4 for BLE and 1 for the bridges. Dictionary.Add throws on a duplicate key, so
                // this relies on the type not having been resolved above.
                deviceData.Add(VASDataType.AirMeasurementVersion, new DataContent
                {
                    Alignment = IPageAlignment.DontCare,
                    DataType = VASDataType.AirMeasurementVersion,
                    Unit = IDataContent.unit.version,
                    Value = access.Device.CommType == CommType.BLE ? 4 : 1,
                });
            }
            return deviceData;
        }
     );

    /// <summary>
    /// Signature for resolving a hardware identifier and data type into a qualified map entry.
    /// </summary>
    public delegate Failable<DataMap.Qualified> DeviceDataMapDelegate (HardwareIdentifier device, VASDataType type);
}
