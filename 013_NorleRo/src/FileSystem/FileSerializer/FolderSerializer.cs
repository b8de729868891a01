/*
 * Packs a directory tree into one JSON string and unpacks it back onto disk. serializeFolder walks
 * a disk Folder recursively, reading each file's bytes into a File record and each subdirectory
 * into a nested Folder record. SerializeFolder hands the root record to the flattened JSON
 * serializer. Deserialize reverses this and recreates the tree under a destination, with
 * combineWithin checking every entry name so it stays inside its parent directory.
 */
using NorleRo.Interfaces;
using NorleRo.JSON;

namespace NorleRo.FileSystem.FileSerializer;

public class FolderSerializer
{
    public class File : Named
    {
        public byte[] Content = [];
    }

    public class Folder : JsonFile, IHasName
    {
        public File[] Files = [];
        public Folder[] SubFolders = [];
        public string Name { get; set; } = string.Empty;
    }

    /// <summary>
    /// Every file is read fully into memory, so the returned record holds the content of the whole
    /// tree. Recursion depth follows directory depth.
    /// </summary>
    private Folder serializeFolder(NorleRo.FileSystem.Folder folder)
    {
        List<File> files = new();
        foreach (FilePath file in folder.Files)
        {
            File newFile = new File()
            {
                Name = file.FriendlyName(useExtensions: true),
                Content = file.ReadBytes()
            };
            files.Add(newFile);
        }

        List<Folder> subfolders = new();
        foreach (var subfolder in folder.Subfolders)
        {
            subfolders.Add(serializeFolder(subfolder));
        }

        return new Folder()
        {
            Files = files.ToArray(),
            SubFolders = subfolders.ToArray(),
            Name = folder.Name
        };
    }

    public string SerializeFolder(NorleRo.FileSystem.Folder folder)
    {
        var folderStructure = serializeFolder(folder);
        return JSONSerializer.Flattened.Serialize(folderStructure, typeof(Folder));
    }

    public void Deserialize(string serialized, NorleRo.FileSystem.Folder destination)
    {
        // The root record's own named directory is created under path first, so the tree lands at
        // destination/RootName rather than directly in destination.
        void CreateFolderStructure(Folder folder, string path)
        {
            string folderPath = combineWithin(path, folder.Name);
            Directory.CreateDirectory(folderPath);

            foreach (var file in folder.Files)
            {
                System.IO.File.WriteAllBytes(combineWithin(folderPath, file.Name), file.Content);
            }

            foreach (var subfolder in folder.SubFolders)
            {
                CreateFolderStructure(subfolder, folderPath);
            }
        }

        var rootFolder = JSONSerializer.Flattened.Deserialize<Folder>(serialized);
        CreateFolderStructure(rootFolder, destination);
    }

    /// <summary>
    /// Returns Path.Combine(basePath, name) only if the result resolves inside basePath. For
    /// example, base "out" with name "../x" gives a relative path starting with ".." and throws,
    /// while "a/b" passes. An empty base counts as the current directory. A relative result that is
    /// itself rooted, as when the two paths share no root, also throws.
    /// </summary>
    private static string combineWithin(string basePath, string name)
    {
        string combined = System.IO.Path.Combine(basePath, name);
        string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
        string fullCombined = System.IO.Path.GetFullPath(string.IsNullOrEmpty(combined) ? "." : combined);
        string relative = System.IO.Path.GetRelativePath(fullBase, fullCombined);

        if (relative == ".."
            || relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
            || relative.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar)
            || System.IO.Path.IsPathRooted(relative))
            throw new System.IO.InvalidDataException($"Entry '{name}' lies outside of '{basePath}'.");

        return combined;
    }
}
