/*
 * Appends one tab-separated line per validation result to a shared text log. LogValidationResult
 * wraps the collar ID and file in an accFile record, message formats it, and WriteText opens the
 * file for exclusive append, retrying while it is locked. The static StationName is shared by
 * every instance and adds a column only when it is non-empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Formating;
using NorleRo.FileSystem;

namespace DallaDex.DataValidation
{
    public class ACCValidationFile
    {
        private readonly VersionNumber toolVersion;
        private readonly FilePath textFile;

        public record accFile (FilePath Path, int CollarID, DateTime DateTime);

        static public string StationName = "";

        public void WriteText(string text)
        {
            int count = 0;

            while (true)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(new FileStream(textFile, FileMode.Append, FileAccess.Write, FileShare.None)))
                    {
                        writer.WriteLine(text);
                    }
                    break;
                }
                catch
                {
                    // A failed open is retried after a 200 ms wait up to ten times, so there are
                    // 11 attempts in all, about two seconds; after that the line is dropped
                    // without an error.
                    if(count++ < 10)
                        Task.Delay(200).Wait();
                    else
                        break;
                }
            }
        }

        public void LogCreated(int CollarID, FilePath file, Validation result)
        {
            var info = new accFile(file, CollarID, DateTime.Now);
        }

        public void LogValidationResult(int CollarID, FilePath file, Validation result)
        {
            var info = new accFile(file, CollarID, DateTime.Now);

            WriteText(message(info, result.Success ? "Ok" : result.Message));
        }

        public ACCValidationFile(VersionNumber version, FilePath textFile) 
        {
            toolVersion = version;
            this.textFile = textFile;
        }

        private string message(accFile file, string Message)
        {
            string info = $"{file.CollarID}\t{DateTime.Now.FriendlyDateAndTime()}";
            info += $"\t{file.Path.FileName(true)}\t{toolVersion}";
            // The station column is added only when a name is set, so lines may differ by one
            // column between stations.
            if (StationName != "")
                info += "\t" + StationName;
            info += "\t" + Message;

            return info;
        }
    }
}
