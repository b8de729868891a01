/*
 * Erases and writes firmware through the api of the DeviceComm base, running each access token
 * with invoke and a description of the work. WriteFirmware creates the write access and its
 * converted progress stream at once and hands that stream back through the out parameter. The
 * erase and then the write run on a background task, which stops after a failed erase.
 */
using System.Linq;

using LanmeDex;
using LanmeDex.FirmwareFiles;

using NorleRo.Classes;
using NorleRo.Reactive;

using IxdaVel.Communication;

namespace DallaDex.Communication
{
    public class FirmwareComm : DeviceComm, IFirmwareComm
    {
        const int PAGE_SIZE = 128;
        public async Task<Failable> EreaseFirmware(DRANOVEXDevice device)
        {
            var info = $"Ereasing Firmware from {device}";
            DeviceAccessToken access = api.EreaseFirmware(device.HardwareID);
            return await invoke(access, device, info);
        }

        public Task<Failable> WriteFirmware(DRANOVEXDevice device, Firmware firmware, out IStream<ProgressTotal>? progress)
        {
            var info = $"Writing Firmware To {device}";
            DeviceAccessProgress access = api.WriteFirmware(device.HardwareID, firmware.Payload, firmware.CRC);
            progress = access.Progress.Convert(toTotal(firmware));

            return Task.Run(async () =>
            {
                var erasingFirmware = await EreaseFirmware(device);
                if (erasingFirmware.Failed) return erasingFirmware.Exception;
                return await invoke(access, device, info);
            });
        }
        
        /// <summary>
        /// Estimated page count: a 4096-byte payload at 128 bytes per page gives 32. Integer
        /// division drops a partial last page.
        /// </summary>
        private int estimateTotal(Firmware firmware)
        {
            return firmware.Payload.Count() / PAGE_SIZE;
        }
        private Func<Progress, ProgressTotal> toTotal(Firmware firmware)
        {
            var total = estimateTotal(firmware);
            // Progress values that are already ProgressTotal pass through unchanged. Others get
            // the estimated page count as their total.
            return pr => pr as ProgressTotal ?? new(pr.Value, total);
        }
    }
}
