/*
 * Builds access functions that erase and write firmware. Both require a device that is in its
 * bootloader and otherwise return a BootloaderMissingException. A write erases first, records the
 * device and firmware CRC in the timed errorFix slot, and then writes with progress. If a later
 * erase fails for the same device and CRC while that record is recent, the erase is tried once
 * more.
 */
using System;
using DallaDex.Processing;
using IxdaVel.Communication;
using IxdaVel.Types;
using LanmeDex.DeviceCommands;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{

    public class BootloaderMissingException:Exception
    {
        public BootloaderMissingException(HardwareIdentifier device) : base($"{device} not in Bootloader") { }
        public BootloaderMissingException(Exception exception) : base("Bootloader missing", exception) { }
    }
    public class FirmwareAccess
    {
        /// <summary>
        /// Holds the device and CRC of the last write that got past the erase step, along with the
        /// time they were recorded.
        /// </summary>
        Optional<Timed<(HardwareIdentifier, short)>> errorFix = new();

        public DeviceAccessFunction EreaseFirmware()
        => new(async  access =>
        {
            
            if (access.Device is IHasBootloader dev && dev.IsInBootloader)
            {
                return await HardwareDeviceAccess.Access(access, api => api.EreaseFirmware(access.Device), nameof(EreaseFirmware));
            }
            
            return new BootloaderMissingException(access.Device);
        });

        public DeviceAccessFunction WriteFirmware(Firmware firmware,ProgressSink progress)
        => new(async access =>
        {
            

            if(!(access.Device is IHasBootloader dev && dev.IsInBootloader))
            {
                return new BootloaderMissingException(access.Device);
            }

            while (true)
            {
                // When the progress sink already has a value, erasing is skipped and the write
                // starts directly.
                if (progress.HasValue) break;

                var erased = await HardwareDeviceAccess.InvokeTraced(EreaseFirmware(), access, nameof(WriteFirmware), "EreaseFirmware()");

                if (erased.Failed)
                {
                    // CanRetry clears the record on each call, so a failing erase is repeated at
                    // most once before its exception is returned.
                    if (CanRetry(access.Device, firmware)) continue;
                    return erased.Exception;
                }
                else break;
            }
            // Recorded only after a successful or skipped erase, so the next WriteFirmware call
            // can retry its erase for this device and CRC.
            setFix(access.Device, firmware);

            return await HardwareDeviceAccess.Access(access, api => api.WriteFirmware(access.Device, firmware, progress), nameof(WriteFirmware));
        });

        void setFix(HardwareIdentifier Context, Firmware firmware)
        {
            errorFix.Value = new((Context, firmware.CRC));
        }
        bool CanRetry(HardwareIdentifier Context, Firmware firmware)
        {
            // All four conditions must hold: a record exists, it is within one minute according to
            // IsMoreRecentThan, the device matches, and the CRC matches.
            var v = errorFix.HasValue && errorFix.Value.IsMoreRecentThan(TimeSpan.FromMinutes(1)) && errorFix.Value.Value.Item1 == Context && errorFix.Value.Value.Item2 == firmware.CRC;

            errorFix.Clear();
            return v;
        }
    }
}
