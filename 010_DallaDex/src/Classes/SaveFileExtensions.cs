using LanmeDex.Classes;
using LanmeDex.Data;
using NorleRo.FileSystem;

namespace DallaDex.Classes
{
    public static class SaveFileExtensions
    {
        /// <summary>
        /// saves the devices raw data as is in a file
        /// </summary>
        public static bool SaveAsFile(this DRANOVEXDeviceData self, FilePath path)
        {
            // The writer is disposed on every return path, including when it is invalid.
            using var writer = new FileByteWriter(path);
            // Returns false without writing when the path cannot be opened; write errors after
            // that are not reported.
            if (!writer.IsValid)
                return false;
            writer.Append(self.Data);
            return true;
        }
    }
}
