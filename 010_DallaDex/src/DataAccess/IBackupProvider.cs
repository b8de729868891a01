/*
 * Describes where a stored terminal backup comes from and how its per-collar files become tokens
 * for restoring. A provider returns Files, which holds the parsed backup, a Selection of collars
 * already restored, and a lazily evaluated sequence of CollarToken built by
 * CreateStoredCollarFetcher. Each token carries a callback that adds or removes its collar in a
 * session Selection depending on the outcome. A Failed token marks a collar whose file path was
 * invalid or whose file could not be read.
 */
using System.Collections.Generic;
using DallaDex.FileIO;
using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    public interface IBackupProvider
    {
        Failable<Files> GetBackup(DRANOVEXDevice device);
        public static IBackupProvider Just(FilePath Path) => new TerminalBackupProvider(Path);

        /// <summary>
        /// This is an iterator, so no file is read until the sequence is enumerated, and each new
        /// enumeration reads every referenced file again.
        /// </summary>
        public static IEnumerable<CollarToken> CreateStoredCollarFetcher(
            TerminalBackup backup,
            Folder directory,
            Selection session,
            StorageFormat reader)
        {
            foreach (var reference in backup.StoredCollars)
            {
                FilePath path = directory.CreatePath(reference.Reference);
                // A bad reference yields a Failed token instead of stopping, so the remaining
                // collars are still produced.
                if (!path.IsValid)
                {
                    yield return new Failed(reference.CollarID, $"Path not found {path}");
                    continue;
                }

                var collar = reader.Read<TerminalBackup.StoredCollar>(path);
                if (collar.Failed)
                {
                    yield return new Failed(reference.CollarID, "Could not read from file");
                    continue;
                }

                yield return new CollarToken(
                    reference.CollarID,
                    collar,
                    session.Includes(reference.CollarID),
                    success =>
                    {
                        // Success adds the collar to the session and failure removes it, so
                        // Includes reflects the latest reported outcome.
                        if (success)
                        {
                            session.Add(reference.CollarID);
                        }
                        else
                        {
                            session.Remove((int)reference.CollarID);
                        }
                    });
            }
        }

        public record Files(TerminalBackup BackupFile, Selection CompletedCollars)
        {
            public IEnumerable<CollarToken> StoredCollars { get; init; }
        }

        /// <summary>
        /// Success defaults to true here and is overridden to false in Failed.
        /// </summary>
        public record class CollarToken(uint CollarID, TerminalBackup.StoredCollar Content, bool HasRecovered, System.Action<bool> SetSuccess)
            : IValidation
        {
            string message;
            public virtual string Message
            {
                get => message;
                set => message = value;
            }
            readonly bool success = true;
            public virtual bool Success { get=>success; init => success=value; }
        }

        /// <summary>
        /// Content is null and SetSuccess does nothing, so callers check Success before touching
        /// Content.
        /// </summary>
        public record class Failed(uint CollarID, string Message)
            : CollarToken(CollarID, null, false, _ => { })
        {
            string message = Message;
            public override string Message{ get => message; set => message = value; }
            readonly bool success = false;
            public override bool Success { get => success; init => success = value; }
        }
    }
}
