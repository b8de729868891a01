/*
 * Zip helpers built on System.IO.Compression.ZipFile that return Failable results, turning caught
 * exceptions into failures instead of throwing. An archive is extracted either into a fresh,
 * randomly named folder under the system temp path or next to the zip itself. Folders are zipped
 * into such a fresh temp folder.
 */
using System.IO.Compression;

using NorleRo.FileSystem;
using NorleRo.Types;


namespace NorleRo.Classes;

public static class ZIPArchive
{
    public static Folder GetTempFolder()
    {
        var root = (Folder)Path.GetTempPath();
        // GetRandomFileName returns a name containing a dot; replacing the dot gives a plain
        // folder name.
        var folderName = Path.GetRandomFileName().Replace(".", "_");
        return root.Subfolder(folderName);
    }
    public static Failable<Folder> ExtractToTemp(FilePath zipPath) => extract(zipPath, true);
    public static Failable<Folder> ExtractInPlace(FilePath zipPath) => extract(zipPath, false);

    static Failable<Folder> extract(FilePath zip, bool createTempPath = false)
    {
        var target = createTempPath ? GetTempFolder() : zip.GetParentDirectory();
        if (!target.IsValid) return new Exception("Invalid target");

        try
        {
            ZipFile.ExtractToDirectory(zip, target);
        }
        catch (Exception e)
        {
            return e;
        }

        // Only in-place extraction deletes the zip, and only after the extraction succeeded.
        if(!createTempPath)
            zip.Delete();
        return target;
    }

    public static Failable<FilePath> ZipFolder(Folder folder, string zipName)
    {
        if (!folder.IsValid) return new Exception($"{folder} not found");

        var zipFilePath = zipPath(zipName);
        // An existing file at the target path is removed first, because CreateFromDirectory fails
        // when the archive file already exists.
        if (zipFilePath.Exists()) File.Delete(zipFilePath);

        try
        {
            ZipFile.CreateFromDirectory(folder, zipFilePath);
            return zipFilePath;
        }
        catch (Exception e)
        {
            return e;
        }
    }
    static FilePath zipPath(string fileName) => GetTempFolder().CreatePath($"{fileName.TrimEnd(".zip")}.zip");
}
