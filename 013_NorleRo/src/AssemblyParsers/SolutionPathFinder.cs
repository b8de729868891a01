/*
 * Wraps the process's current working directory in a Folder when an instance is constructed.
 */
using System.IO;
using NorleRo.FileSystem;
using NorleRo.Logging;
using NorleRo.Reflexion;

namespace NorleRo.AssemblyParsers
{
	public class SolutionPathFinder
	{
		public SolutionPathFinder()
		{
			var cwd = new Folder(Directory.GetCurrentDirectory());
		}
	}
}
