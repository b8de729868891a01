/*
 * Writes raw bytes to a file through one FileStream that stays open until Dispose. One constructor
 * opens an existing file and overwrites it from an offset; the other appends, first deleting the
 * file when asked and creating it empty when missing.
 */
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    public class FileByteWriter : IDisposable
    {
        FileStream? stream;

        public void Dispose()
        {
            stream?.Dispose();
        }

        public bool IsValid => stream != null;

        /// <summary>
        /// If the path is not valid, no stream is opened: IsValid is false and Append writes
        /// nothing.
        /// </summary>
        public FileByteWriter(FilePath path, long Offset)
        {
            if (path.IsValid)
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Write);
                stream.Seek(Offset, SeekOrigin.Begin);
            }
        }

        public FileByteWriter(FilePath path, bool doOverride = false)
        {
            if (doOverride && path.Exists())
                File.Delete(path);
            if (!path.Exists() && path.CanCreateFile())
                File.Create(path).Close();

            stream = new FileStream(path, FileMode.Append);
        }

        public void Append(ByteArray bytes)
        {
            stream?.Write(bytes.ToArray());
        }


        public void Append(byte[] bytes)
        {
            stream?.Write(bytes);
        }

        /// <summary>
        /// Appends rather than replaces, since doOverride is false; the result is always true.
        /// </summary>
        public static bool WriteBytes(byte[] bytes, FilePath path)
        {
            using var writer = new FileByteWriter(path,false);
            writer.Append(bytes);
            return true;
        }

    }
}
