/*
 * Records update and backup events per terminal device in a logger database and reads them back.
 * Each call opens its own database context from the connect delegate and disposes it on return.
 * Logging finds or creates the terminal row keyed by device ID, then stores the event with the
 * context serialized to JSON. Extension methods turn that JSON back into the context type matching
 * the event kind.
 */
#region

using CoreLib.DataStorage;
using System;
using System.Linq;
using CoreLib;
using HandheldUpdateApp.Classes;
using static HandheldUpdateApp.ErrorLogDB.DBAppHandles;
using static HandheldUpdateApp.ErrorLogDB.LoggerDatabase;
using NorleRo.FileSystem;
using NorleRo.Types;

#endregion

namespace HandheldUpdateApp.ErrorLogDB;

public sealed class DataBaseAccess : IAccess, IQuery {
    /// <summary>
    /// Replaceable factory; every method calls it once to get a fresh context.
    /// </summary>
    internal ConnectDelegate<LoggerDatabase> dbContext { get; set; } = () => new LoggerDatabase();

    private void addEvent(TerminalDevice device, Event Event) {
        using LoggerDatabase db = dbContext();
        Terminal? terminalDB = db.Terminals.Where(t => t.TerminalID == device.DeviceID).FirstOrDefault();
        // A new terminal is only tracked here, and the same SaveChanges call below writes it
        // together with the event.
        if (terminalDB is null)
            terminalDB = db.Terminals.Add(new Terminal {
                TerminalID = (int)device.DeviceID,
                Descriptor = $"{device} {device.PCBType} {device.CommType}"
            }).Entity;
        // TerminalID is set explicitly from the device ID, so this works for a terminal not yet
        // saved.
        Event.ReferenceID = terminalDB.TerminalID;
        Event.TimeStamp   = DateTime.Now;
        db.Events.Add(Event);
        db.SaveChanges();
    }

    public void LogUpdate(TerminalDevice device, EventKind kind, UpdateContext context) {
        addEvent(device, new Event { Kind = kind, ContextJSON = JsonFile.Serialize(context) });
    }

    public void LogBackup(TerminalDevice device, EventKind kind, BackupContext context) {
        addEvent(device, new Event { Kind = kind, ContextJSON = JsonFile.Serialize(context) });
    }

    public Event[] QueryEvents(TerminalDevice device) {
        using LoggerDatabase db = dbContext();
        Terminal? terminal = db.Terminals.Where(t => t.TerminalID == device.DeviceID).FirstOrDefault();
        // A device that was never logged yields an empty array rather than null.
        if (terminal is null) return [];
        return db.Events.Where(ev => ev.ReferenceID == terminal.TerminalID).ToArray();
    }
}

public static class LoggerDatabaseExtensions {
    public static bool TryMap<TContext>(this Event self, out TContext value)
        where TContext : new() {
        return JsonFile.TryDeserialize(self.ContextJSON, out value);
    }

    public static Context DeserializeContext(this Event self) {
        // Kinds not listed fall back to a plain Context.
        return self.Kind switch {
            EventKind.UpdateCompleted => deserialize<UpdateContext>(self),
            EventKind.UpdateError     => deserialize<UpdateContext>(self),
            EventKind.BackupCompleted => deserialize<BackupContext>(self),
            EventKind.RestoreCompleted => deserialize<BackupContext>(self),
            EventKind.BackupError      => deserialize<BackupContext>(self),
            EventKind.RestoreError     => deserialize<BackupContext>(self),
            _ => new Context()
        };
    }

    private static Context deserialize<TContext>(this Event self)
        where TContext : Context, new() {
        // When the JSON cannot be mapped, a new default TContext is returned instead.
        return TryMap(self, out TContext context) ? context : new TContext();
    }
}
