namespace DallaDex.FileIO;

/// <summary>
/// File manager and file browser of one kind of content.
/// </summary>
public interface IFileIO<TEntry> : IFileManager<TEntry>, IFileBrowser<TEntry>
{
}
