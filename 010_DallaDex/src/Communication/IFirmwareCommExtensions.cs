/*
 * Adds a shorter firmware write that calls the progress-reporting overload and discards the
 * progress stream it hands back.
 */
using LanmeDex;
using LanmeDex.FirmwareFiles;


using NorleRo.Classes;
using NorleRo.Reactive;


namespace DallaDex.Communication
{
    public static class IFirmwareCommExtensions
    {
        public static Task<Failable> WriteFirmware(this IFirmwareComm self, DRANOVEXDevice device, Firmware firmware)
        {
            return self.WriteFirmware(device, firmware, out IStream<ProgressTotal>? _);
        }
    }
}
