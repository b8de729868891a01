/*
 * Reads terminal or single-collar backup JSON from a file and wraps the result in a Failable, or
 * in an exception when reading fails.
 */
using DallaDex.FileIO;

using LanmeDex;

using NorleRo.Classes;
using NorleRo.FileSystem;

namespace DallaDex.DataAccess;

public class TerminalRecoverHandle
{
	public virtual async Task<Failable<TerminalBackup>> ProvideTerminalData(DRANOVEXDevice terminal, FilePath backupFile)
	{
		if (JsonFile.TryRead(backupFile, out TerminalBackup source))
		{
			{
				// The reference version comes from a default-constructed TerminalBackup.
				if (source.FileVersion == singleExample.FileVersion)
				{
					return source;
				}
				else if (JsonFile.TryRead(backupFile, out TerminalBackup terminalData1Oldversion))
				{
					return terminalData1Oldversion;
				}
			}
		}

		// The exception becomes the failed result through conversion to Failable.
		return new Exception("Couldn't read file");
	}
	public virtual async Task<Failable<TerminalBackup.StoredCollar>> ProvideCollarData(DRANOVEXDevice terminal, FilePath backupFile)
	{
		if (JsonFile.TryRead(backupFile, out TerminalBackup.StoredCollar source))
		{
			{
				return source;
			}
		}

		return new Exception("Couldn't read file");
	}
	/// <summary>
	/// A default instance that serves only as the source of the FileVersion compared in
	/// ProvideTerminalData.
	/// </summary>
	private static TerminalBackup singleExample = new TerminalBackup();
}
