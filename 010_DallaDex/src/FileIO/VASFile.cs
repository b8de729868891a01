namespace DallaDex.FileIO
{
    /// <summary>
    /// A file of this library, known by its extension.
    /// </summary>
    public abstract class VASFileBase
    {
        /// <summary>
        /// True when the path carries one of the extensions of <see cref="FileExtension"/>.
        /// </summary>
        public static bool IsValid(string path)
        {
            var extension = Path.GetExtension(path).TrimStart('.');
            return Enum.GetValues<FileExtension>()
                       .Any(e => string.Equals(new FileExtAttribute(e).Extension, extension, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// A file found on disk, with the ID the parser gave it.
    /// </summary>
    public class VASFile : VASFileBase
    {
        public string FilePath { get; }
        public int ID { get; }

        public VASFile(string filePath, int id)
        {
            FilePath = filePath;
            ID = id;
        }
    }
}
