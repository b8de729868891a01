/*
 * Fetches files and the current release of a package from its repository, using the clients that
 * the GitPackages base builds for each package name. GetRelease reads the package's index.json
 * and, if it names a current version, returns a release handle. That handle's Download delegate
 * later fetches the version's file into a folder the caller picks. The delegate checks the release
 * path before any network call, so a path from the index cannot write outside that folder.
 */
using DallaDex.DevOps.Network;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace DallaDex.AppInstaller.GitPackages
{
    public class GitPackageManager: GitPackages, IPackageManager
    {
        public async Task<Failable<ByteArray>> DownloadFile(string packageName, string path)
        {
            var client = GetClient(packageName);
            return await client.DownloadContent(client.FileUrl(path));
        }

        /// <summary>
        /// Captures packageName and release; each call downloads anew and returns either the
        /// written file's path or the exception that stopped it.
        /// </summary>
        IndexFileHandle.DownloadReleaseDelegate CreateDownloadDelegate(string packageName, IndexFile.Release release)
            => async targetFolder =>
            {
                if (!IsContainedRelativePath(release.path))
                    return new Exception($"Invalid release path {release.path}");

                var client = GetClient(packageName);
                var fileRes = await client.DownloadContent(client.FileUrl(release.path));
                if (fileRes.Failed)
                    return fileRes.Exception;

                var path = targetFolder.CreatePath(release.path);
                try
                {
                    path.WriteBinFile(fileRes);
                }
                catch (Exception exc) { return exc; }

                // A write that threw has already been returned above; this covers the case where
                // no file exists afterwards.
                return path.Exists() ? path : new Exception("Something went wrong");
            };

        private static bool IsContainedRelativePath(string? relativePath)
        {
            // Rejects empty, rooted and drive-qualified paths and any ".." segment on either
            // slash; for example "bin/app.zip" passes, while "../app.zip", "/app.zip" and
            // "C:app.zip" fail.
            if (string.IsNullOrWhiteSpace(relativePath) || Path.IsPathRooted(relativePath))
                return false;
            if (relativePath.StartsWith('/') || relativePath.StartsWith('\\') || relativePath.Contains(':'))
                return false;
            foreach (var segment in relativePath.Split('/', '\\'))
            {
                if (segment.Trim() == "..")
                    return false;
            }
            return true;
        }

        public async Task<Failable<IndexFileHandle.Release>> GetRelease(string packageName)
        {
            var indexFileRes = await GetClient(packageName).ReadIndexFile(packageName);
            if (indexFileRes.Failed)
                return indexFileRes.Exception;
            // An index without a current version is reported as the package not being found.
            if (indexFileRes.Value.CurrentVersion != null)
                return new IndexFileHandle.Release(indexFileRes.Value.CurrentVersion)
                {
                    Download = CreateDownloadDelegate(packageName, indexFileRes.Value.CurrentVersion),
                };

            return new Exception($"Package {packageName} not found");
        }

    }
}
