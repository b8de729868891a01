/*
 * Keeps a list of key-file folder paths in a binary user-settings file in the app's user
 * environment folder. The constructor loads the saved list when it can be read and otherwise
 * starts with an empty list. SavePaths replaces the list and writes it back.
 */
using System.Data.Common;
using NorleRo.FileSystem;

namespace DallaDex.FileSystem.KeyFiles;

[Serializable]
public class SerializableKeyfileFolders : SerializableContent
{
    public List<String> FolderPaths = [];
}

public class UserKeyfileFolder : BinaryFileBase
{
    public override String Name => "UserKeyfileFolders";


    private Folder _folder;
    public override AppExtension Extension => AppExtensions.UserSettings;
    public override Folder Folder => _folder;

    public IEnumerable<String> FolderPaths => keyfileFolders.FolderPaths;

    SerializableKeyfileFolders keyfileFolders = new SerializableKeyfileFolders();
    public UserKeyfileFolder(string appName)
    {
        _folder = AppFolders.UserEnvironment(appName);

        if (this.TryRead<SerializableKeyfileFolders>(out var val))
        {
            keyfileFolders = val;
        }
    }

    /// <summary>
    /// Empty means no folder paths, whether none were saved or the file could not be read.
    /// </summary>
    public override bool IsEmpty()
    {
        return FolderPaths.Any() == false;
    }

    /// <summary>
    /// The input is copied to a list before saving, so later changes to the caller's sequence do
    /// not reach the stored paths.
    /// </summary>
    public void SavePaths(IEnumerable<String> paths)
    {
        keyfileFolders.FolderPaths = paths.ToList();

        this.SaveToDisk(keyfileFolders);
    }
}
