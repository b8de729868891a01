/*
 * Runs backup and restore for a terminal. PerformBackup reads the collar list, then either resumes
 * a previous attempt from storage or reads the live configuration. It copies each successful
 * collar's backup into a stored collar for the storage delegates and finishes with the save
 * delegate. RecoverBackup loads a backup through a provider, adds collars the terminal lacks,
 * restores each one, and records completed IDs so they are skipped later. DebugRecovery can first
 * remove every listed collar from the terminal and then restores from a JSON file.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaDex.FileIO;
using DallaDex.Processing;
using IxdaVel.API;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Utility;

namespace DallaDex.DataAccess
{
    public class TerminalBackupTask
    {
        static TerminalBackupAccess.Read readAccess = new TerminalBackupAccess.Read();
        static TerminalBackupAccess.Write writeAccess = new TerminalBackupAccess.Write();

        public static async Task<Failable> DebugRecovery(DRANOVEXDevice Terminal, 
            FilePath backup, bool clearData)
        {

            if (!JsonFile.TryRead<TerminalBackup>(backup, out var restore))
            {
                return (Failable)new Exception("Couldnt read backup file");
            }
            // while developing on the vcu its useful to be able to remove the collars
            if (clearData)
            {
                var collarlist = await readAccess.CollarList(Terminal);
                // If the collar list cannot be read, no collars are removed, but recovery still
                // runs.
                if (collarlist.HasValue)
                {
                    foreach (var collar in collarlist.Value)
                    {
                        await HardwareDeviceAccess.Call(Terminal, api => api.RemoveCollar(Terminal, collar.CollarID));
                    }
                }
            }
            return await new TerminalBackupTask().RecoverBackup(Terminal, IBackupProvider.Just(backup));
        }

        public virtual async Task<Failable> PerformBackup(DRANOVEXDevice terminal,
            IBackupStorage storage,
            IBackupStream log = null)
        {
            var collars = await readAccess.CollarList(terminal, log);
            if (collars.Failed)
                return (Failable)collars.Exception;

            log ??= IBackupStream.Null;

            /// how many expected output operations are there
            log.Progress.SetTotal(collars.Value.Length+1);

            // The total is one step for the configuration plus one per collar, e.g. 4 collars give
            // a total of 5.
            log.Increment("Configuration");
            // optionally retrieve previous save session. With this we can
            // store and restore configurations that we already have restored
            // even if the cars had been removed or replaced since
            if (!storage.HasPreviousAttempt(terminal, out var backup, out var skip))
            {
                // The live configuration is read only when there is no previous attempt, and an
                // empty skip set means every collar gets backed up.
                var configuration = await readAccess.Terminal(terminal);
                if (configuration.Failed)
                    return (Failable)configuration.Exception;
                backup = configuration;
                skip = new Selection();
            }

            // Splits the storage Delegate record into the per-collar save delegate and the final
            // save delegate.
            var (storeCollar, saveBackup) = storage.Create(terminal, backup);

            foreach (var collar in collars.Value.Where(c => c.Success))
            {
                log.Increment($"Collar {collar.CollarID}");
                // Collars stored by a previous attempt are not read again, though they still
                // advance the progress.
                if (!skip.Includes(collar.CollarID))
                {
                    var collarbackupresult = await readAccess.Collar(terminal, collar, log);
                    if (collarbackupresult.Success)
                    {
                        // Copies the inherited properties of the read result into a StoredCollar,
                        // and the CollarID is then set from the list entry.
                        var finished =
                            CopyUtils.CopyInheritedProperties<
                                CollarBackup,
                                TerminalBackup.StoredCollar>(collarbackupresult);
                        finished.CollarID = collar.CollarID;

                        storeCollar(finished);
                    }
                    else
                    {
                        // The first collar that fails to read aborts the whole backup, and
                        // saveBackup is not called.
                        return (Failable)collarbackupresult.Exception;
                    }
                }
            }

            // The result of the final save becomes the result of the whole backup.
            return saveBackup();
        }

        public virtual async Task<Failable> RecoverBackup(DRANOVEXDevice terminal,
            IBackupProvider storage,
            IBackupStream log = null)
        {
            log ??= IBackupStream.Null;
            var backup = storage.GetBackup(terminal);
            if (backup.Failed) return (Failable)backup.Exception;
            var collarbackup = backup.Value;
            // The total is the number of stored collars plus one for the final "Completed" step,
            // e.g. 3 collars give 4.
            log.Progress.SetTotal(backup.Value.BackupFile.StoredCollars.Count+1);
            log.Notify("Configuration");

            {
                /// get the list of currently paired collars to ignore registration for
                /// and to make sure we dont add collars that are stored but not the session
                var wrapper = await readAccess.ReadStoredCollars(terminal);
                // The terminal's current collars must be read; a failure here aborts before any
                // collar is touched.
                if (wrapper.Failed) return (Failable)wrapper.Exception;
                var current = wrapper.Value;

                // Enumerating StoredCollars is what reads each collar file from disk.
                foreach (var collar in collarbackup.StoredCollars)
                {
                    var id = collar.CollarID;
                    log.Increment($"Collar {id}");
                    // Collars already in CompletedCollars are skipped.
                    if (!collarbackup.CompletedCollars.Includes(id))
                    {
                        if (!collar.Success)
                        {
                            // The collar ID is used as the error ID, and the loop moves on to the
                            // next collar.
                            log.ReportBackupException(id,$"Failed reading {id} backup file");
                            continue;
                        }
                        else if (!current.Any(c=>c.id==id))
                        {
                            // This branch runs only for collars missing from the terminal, which
                            // must be added before they can be restored.
                            byte flag = collar.Content.InfoPacket.CollarFlag;
                            flag = 1;
                            // add the collar to the terminal configuration
                            var addCollarResult = await writeAccess.AddCollar(terminal, id, flag);
                            // If adding fails, that collar is not restored.
                            if (addCollarResult.Failed)
                            {
                                log.ReportBackupException(id, $"Could not add {id} to terminal");
                                continue;
                            }
                        }

                        // Restore runs for newly added collars and for those already on the
                        // terminal.
                        var result = await writeAccess.RestoreStoredCollar(terminal, collar.Content, log);
                        if (result.Failed)
                        {
                            log.ReportBackupException(id, $"Could not restore {id}");
                        }
                        else
                        {
                            // Marks the collar as done in the Files selection, so restoring the
                            // same Files again skips it.
                            collarbackup.CompletedCollars.Add(id);
                        }
                    }  
                }
            }
            log.Increment("Completed");
            // Failures for single collars are only reported to the log, and the method still
            // returns success.
            return true;
        }
    }
}
