/*
 * Reads the backup JSON from a fixed file path and builds the collar fetcher from that file's
 * parent folder, so stored collar references resolve next to the backup file. If the JSON cannot
 * be read, the provider returns the read's exception as a failed result.
 */
using DallaDex.FileIO;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    public sealed record class TerminalBackupProvider(FilePath BackupFile) : IBackupProvider
    {
        public Failable<IBackupProvider.Files> GetBackup(DRANOVEXDevice device)
        {
            var format = StorageFormat.JSON;
            var content = format.Read<TerminalBackup>(BackupFile);
            if (content.Failed)
            {
                return content.Exception;
            }

            var directory = BackupFile.GetParentDirectory();
            var selection = new Selection();
            var creator = IBackupProvider.CreateStoredCollarFetcher(content, directory, new Selection(), format);

            var backup = new IBackupProvider.Files(content, selection)
            {
                StoredCollars = creator
            };

            return backup;
        }
    }
}
