/*
 * Launches a firmware write as a named device task and reports progress on a stream given back to
 * the caller. The delegate connects the device, attaches a firmware comm, forwards its progress to
 * the stream and returns the write result.
 */
#nullable enable
using System;
using DallaDex.Devices;
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.FirmwareBinaries;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;
using static System.Reactive.Linq.Observable;

namespace DallaDex.Processing
{
    public class WriteFirmwareTask : DeviceTaskLauncherBase
    {

        public ICompletable WriteFirmware(IDeviceIdentifier id, Firmware firmware, out IStream<ProgressTotal> progressStream)
        {

            // The out action feeds the stream, and the stream is disposed when the task completes.
            progressStream = IStream<ProgressTotal>.Create(out var progress);
            return this.CreateTask(writeFirmware(id, firmware, progress), "Write Firmware").OnCompleted(progressStream.Dispose);
        }


        internal DeviceAccessDelegate writeFirmware(IDeviceIdentifier id, Firmware firmware, Action<ProgressTotal> reportProgress) => new DeviceAccessDelegate(
            async (access) =>
            {

                var device = await access.Connect().ConnectDevice(id);

                // A failed connection ends the task with its exception before any firmware comm is
                // added.
                if (device.Failed) return device.Exception;

                var firmwareComm = access.AddComm<FirmwareComm>(new FirmwareComm());

                var task = firmwareComm.WriteFirmware(device, firmware, out var progress);

                // Progress from the comm is pushed into the caller's stream through
                // reportProgress.
                progress.Subscribe(reportProgress);

                return await task;
            });
    }
}
