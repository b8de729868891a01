/*
 * Reads file bytes either all at once or piece by piece. FileByteReader returns a file's first
 * bytes or its whole content, and an empty ByteArray for a missing file. FileStreamReader keeps an
 * open stream and a position and hands out fixed-size chunks through Take; once fewer bytes remain
 * than requested, Take returns the rest instead.
 */
using System.IO;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;

namespace NorleRo.Helpers
{
    public class FileByteReader
    {
        /// <summary>
        /// numBytes is clamped to the file length, so asking for 100 bytes of a 40-byte file
        /// returns 40.
        /// </summary>
        public byte[] FileToByteArray(string path, int numBytes)
        {
            if  (!File.Exists(path)) 
                 return new ByteArray();

            using BinaryReader br = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            var maxLength = new FileInfo(path).Length;
            if (numBytes > maxLength)
                numBytes = (int)maxLength;
            return br.ReadBytes(numBytes);
        }

        public byte[] FileToByteArray(string path) {
            if (!File.Exists(path))
                return  new ByteArray();
        
                
            var maxLength = new FileInfo(path).Length;
            return  FileToByteArray(path, (int)maxLength);
        }
    }

    public sealed class FileStreamReader : DisposableObject, IArrayEnumerator
    {
        FileStream fs;

        long byteIndex;
        /// <summary>
        /// Takes every byte from the current index to the end, which advances the index to Length.
        /// </summary>
        public ByteArray Remainder
        {
            get
            {
                if (fs != null)
                    return Take((int)(Length - byteIndex));

                return new ByteArray();
            }
        }
       
        long Length;
        public FileStreamReader(FilePath path)
        {
            fs = new FileStream(path, FileMode.Open, FileAccess.Read).DisposeWith(this);
            Length = fs.Length;
        }
        public bool CanTake(int byteCount)
        {
            return fs != null && !(byteIndex + byteCount > Length);
        }

        /// <summary>
        /// Seeks to the tracked position before each read, so the stream's own position doesn't
        /// matter. With Length 10 and index 8, Take(4) fails CanTake and returns the remaining 2
        /// bytes through Remainder.
        /// </summary>
        public ByteArray Take(int byteCount)
        {
            if (CanTake(byteCount))
            {
                byte[] buffer = new byte[byteCount];
                fs.Seek(byteIndex, SeekOrigin.Begin);
                fs.Read(buffer, 0, byteCount);
                byteIndex += byteCount;
                return new ByteArray(buffer);
            }
            else
                return fs == null ? new ByteArray() : Remainder;
        }
    }
}
