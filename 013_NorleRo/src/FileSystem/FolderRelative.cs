/*
 * Resolves paths relative to a root folder. Solution anchors at three levels above the current
 * directory, and an instance walks a slash-separated relative path down from whatever root it is
 * given.
 */
using NorleRo.Linq;

namespace NorleRo.FileSystem;

public class FolderRelative
{
    public static FilePath Solution(string path)
    {
        // Resolved against the current directory. If that ancestor doesn't exist, Solution returns
        // an empty path.
        Folder root = Path.GetFullPath(@"..\..\..");

        if (!root.IsValid)
            return "";

        if (!path.StartsWith(@"\"))
            path = @"\" + path;

        return (FilePath)(root.Location + path);
    }

    public FolderRelative(string relativePath)
    {
        relativeFolder = relativePath;
    }

    private readonly string relativeFolder;

    /// <summary>
    /// Splits on '/' and skips empty or blank segments, so "a//b/" yields root\a\b. Segments aren't
    /// checked for existence on disk.
    /// </summary>
    public Folder GetFolder(Folder root)
    {
        var folders = relativeFolder.Split('/');

        Folder currentFolder = root;
        foreach (var folder in folders)
        {
            var cleanedSlashes = folder.Trim('/').Trim();

            if (!cleanedSlashes.Empty())
                currentFolder = currentFolder.Subfolder(cleanedSlashes);
        }

        return currentFolder;
    }
}
