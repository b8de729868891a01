/*
 * Entity Framework Core model for the event log. It defines the Terminals and Events tables, the
 * kinds of update, backup and restore outcomes, and the Context types that describe an event's
 * details. Events keep those details as JSON text in ContextJSON.
 */
using FrontEnd.Razor.WinForms;
using HandheldUpdateApp.Classes;
using Microsoft.EntityFrameworkCore;
using System.Text.Encodings;
using System.Text.Json;
using NorleRo.Extensions;
using NorleRo.FileSystem;

namespace HandheldUpdateApp.ErrorLogDB;

public sealed class LoggerDatabase : CoreLib.DataStorage.DataBase
{
	/// <summary>
	/// Error and completed kinds come in pairs, one pair each for update, backup and restore.
	/// </summary>
	public enum EventKind
	{
		UpdateError,
		BackupError,
		RestoreError,

		UpdateCompleted,
		BackupCompleted,
		RestoreCompleted
	}



	

	public DbSet<Terminal> Terminals { get; set; } = null!;
	public DbSet<Event> Events { get; set; } = null!;


	public class Terminal : WithID
	{
		public int TerminalID { get; set; }
		public string? Descriptor { get; set; }
	}
	public class Event : WithID, NorleRo.Interfaces.IHasTimestamp
	{
		public int ReferenceID { get; set; }
		public EventKind Kind { get; set; }
		public DateTime TimeStamp { get; set; }
		public string? ContextJSON { get; set; }
	}

	

	public class Context : JsonFile
	{
		public EventKind Kind { get; set; }

		public ErrorContext? Error;
	}

	/// <summary>
	/// ErrorContext derives from Context, so it also carries its own Kind and Error fields.
	/// </summary>
	public class ErrorContext : Context
	{
		public string ErrorType = "";
		public string Reason = "";
		public string? Details = null;
	}

	public class UpdateContext : Context
	{
		public string CurrentFirwmare = "", WrittenFirmware = "";
	}

	public class BackupContext : Context
	{
		public int[] Success = [], Failures = [];
	}

}
