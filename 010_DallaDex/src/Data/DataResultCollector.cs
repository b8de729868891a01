/*
 * Forwards collected byte arrays to a DataArrayCollector writing to the same path.
 */
using NorleRo.Classes;

namespace DallaDex.Data
{
    public class DataResultCollector : ICollector<ByteArray>
    {
        DataArrayCollector arrayCollector;

        public DataRequestToken LastToken { get; private set; }

        public DataResultCollector(string path) 
        {
            // The file must already exist. The inner collector then truncates it, so earlier
            // content is discarded.
            if (!File.Exists(path)) throw new FileNotFoundException(path);
            arrayCollector = new(path);
        }

        public void Collect(ByteArray next) => arrayCollector.Collect(next);

        public void Close()=>arrayCollector.Close();
        
        public void Dispose() => arrayCollector.Dispose();
    }
}
