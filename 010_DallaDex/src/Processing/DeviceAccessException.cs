/*
 * Exception types for device access; ResultProcessingException derives from DeviceAccessException,
 * so a handler for the base type also catches result processing failures.
 */
using System;
using System.Reactive.Linq;
using LanmeDex.FirmwareBinaries;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using static System.Reactive.Linq.Observable;

namespace DallaDex.Processing
{
    public class DeviceAccessException : Exception
    {
        public DeviceAccessException(string message) : base(message) { }
    }

    public class ResultProcessingException : DeviceAccessException
    {
        public ResultProcessingException(string message) : base(message) { }
    }
}
