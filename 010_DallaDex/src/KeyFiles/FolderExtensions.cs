/*
 * Helpers that test folders and key files for membership by path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Keyfiles;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace DallaDex.KeyFiles;

public static class FolderExtensions
{
	public static bool ContainsFolder(this IEnumerable<Folder> self, FilePath other)
	{
		return self.Select(f => f.Location).Any(loc => loc.Equals(other));
	}
	public static bool ContainsFolder(this IEnumerable<KeyFileFolder> self, FilePath other)
	{
		return self.Select(f => f.Location).Any(loc => loc.Equals(other));
	}
	public static bool Contains(this Folder self, FilePath path)
	{
		// Uses a plain, culture-sensitive string prefix test on the path text. For example, a
		// folder at "C:\A" also reports that it contains "C:\AB\x".
		return path.IsValid && path.Path.StartsWith(self.Location);
	}
	public static bool Contains(this Folder self, KeyFile file)
	{
		return self.Contains(file.Path);
	}
	public static bool PathContains(this KeyFile self, string value, bool ignoreCase = true)
	{
		return self.Path.Contains(value, ignoreCase);
	}

}
