/*
 * Opens a sink for downloaded byte arrays. A collector writes the data, and a file control sharing
 * that collector later keeps, moves or deletes the file.
 */
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DallaDex.Data
{
    public class DRANOVEXReadDataFileSink : IFileSink<ByteArray>
    {
        public ICollector<ByteArray> Connect(string path, out IFileControl control)
        {
            DataResultCollector collector = new(path);
            control = new DownloadFileControl(path, collector);

            return collector;
        }
    }
}
