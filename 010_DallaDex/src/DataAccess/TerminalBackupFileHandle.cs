/*
 * Lists a terminal backup's stored collars as pairs of collar ID and file path, resolving each
 * reference against the backup file's folder.
 */
using DallaDex.FileIO;

using NorleRo.FileSystem;

namespace DallaDex.DataAccess;

public class TerminalBackupFileHandle
{
  public IEnumerable<(uint, FilePath)> CollarFiles(FilePath backupFile)
  {
    var parentFolder = backupFile.FolderPath();

    // Uses the existing path if the file exists, otherwise calls CreateFile.
    FilePath convert(string p)
      => !File.Exists(parentFolder.CreatePath(p))
      ? parentFolder.CreateFile(p)
      : parentFolder.CreatePath(p);

    // If TryRead fails, the sequence is empty.
    if (JsonFile.TryRead(backupFile, out TerminalBackup source))
    {
      foreach (var item in source.StoredCollars)
      {
        yield return (item.CollarID, convert(item.Reference));
      }
    }
  }
}
