/*
 * Defines an exception that carries a numeric error ID next to its message, and extension helpers
 * that wrap a failure or a message in that exception and pass it to a backup stream's Report. A
 * debug helper reads the device's collar list through a lazily created read accessor and logs the
 * collar IDs after a message from the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using DallaDex.FileIO;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    public class BackupException : Exception
    {
        public uint ErrorID { get; }
        /// <summary>
        /// Takes the inner exception's message as its own, so reports show the original failure
        /// text while the inner exception is kept.
        /// </summary>
        public BackupException(uint errorID, Exception inner) : base(inner.Message, inner)
        {
            ErrorID = errorID;
        }
        public BackupException(uint errorID, string message) : base(message)
        {
            ErrorID = errorID;
        }
    }

    public static class BackupExtensions
    {
        public static void ReportBackupException
            (this IBackupStream self, uint device, Failable failure)
            => self.Report(new BackupException(device, failure.Exception));

        public static void ReportBackupException
            (this IBackupStream self, uint device, string message)
            => self.Report(new BackupException(device, message));

        internal static async Task LogCollarlist(this DRANOVEXDevice self, string message)
        {
            var output = message;
            var collars = await read.Value.CollarList(self, null);
            // Joins collar IDs with commas, e.g. collars 3 and 7 log as "msg -> COLLAR LIST: 3,7".
            Log.Debug(output+
                " -> COLLAR LIST: " +
                string.Join(
                    ",",
                    collars.Value.Select(s => $"{s.CollarID}")
                ));
        }
        /// <summary>
        /// Built on first use, so the read accessor is only created when LogCollarlist runs.
        /// </summary>
        static System.Lazy<TerminalBackupAccess.Read> read = new System.Lazy<TerminalBackupAccess.Read>();
    }
}
