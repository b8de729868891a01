/*
 * Downloads a device's debug log and CSQ data as CollarLog entries and reports progress to a sink.
 * Download returns a device access function that first asks the device which of the two data types
 * it holds. It splits each type's content into page requests for the device's comm type and sets
 * the sink total to the combined page count. It then reads the debug pages before the CSQ pages
 * and pushes each converted page to the sink as it arrives. The first failed read ends the whole
 * download and returns its exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using DallaDex.Communication.Data;
using DallaDex.Processing;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Qualifiers;
using LanmeDex.Types;
using LanmeDex.DRANOVEXDeviceData;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Linq;
using static NorleRo.Testing.DebugNote;
using NorleRo.Types;
using NorleRo.Tracing;
using DriverEndpoint = IxdaVel.API.DriverEndpoint;

namespace DallaDex.DataAccess.DataDownload;

public sealed class CollarLogDownload {

    private static DeviceQualifier allowed = new DeviceQualifier.FirmwareVersion();

    /// <summary>
    /// One splitter shared by all downloads; it turns a content header into page requests sized for
    /// the comm type.
    /// </summary>
    private static DataDownloadSplitter splitter = new DataDownloadSplitter();

    public DeviceAccessFunction Download(ProgressSink<IEnumerable<CollarLog>> sink) {
        Action<ByteArray> action = null;
        Action<ByteArray> forwardCSQ = null;

        return new DeviceAccessFunction(async (IDeviceAccess access) => {
            LanmeDex.DRANOVEXDevice device = access.Device;
            Failable<DeviceDataContent> dataContent = await HardwareDeviceAccess.InvokeTraced<DeviceDataContent>(access, (DeviceAccessAPI api) => {
                return api.Data.DataContent.GetDataContent(new VASDataType[] { VASDataType.CSQ, VASDataType.DebugLog });
            }, "Download","access");
            if (dataContent.Failed) {
                return dataContent.Exception;
            }
            List<IPage> csqPages = new List<IPage>();
            IDataContent logHeaders;

            // A type the device does not report keeps an empty page list, so it downloads nothing
            // and adds nothing to the total.
            if (dataContent.Value.TryGetValue(VASDataType.CSQ, out logHeaders)) {
                csqPages = splitter.SplitRequest(logHeaders, device.CommType);
            }

            List<IPage> debugPages = new List<LanmeDex.Data.IPage>();
            IDataContent debugHeaders;
            if (dataContent.Value.TryGetValue(VASDataType.DebugLog, out debugHeaders)) {
                debugPages = splitter.SplitRequest(debugHeaders, device.CommType);
            }

            // The total counts pages; for example, 3 debug pages and 5 CSQ pages give 8, and the
            // sink is incremented once per page read.
            sink.SetTotal(0, debugPages.Count + csqPages.Count);

            // The debug log goes first; if it fails, the CSQ pages are never requested.
            Failable debugLogDownload = await download(VASDataType.DebugLog, access, debugPages, action ?? delegate (ByteArray data) {
                sink.Increment(CollarLog.FromDebugLog.Serialize(data));
                return;
            });
            if (debugLogDownload.Failed) {
                return debugLogDownload.Exception;
            }
            return await download(VASDataType.CSQ, access, csqPages, forwardCSQ ?? delegate (ByteArray data) {
                sink.Increment(CollarLog.FromCSQ.Serialize(data));
                return;
            });
        });

    }




    /// <summary>
    /// Reads pages in order, each request covering AmountPages starting at PageNumber. It returns
    /// true once all pages succeed, which is immediate for an empty list.
    /// </summary>
    private async Task<Failable> download(VASDataType type, IDeviceAccess access, IEnumerable<IPage> pages, Action<ByteArray> forward) {
        foreach (IPage curr in pages) {
            Failable<ByteArray> failable = await HardwareDeviceAccess.Access<ByteArray>(access, (DriverEndpoint api) => {
                return api.ReadData(access.Device, type, curr.PageNumber, curr.AmountPages);
            }, "download");
            if (failable.Success) {
                forward(failable.Value);
                continue;
            }
            // Pages already forwarded stay in the sink, and the remaining pages are skipped.
            return failable.Exception;
        }
        return true;
    }
}
