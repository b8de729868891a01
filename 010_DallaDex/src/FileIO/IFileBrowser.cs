using NorleRo.Reactive;

namespace DallaDex.FileIO;

/// <summary>
/// Lists the files of one kind of content and reads their content.
/// </summary>
public interface IFileBrowser<TEntry>
{
    IObservableList<IFile<TEntry>> Content { get; }
    IObservableList<IFile> Binding { get; }
    IFile<TEntry> GetContent(IFile file);
}
