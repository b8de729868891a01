/*
 * Exposes key files and key-file folders as list channels, with operations to change the folder
 * set and refresh. Folders are added by file path but removed as KeyFileFolder objects.
 */
using DallaDex.KeyFiles;
using NorleRo.FileSystem;
using NorleRo.Reactive;

namespace RTA.Handles; 
public interface IKeyFileHandle {

    IListChannel<KeyFile> Keyfiles { get; }
    IListChannel<KeyFileFolder> KeyFileFolders { get; }

    void RemoveFolders(IEnumerable<KeyFileFolder> folders);
    void AddFolders(IEnumerable<FilePath> path);
    void Refresh();
}
