/*
 * Base for text files identified by a path that is set at initialization.
 */
using System.IO;
using NorleRo.FileSystem;

namespace DallaDex.FileSystem;

public abstract class TextFile
{
	public FilePath Path { get; init; }
}
