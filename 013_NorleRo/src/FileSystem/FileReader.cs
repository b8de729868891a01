/*
 * Wraps one read-only FileStream so callers can fetch byte ranges by offset without loading the
 * whole file. TryOpen returns either the reader or the exception from opening, inside a Failable,
 * and Dispose closes the stream the reader owns.
 */
using System;
using System.IO;
using NorleRo.Classes;

namespace NorleRo.FileSystem
{
    /// <summary>
    /// Reads small sections of a file at a time, to reduce memory pressure.
    /// </summary>
    public class FileReader : IDisposable
    {
        public static Failable<FileReader> TryOpen(FilePath path)
        {
            try
            {
                return (new FileReader(File.Open(path, FileMode.Open, FileAccess.Read)));
            }
            catch(Exception exc)
            {
                return (exc);
            }
        }

        private FileStream filestream;
        public FileReader(FileStream stream)
        {
            this.filestream = stream;
        }


        public byte[] ReadSlice(long offset, int amountBytes)
        {
            // The returned array is always amountBytes long, and any bytes left unfilled stay
            // zero, such as those past end of file or after a swallowed exception.
            byte[] result = new byte[amountBytes];
            try
            {
                filestream.Seek(offset, SeekOrigin.Begin);
                filestream.Read(result, 0, amountBytes);
            }
            catch { }

            return result;

        }


        public long Length
        {
            get
            {
                return filestream.Length;
            }
        }

        public void Dispose()
        {
            filestream.Dispose();
        }
    }
}
