/*
 * Holds the Entity Framework Core context for update error logs and fatal exceptions. Error, fatal
 * and backup records share an ID base, and their exception and selection properties are set up in
 * OnModelCreating with HasJSONConversion.
 */
using static DallaDex.FileIO.SerializedClass;
using CoreLib.Extended.DataBases;
using CoreLib.DataStorage;
using Microsoft.EntityFrameworkCore;
using LanmeDex;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace HandheldUpdateApp.Domain;

public class AppDatabase : DataBase
{
    public enum activity
    {
        Update,
        Backup
    }
    public DbSet<ErrorLog> UpdateErrors { get; set; }
    public DbSet<FatalException> FatalExceptions { get; set; }

    /// <summary>
    /// Only stages the record in the change tracker, and nothing is written until SaveChanges runs
    /// on this context. The device's ToString result becomes DeviceName.
    /// </summary>
    public void LogUpdateError(DRANOVEXDevice Device, Exception Error, string? Summary = null)
    {
        var log = new ErrorLog
        {
            DeviceID = Device.DeviceID,
            DeviceName = $"{Device}",
            Exception = Error
        };
        UpdateErrors.Add(log);
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The base configuration runs first, so the property conversions below are added on top of
        // it.
        base.OnModelCreating(modelBuilder);

        modelBuilder.Entity<ErrorLog>().Property(p => p.Exception).HasJSONConversion();
        modelBuilder.Entity<FatalException>().Property(p => p.Exception).HasJSONConversion();
        // BackupLog has no DbSet of its own, so these calls are what bring it into the model, as a
        // subtype of ErrorLog.
        modelBuilder.Entity<BackupLog>().Property(p => p.Exception).HasJSONConversion();
        modelBuilder.Entity<BackupLog>().Property(p => p.Done).HasJSONConversion();
        modelBuilder.Entity<BackupLog>().Property(p => p.Missing).HasJSONConversion();
    }

    public class ErrorLog : DataBase.WithID, IHasTimestamp
    {
        public uint DeviceID { get; set; }
        public string DeviceName { get; set; }
        public Error Exception { get; set; }

        /// <summary>
        /// Set to local time when the object is built, so a new log carries its creation time
        /// unless it is overwritten.
        /// </summary>
        public DateTime TimeStamp { get; set; } = DateTime.Now;

    }

    public class BackupLog : ErrorLog
    {
        public bool OnRecovery { get; set; }
        /// <summary>
        /// Both selections start empty, not null, so readers and the JSON conversion always get a
        /// value.
        /// </summary>
        public Selection Done { get; set;} = new([]);
        public Selection Missing { get; set; } = new([]);
    }

    public class FatalException : DataBase.WithID
    {
        public Error Exception { get; set; }

        public DateTime TimeStamp { get; set; } = DateTime.Now;
    }

}
