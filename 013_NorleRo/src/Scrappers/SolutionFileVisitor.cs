/*
 * Base visitor for solution files; DoVisit is the per-file hook that subclasses override, and by
 * default it declines every file.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using NorleRo.AssemblyParsers;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Logging;

namespace NorleRo.Scrappers
{
	public class SolutionFileVisitor
	{
		virtual public bool DoVisit(FilePath file) => false;
	}
}
