/*
 * Base type for files the processing code handles, holding only the path given at construction.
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
    public class DataFile
    {
        public FilePath Location { get; }

        public DataFile(FilePath location)
        {
            Location = location;
        }
    }
}
