/*
 * Declares the error-log contracts. IAccess records an update or backup event for a device, along
 * with its kind and typed context. IQuery returns a device's recorded events and is injected into
 * ErrorDBPage.
 */
using FrontEnd.Razor.WinForms;
using Fronend.Modules;
using Fronend.Modules.Classes;
using HandheldUpdateApp.Classes;
using Microsoft.EntityFrameworkCore;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;



namespace HandheldUpdateApp.ErrorLogDB;

public class DBAppHandles
{
	public interface IAccess
	{
		public void LogUpdate(TerminalDevice device,
							  LoggerDatabase.EventKind kind,
							  LoggerDatabase.UpdateContext context);

		public void LogBackup(TerminalDevice device,
							  LoggerDatabase.EventKind kind,
							  LoggerDatabase.BackupContext context);
	}


	public interface IQuery
	{
		public LoggerDatabase.Event[] QueryEvents(TerminalDevice device);
	}
}
