using NorleRo.Attributes;

namespace DallaDex.FileIO;

/// <summary>
/// Creates, saves and removes the files of one kind of content.
/// </summary>
public interface IFileManager<TEntry>
{
    IFile<TEntry> CreateFile(IDisplayable naming, TEntry Content);
    IFile CreateFile(IDisplayable naming);
    bool FileExists(IDisplayable naming, out IFile file);
    void Remove(IFile file);
    void Save(IFile file, TEntry content);
    void Save(IFile<TEntry> file);
}
