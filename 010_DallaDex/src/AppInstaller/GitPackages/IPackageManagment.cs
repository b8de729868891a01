using DallaDex.DevOps.Network;
using NorleRo.Classes;
using NorleRo.Tracing;

namespace DallaDex.AppInstaller.GitPackages
{
    /// <summary>
    /// Uploads release files for a named package.
    /// </summary>
    public interface IPackageUpload
    {
        /// <summary>
        /// Lädt Dateien zu einem existierenden Release hoch.
        /// </summary>
        public Task<Failable> Upload(string packageName, params IndexFile.File[] content);
        /// <summary>
        /// Lädt ein Plattenformspezifischen Release auf die Plattform
        /// </summary>
        public Task<Failable> UploadRelease(string packageName,IndexFile.Release release, IndexFile.File[]? addionalFiles = null);

        /// <summary>
        /// Lädt ein Paket incl. aller IndexFile.Package-Release-Assets hoch
        /// </summary>
        public Task<Failable> Upload(string packageName, IndexFile indexFile);
    }

    /// <summary>
    /// Fetches platform releases by package name.
    /// </summary>
    public interface IPackageManager
    {
        /// <summary>
        /// Holt das Plattformspezifische Relase mit dem <paramref name="packageName"/>-Paket
        /// </summary>
        public Task<Failable<IndexFileHandle.Release>> GetRelease( string packageName);
    }
}
