/*
 * Strips indentation from a tree of source blocks. TrimIndentations recurses into child
 * SourceBlocks and passes every other child to trimSource, which replaces that object's lines in
 * place.
 */
using NorleRo.Linq;

namespace NorleRo.Parsers
{
	public class SourceTrimmer
	{
		private bool isWhiteSpace(char c) => c == ' ' || c == '\t';

		private SourceCode trimSource(SourceCode source)
		{
			if (source.Source.Empty()) return source;

			var line = source.Source.First();
			// The first line's leading tab and space count is removed from each line, with every
			// character counting as one. A line with less leading whitespace loses only what it
			// has, so a width of 4 turns '  x' into 'x'.
			var indentation = line.TakeWhile(isWhiteSpace).Count();

			Func<string, string> trimLine = (string line) =>
			{
				var _indentation = indentation;
				while (_indentation-- > 0)
				{
					if (line.Length == 0 || isWhiteSpace(line[0]) == false)
						break;

					line = line[1..];
				}

				return line;
			};

			source.Source = source.Source.Select(trimLine).ToArray();

			return source;
		}
		public void TrimIndentations(ref SourceBlock sourceBlock)
		{
			List<SourceCode> newBlocks = [];

			foreach (var block in sourceBlock.Blocks)
			{
				if (block is SourceBlock srcBlock)
				{
					TrimIndentations(ref srcBlock);
					newBlocks.Add(srcBlock);
				}
				else
				{
					newBlocks.Add(trimSource(block));
				}
			}

			sourceBlock.Blocks = newBlocks.ToList();
		}
	}
}
