namespace DallaDex.Data
{
    /// <summary>
    /// Decides what becomes of a download's file once the download ends: kept, moved or deleted.
    /// </summary>
    public interface IFileControl
    {
        string Path { get; }
        bool IsOpen { get; }
        void Delete();
        void Save();
        void Save(string newPath);
    }
}
