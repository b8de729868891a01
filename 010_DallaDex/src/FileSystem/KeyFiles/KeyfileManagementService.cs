using DallaDex.KeyFiles;
using NorleRo.FileSystem;
using NorleRo.Reactive;

namespace DallaDex.FileSystem.KeyFiles;

/// <summary>
/// Keeps the key file folders in use and the key files found in them; a scan re-reads every folder
/// and publishes the key files again when any folder changed on disk.
/// </summary>
public class KeyfileManagementService
{
    private sealed class FileList<TItem> : ObservableList<TItem>
    {
        /// <summary>Replaces the items without notifying; the caller notifies later.</summary>
        public void SetSilently(IEnumerable<TItem> items) => _items = items.ToList();
    }

    private readonly FileList<KeyFileFolder> folders = new();
    private readonly FileList<KeyFile> keyfiles = new();

    public IObservableList<KeyFile> Keyfiles => keyfiles;
    public IObservableList<KeyFileFolder> Folder => folders;

    /// <summary>
    /// A path already in use is skipped, so adding a folder twice lists it once.
    /// </summary>
    public void AddFolders(IEnumerable<FilePath> paths)
    {
        var added = new List<KeyFileFolder>();
        foreach (var path in paths)
        {
            if (!folders.ContainsFolder(path) && !added.ContainsFolder(path))
                added.Add(new KeyFileFolder(path));
        }
        folders.UpdateSource(folders.Concat(added));
        added.ForEach(f => f.HasChanged());
        publishKeyfiles();
    }

    public void RemoveFolders(IEnumerable<KeyFileFolder> remove)
    {
        var removed = remove.Select(f => f.Location).ToList();
        folders.UpdateSource(folders.Where(f => !removed.Contains(f.Location)));
        publishKeyfiles();
    }

    public void Scan()
    {
        // Every folder is read, not only up to the first change.
        var changed = folders.Select(f => f.HasChanged()).ToList();
        if (changed.Any(c => c))
            publishKeyfiles();
    }

    /// <summary>
    /// Adds the folder and its key files without notifying; notifyChanges publishes both lists.
    /// </summary>
    public void AddFolderUnsave(KeyFileFolder folder, out Action notifyChanges)
    {
        folder.HasChanged();
        folders.SetSilently(folders.Append(folder));
        keyfiles.SetSilently(folders.SelectMany(f => f.Keyfiles));
        // The key files are published as the folders hold them when notified, so IDs added to a
        // folder after this call are listed too.
        notifyChanges = () =>
        {
            folders.NotifyChanged();
            publishKeyfiles();
        };
    }

    private void publishKeyfiles() => keyfiles.UpdateSource(folders.SelectMany(f => f.Keyfiles));
}
