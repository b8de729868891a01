/*
 * Firmware-writing task that also acts as an access controller: it serves as its own task launcher
 * and validates a firmware file by converting the path with AsFirmware.
 */
#nullable enable
using NorleRo.Extensions;
using NorleRo.Types;

using static System.Reactive.Linq.Observable;

using System.Reactive;

using DallaDex.Communication;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using LanmeDex.FirmwareBinaries;
using System.Reactive.Linq;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using DallaDex.Devices;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace DallaDex.Processing
{
    public class WriteFirmwareController : WriteFirmwareTask, IDeviceAccessController
    {
        public IDeviceAccessTaskLauncher DeviceAccess => this;

        public ValidationResult<Firmware> ValidateFirmware(FilePath path)
        {
            return path.AsFirmware();
        }
    }
}
