/*
 * Reads collar lists from Bluetooth sticks and turns the raw bytes into device identifiers.
 * BluetoothStickAccess fetches the bytes through HardwareDeviceAccess, deserializes them with a
 * shared BLECollarBuilder and drops repeated IDs. GetDeviceList then passes them through
 * BLEErrorDeviceListFilter, which marks undefined and repeated entries as failures and, when too
 * few pass, logs the raw list and tries a realigned parse. Only the successful entries end up in
 * the returned CollarList. FindDevice searches the sticks in order for a matching DeviceID and
 * does not use the filter.
 */
using LanmeDex.Data;
using DallaDex.Processing;
using IxdaVel.Communication;
using static LanmeDex.DeviceConfiguration.DataMap;
using static LanmeDex.DeviceConfiguration.DataRules;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using DallaDex.Configuration.DeviceBuilders;

using DallaDex.Exceptions;
using IxdaVel.API;
using LanmeDex;
using Serilog;

namespace DallaDex.Communication.CommObjects;
internal class BLEErrorDeviceListFilter
{
    //The discovered results of the collars contain irrelevant undefined entries as well. 
    //The Scan and Connect of the standard Firmwarre is not able to find more than two collars,
    //meaning any detection of 3 collar or more  with 1/3 being depicted as undefined is assumed 
    //to be correct.
    int BreakingThresholdPercent = 70;

    /// <summary>
    /// Entries of type UNDEFINED count as failed validations.
    /// </summary>
    Predicate<IDeviceIdentifier> undefined = id => id.DeviceType == DRANOVEXDeviceType.UNDEFINED;

    /// <summary>
    /// Only lists with more than two entries are judged. With three entries of which one fails, two
    /// thirds (about 67 percent) succeed, which does not exceed 70, so the error analysis runs and
    /// may return a realigned result. Lists of one or two entries are returned exactly as
    /// validated.
    /// </summary>
    public IEnumerable<Validation<IDeviceIdentifier>> ScanResults (IEnumerable<IDeviceIdentifier> devices, CollarListBuilderBase builder, ByteArray collarList)
    {
        var results = validate(devices);
        if (results.Count() > 2 &&
            results.CalculateSuccessPercentage() <= BreakingThresholdPercent)
        {
            return logErrorAnalysis(results, builder, collarList);
        }
        return results;
    }
    /// <summary>
    /// Occurrences are counted over the whole input first, so every copy of a repeated identifier
    /// fails, not only the later ones. UNDEFINED entries fail as well, and the message strings
    /// become failed validations.
    /// </summary>
    private IEnumerable<Validation<IDeviceIdentifier>> validate (IEnumerable<IDeviceIdentifier> devices)
    {
        var counts = devices.CountOccurences();
        Func<IDeviceIdentifier, Validation<IDeviceIdentifier>> check = id =>
        {
            if (!counts.TryGetValue(id, out var occurence) ||
                        occurence <= 1)
            {
                return (undefined(id)) ? "Undefined Device not allowed" : new Validation<IDeviceIdentifier>(id);
            }
            return "No Doublicates allowed";
        };
        return devices.Select(check);
    }

    private void _print (string msg) => Log.Warning(msg);
    /// <summary>
    /// Logs the raw list and its split into elements as warnings. The given results are replaced
    /// only if a realigned parse does better.
    /// </summary>
    private IEnumerable<Validation<IDeviceIdentifier>> logErrorAnalysis (IEnumerable<Validation<IDeviceIdentifier>> results, CollarListBuilderBase builder, ByteArray collarList)
    {
        _print("Error parsing Collarlist from BLE Stick, received Collar List:");
        _print($"{collarList}");
        _print($"Resulting in follwing vector, assuming an item Lenght of {builder.ElementLength}");
        _print(string.Join("<>", collarList.Batch(builder.ElementLength)));

        // A remainder means the byte count is not a whole number of elements. For example, 25
        // bytes with an element length of 8 leave 1 byte, so 1 leading byte is skipped and the
        // rest is parsed again.
        int misAlignment = collarList.Length % builder.ElementLength;
        bool IsMisAligned = misAlignment != 0;

        if (results.SelectSuccesses().Any())
        {
            _print("Follwing IDs might be valid:");
            _print(string.Join(",", results.SelectValues(i => i.FriendlyName())));
        }

        if (IsMisAligned)
        {
            _print("Collar List is NOT Aligned");

            var misAlignedResults = builder.Deserialize(collarList.Skip(misAlignment));
            var resultsValidation = validate(misAlignedResults);
            // The realigned parse wins only when strictly more of its entries pass; on a tie the
            // original results are kept.
            if (resultsValidation.CalculateSuccessPercentage() >
                results.CalculateSuccessPercentage())
            {
                _print("Skipping the remainder at front, results in a better Device Validation");
                _print(string.Join(",", resultsValidation.SelectValues(i => i.FriendlyName())));
                return resultsValidation;
            }

        }
        return results;
    }
}
public class BluetoothStickAccess
{
    /// <summary>
    /// Static, so one builder and one filter serve every instance and every stick.
    /// </summary>
    private static BLECollarBuilder collarBuilder = new BLECollarBuilder();
    private static BLEErrorDeviceListFilter errorParser = new BLEErrorDeviceListFilter();

    /// <summary>
    /// Sticks are queried one after another, and the first stick whose list contains the DeviceID
    /// wins, so later sticks are not asked. If none matches, the DeviceNotFoundException becomes
    /// the failed result.
    /// </summary>
    public async Task<Failable<HardwareIdentifier>> FindDevice (IDeviceIdentifier device, IEnumerable<BLE_Stick> sticks)
    {
        foreach (var stick in sticks)
        {
            var collarList = await HardwareDeviceAccess
                .Call(
                    stick, 
                    api => api.GetDeviceList(stick));

            if (
                
                collarBuilder
                    .Deserialize(collarList)
                    .DistinctByID()
                    .TryGet(found => found.DeviceID == device.DeviceID, out var id))
            {
                return stick.GetProxyIdentifier(id);
            }
        }
        return new DeviceNotFoundException($"{device} not present on any Bluetooth stick");
    }
    public DeviceAccessFunction<CollarList> GetDeviceList (BLE_Stick stick) => new(async access =>
    {
        var result = await HardwareDeviceAccess.Access(access, api => api.GetDeviceList(stick), nameof(GetDeviceList));
        // DistinctByID runs before the filter, so entries sharing an ID are already collapsed when
        // the filter counts occurrences.
        var ids = collarBuilder.Deserialize(result).DistinctByID();
        // The raw bytes go along so the filter can check the list's alignment.
        var filter = errorParser.ScanResults(ids, collarBuilder, result);
        var collarList = new CollarList { Owner = stick };
        // Failed entries are dropped here without notice; only the filter's warnings show them.
        collarList.UpdateDeviceList(filter.SelectSuccesses().SelectValues());
        return collarList;
    });
}
