/*
 * Declares backup kinds and file kinds, whose FileExt attributes give each file kind its extension
 * text.
 */
using IxdaVel.Types;
using NorleRo.Attributes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Tracing;

namespace DallaDex.FileIO
{
    public enum BackupType
    {
        /// <summary>
        /// First member, so it is the zero default.
        /// </summary>
        None,
        Collar,
        Terminal,
        StoredCollarData
    }

}

namespace DallaDex.FileSystem
{
    public enum FileExtension
    {
        [FileExt("DRANOVEXParams")]
        Parameter,
        [FileExt("DRANOVEXConfig")]
        Config,
        [FileExt("DRANOVEXBin")]
        Collection
    }
}
