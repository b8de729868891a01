/*
 * Appends each collected byte array, as raw bytes, to one file.
 */
using System.IO;
using DynamicData.Kernel;
using NorleRo.Classes;

namespace DallaDex.Data
{
    public class DataArrayCollector : ICollector<ByteArray>, IDisposable
    {
        FileStream? filestream;
        public DataArrayCollector(string path)
        {
            // Creating and closing the file first empties any existing content, so the append
            // stream starts at zero length.
            File.Create(path).Close();
            filestream = new(path, FileMode.Append);
        }

        public void Collect(ByteArray next)=>filestream!.Write(next.AsArray());

        public void Close()=> filestream!.Close();
        public void Dispose() => Close();
    }
}
