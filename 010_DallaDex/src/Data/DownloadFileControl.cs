/*
 * Settles a downloaded file once collection ends. Each action first closes the collector to
 * release the file, then keeps, moves or deletes the file and marks the control closed.
 */
using DallaDex.FileIO;
using LanmeDex.Data;
using NorleRo.Classes;

namespace DallaDex.Data
{
    public class DownloadFileControl : IFileControl, IDisposable
    {
        DataResultCollector resultCollector;

        public string Path { get; }
        public bool IsOpen { get; private set; } = true;

        public DownloadFileControl(string path, DataResultCollector resultCollector)
        {
            this.resultCollector = resultCollector;
            this.Path = path;
        }

        public void Delete()
        {
            resultCollector.Close();
            if(File.Exists(Path)) File.Delete(Path);
            IsOpen = false;
        }

        public void Save()
        {
            resultCollector.Close();
            IsOpen = false;
        }

        public void Save(string newPath)
        {
            resultCollector.Close();
            // The two-argument File.Move throws if newPath already exists, since it does not
            // overwrite.
            if (File.Exists(Path)) File.Move(Path, newPath);
            IsOpen = false;
        }

        public void Dispose()
        {
            // Disposing after neither Save nor Delete deletes the file, so an unsettled download
            // is not left on disk.
            if (IsOpen) Delete();
        }
    }
}
