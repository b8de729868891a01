namespace DallaDex.Data
{
    /// <summary>
    /// Opens a file at path for a download; control decides what becomes of the file.
    /// </summary>
    public interface IFileSink<TType>
    {
        ICollector<TType> Connect(string path, out IFileControl control);
    }
}
