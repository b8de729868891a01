using DallaDex.Communication.Data;
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Communication.Data
{
    /// <summary>
    /// Implementation of the data download for .BIN and .BIN2 format and file types.
    /// Allows for one data type and one source
    /// </summary>
    public class DataDownload : DeviceAccessControl
    {
        /// <summary>
        /// Determines if the data header is added.
        /// </summary>
        public bool IncludeFileHeader { get; init; }
        /// <summary>
        /// One splitter shared by all downloads, asking for 64 pages per chunk.
        /// </summary>
        protected static readonly DataDownloadSplitter downloadSplitter = new()
        {
            PreferedAmountPages = 64
        };
        /// <summary>
        /// Header creator shared across all instances; it keeps no per-download state.
        /// </summary>
        protected static readonly BinaryFileHeaderCreator headerAccess = new();
    }
}
