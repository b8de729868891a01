/*
 * Content folder that only accepts files the firmware parser recognizes as binaries. It keeps a
 * growing list of lazily loaded firmware entries built from what each scan yields.
 */
#nullable enable
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using LanmeDex.FirmwareFiles;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.FileSystem;
using NorleRo.Classes;
using LanmeDex.FirmwareBinaries;

namespace DallaDex.Processing
{
    public class FirmwareFolder : ContentFolder
    {
        /// <summary>
        /// Uses the static parser shared by all folders.
        /// </summary>
        protected override Predicate<FilePath> IsValidFile
        {
            get => new((path) => (bool)parser.IsBinFile(path));
        }

        public List<LazyFirmware> FirmwareFiles { get; } = new List<LazyFirmware>();

        public FirmwareFolder(string path) : base(path)
        {

        }

        /// <summary>
        /// The sequence is materialized, so newFiles holds the same LazyFirmware objects
        /// that are added to FirmwareFiles.
        /// </summary>
        public void ScanForFirmwares(out IEnumerable<LazyFirmware> newFiles)
        {
            // Newly found paths are appended to FirmwareFiles, not replacing entries from earlier
            // scans.
            newFiles = Scan(false).Select(path => new LazyFirmware(path)).ToList();

            FirmwareFiles.AddRange(newFiles);
        }

        static FirmwareValidationParser parser = new FirmwareValidationParser();
    }

}
