/*
 * File type for firmware, adding nothing to DataFile except its own type, which lets code tell
 * firmware files apart.
 */
#nullable enable
using Serilog;
using System.Reactive.Subjects;
using LanmeDex.FirmwareFiles;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.FileSystem;
using NorleRo.Classes;
using LanmeDex.FirmwareBinaries;


namespace DallaDex.Processing
{
    public class FirmwareFile : DataFile
    {
        public FirmwareFile(FilePath location) : base(location) {  }   
    }
}
