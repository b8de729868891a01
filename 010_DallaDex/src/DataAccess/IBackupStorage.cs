using DallaDex.FileIO;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    #region Delegaten
    /// <summary>
    /// Stores terminal backups and reports whether an earlier backup attempt exists, so that work
    /// can resume instead of starting over.
    /// </summary>
    public interface IBackupStorage
    {
        Delegate Create(DRANOVEXDevice terminal, TerminalBackup backup);

        /// <summary>
        /// Prüft, ob für diesen <paramref name="termin"/> ein Backup vorliegt. Wenn ja wird das <paramref name="backup"/> geladen liegt
        /// auch eine erfolgreiche Speicherung vor, wird diese als <paramref name="alreadySaved"/> gesetzt
        /// </summary>
        bool HasPreviousAttempt(DRANOVEXDevice termin, out TerminalBackup backup, out Selection alreadySaved);

        /// <summary>
        /// Pairs the per-collar save step with the final backup save; callers get both from one
        /// Create call for the same terminal.
        /// </summary>
        public record Delegate(StorageDelegate SaveCollar, SaveDelegate SaveBackup)
        {
        }
        public delegate Failable StorageDelegate(TerminalBackup.StoredCollar collar);
        public delegate Failable SaveDelegate();
    }

    #endregion
}
