using Microsoft.EntityFrameworkCore;

namespace CoreLib.DataStorage;

/// <summary>
/// Base of the programs' EF Core databases: each derived context keeps its rows in an SQLite file
/// named after the context, under the local application data folder of the running program, and
/// the file and its tables are created on first use.
/// </summary>
public abstract class DataBase : DbContext
{
    /// <summary>
    /// Base of the stored rows: ID is the key, which the database assigns on insert.
    /// </summary>
    public abstract class WithID
    {
        public int ID { get; set; }
    }

    protected DataBase()
    {
        Database.EnsureCreated();
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        if (optionsBuilder.IsConfigured)
            return;

        var program = AppDomain.CurrentDomain.FriendlyName;
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), program);
        Directory.CreateDirectory(folder);
        optionsBuilder.UseSqlite($"Data Source={Path.Combine(folder, GetType().Name + ".db")}");
    }
}
