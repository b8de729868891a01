/*
 * Holds source text as an array of lines. A string array converts implicitly into a new instance
 * holding a copy, and Untrim hands the work to one shared DelphiSourceCodeTrimmer.
 */
using NorleRo.FileSystem;
using NorleRo.Linq;

namespace NorleRo.Parsers
{
	public class SourceCode
	{
		public virtual string[] Source { get; set; } = [];

		public static implicit operator SourceCode(string[] source) => new()
		{
			Source = source.ToArray()
		};


		private static DelphiSourceCodeTrimmer trimmer = new();
		public static void Untrim<TSource>(FilePath file, ref TSource source) where TSource : SourceCode
		{
			trimmer.Untrim(file, ref source);
		}
	}
}
