using System.IO.Compression;

using NorleRo.Classes;
using NorleRo.CleanUp;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Compresses or decompresses files using the <see cref="ZipFile"/> library.
    /// </summary>
    public static class FileCompression
    {
        /// <summary>
        /// Each call extracts into a new GUID-named temp folder, so concurrent calls do not
        /// collide.
        /// </summary>
        public static Failable<Folder> ExtractTemp(FilePath zipfile, IScope deletion = null)
        {
            Folder tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            try
            {
                Directory.CreateDirectory(tempDir);
                ZipFile.ExtractToDirectory(zipfile.Path, tempDir);
            }
            catch (Exception ex)
            {
                // On failure a half-created temp folder is left behind and no cleanup is
                // registered.
                return ex;
            }

            if (deletion != null)
            {

                // Without a scope the temp folder is never deleted, and the caller owns it.
                deletion.OnDisposal(() =>
                {
                    try
                    {
                        if (Directory.Exists(tempDir))
                        {
                            // Deletion errors are swallowed so that disposing the scope never
                            // throws.
                            Directory.Delete(tempDir, true); // Recursively delete the directory
                        }
                    }
                    catch (Exception _)
                    {

                    }
                });
            }

            return tempDir;
        }
        /// <summary>
        /// Extracts the contents of <paramref name="zipfile"/> to the <paramref name="target"/> folder.
        /// </summary>
        /// <param name="inPlace">
        /// If true, will create a subfolder with the name of <paramref name="zipfile"/> inside <paramref name="target"/>
        /// and extracts contents to just that folder. If false, extracts the contents of zip file directly to the target folder.
        /// </param>
        public static Failable Extract(FilePath zipfile, Folder target, bool inPlace = true)
        {
            if (inPlace)
            {
                var name = zipfile.FileName(false);
                // The subfolder is named after the zip without its extension.
                target = target.Subfolder(name, false);
                target.CreateFolder();
            }

            try
            {
                ZipFile.ExtractToDirectory(zipfile, target);
                return true;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
        public static Failable Compress(Folder source, FilePath output)
        {
            try
            {
                // The final true puts the source folder itself as the top-level entry in the
                // archive.
                ZipFile.CreateFromDirectory(source, output, CompressionLevel.Fastest, true);
                return true;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
