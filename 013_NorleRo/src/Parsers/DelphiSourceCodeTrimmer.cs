/*
 * DelphiTriviaFilter strips comments, {$ifdef} blocks and, optionally, blank lines from Delphi
 * source lines, handling blocks that span several lines. DelphiSourceCodeTrimmer runs the same
 * filter over a file with trimming off, which keeps indentation and blank lines. It then matches
 * every trimmed line held in a SourceCode tree back to its untrimmed form. The tree is walked
 * recursively through its SourceCode members and through the functions of implementation sections,
 * so every node gets its original spacing back.
 */
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Linq;
using NorleRo.Parsers.Delphi;
using NorleRo.Reflexion;

namespace NorleRo.Parsers
{
	public class DelphiSourceCodeTrimmer
	{
		public void Untrim<TSource>(FilePath file, ref TSource source)
			where TSource : SourceCode
		{

			// TrimLines is off here so that the original whitespace and blank lines survive;
			// untrim copies those back into the tree.
			var untrimmedSource =
				new DelphiTriviaFilter(file.ReadAllLines()) { TrimLines = false }
				.ToArray();

			untrim(ref untrimmedSource, ref source);
		}

		private void untrim<TSource>(ref string[] untrimmedSource, ref TSource source)
			where TSource : SourceCode
		{
			// prevIndex holds the position of the last match, so lines are normally found in order
			// through the untrimmed text.
			int prevIndex = 0;
			List<string> src = [];

			foreach (var line in source.Source)
			{
				src.Add(findSource(ref untrimmedSource, line, ref prevIndex));
				// If the line just after the match is blank, an empty line is emitted and
				// prevIndex moves onto it, so that blank line is not matched again.
				if (prevIndex+1 < untrimmedSource.Length && untrimmedSource[prevIndex + 1].Empty())
				{
					src.Add(string.Empty);
					prevIndex++;
				}
			}

			source.Source = src.ToArray();

			// Every instance field or property of type SourceCode on this node is then untrimmed
			// the same way against the same untrimmed text.
			var listable = source.GetType()
				.GetFieldProps<SourceCode>(BindingFlagsSlim.Instance)
				.Retrieve<SourceCode>(source);

			foreach (SourceCode sc in listable)
			{
				// The foreach variable can't be passed by ref, so a local copy is passed and its
				// Source is written back.
				var sce = sc;
				untrim(ref untrimmedSource, ref sce);
				sc.Source = sce.Source;
				if(sc is DelphiUnit._implementation impl)
				{
					foreach(var fnc in impl.Functions)
					{
						var fncsc = fnc;
						untrim(ref untrimmedSource, ref fncsc);
						fnc.Source = fncsc.Source;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first untrimmed line that contains the trimmed text, searching from index
		/// onwards and then from the start, and moves index to the hit. Matching is by substring,
		/// so any longer line holding the text counts. With no hit, the trimmed line itself is
		/// returned and index is left unchanged.
		/// </summary>
		private string findSource(ref string[] untrimmedSource, in string line, ref int index)
		{
			for (int i = index; i < untrimmedSource.Length; i++)
				if (untrimmedSource[i].Contains(line))
				{
					index = i;
					return untrimmedSource[i];
				}
			for (int i = 0; i < untrimmedSource.Length; i++)
				if (untrimmedSource[i].Contains(line))
				{
					index = i;
					return untrimmedSource[i];
				}

			return line;
		}
	}


	/// <summary>
	/// Yields code lines with comments and conditional blocks removed. With TrimLines set, each
	/// line is trimmed and blank lines are dropped; otherwise plain code lines keep their original
	/// text.
	/// </summary>
	public class DelphiTriviaFilter : IEnumerable<string>
	{
		private IEnumerable<string> source;
		public bool TrimLines { get; set; } = true;
		public DelphiTriviaFilter(IEnumerable<string> source)
		{
			this.source = source;
		}

		/// <summary>
		/// Tracks a construct spanning several lines that has been opened. BlockFinished receives
		/// the opening line and each following line, and reports whether the block has closed along
		/// with any code after the closer.
		/// </summary>
		abstract class commentBlock
		{
			public abstract bool BlockFinished(string line, out string remainderOfLine);
			protected List<string> comments = [];

			public class Brackets : commentBlock
			{
				public override bool BlockFinished(string line, out string remainderOfLine)
				{
					remainderOfLine = "";
					// A line starting with {+} never closes the block. Otherwise the text after
					// the last } is handed back as code.
					if (!line.StartsWith("{+}") && line.Contains('}'))
					{
						remainderOfLine = line.Split('}').Last().Trim();

						return true;
					}
					return false;
				}
			}
			public class FreeText : commentBlock
			{
				public override bool BlockFinished(string line, out string remainderOfLine)
				{
					remainderOfLine = "";
					if (line.Contains("*)"))
					{
						remainderOfLine = line.Split("*)").Last().Trim();
						return true;
					}
					return false;
				}
			}
			public class Slashes : commentBlock
			{
				public override bool BlockFinished(string line, out string remainderOfLine)
				{
					// Ends as soon as a line without // appears and hands that whole line back as
					// code.
					if (line.Contains("//"))
					{
						remainderOfLine = "";
						return false;
					}
					remainderOfLine = line;

					return true;
				}
			}

			public class IFDEF : commentBlock
			{
				/// <summary>
				/// Counts {$ifdef openings against {$endif} closings. The opening line raises the
				/// count to 1, and nested pairs go 1, 2, 1, 0. When the count reaches 0 the block
				/// ends, and every line up to and including that {$endif} is dropped.
				/// </summary>
				int nesting = 0;
				public override bool BlockFinished(string line, out string remainderOfLine)
				{
					remainderOfLine = "";
					if (line.StartsWith("{$ifdef"))
						++nesting;


					if (line.Contains("{$endif}"))
						--nesting;


					return nesting <= 0;
				}
			}
		}

		private IEnumerable<string> skipTrivia()
		{
			Optional<commentBlock> inCommentBlock = new Optional<commentBlock>();

			foreach (var _line in source)
			{
				var line = _line.Trim();

				// Blank lines are dropped only when TrimLines is set.
				if (line.Empty())
				{
					if (TrimLines)
						continue;
					else
						yield return _line;
				}

				// Whole-line // comments are skipped before any block handling, so they can
				// neither open nor close a block.
				if (line.StartsWith("//"))
					continue;

				// A leading (**) marker is removed so that the rest of the line is treated as
				// code.
				if (line.StartsWith("(**)"))
					line = line.TrimStart(["(**)"]).Trim();


				if (inCommentBlock.HasValue == false)
				{

					// For a trailing // comment, the code before it is kept (for example, "x := 1;
					// // note" gives "x := 1;"). This is skipped when an unclosed { comes before
					// the //; the brace handling below then takes the line.
					if (line.Contains("//") && !line.StartsWith("//")
						&& line.Split("//")[0].LastIndexOf('{') <= line.Split("//")[0].LastIndexOf('}'))
					{
						yield return line.Split("//")[0].TrimEnd();
						continue;
					}

					// {$ifdef starts conditional skipping, and any other { starts a brace comment
					// after yielding the code in front of it. A line starting with (* is skipped
					// whole if *) also appears on it; otherwise it opens a free-text block.
					if (line.StartsWith("{$ifdef"))
						inCommentBlock.Value = new commentBlock.IFDEF();
					else if (line.Contains("{"))
					{
						inCommentBlock.Value = new commentBlock.Brackets();

						if (!line.StartsWith("{"))
							yield return line.Split("{")[0].TrimEnd();

					}
					else if (line.StartsWith("(*"))
						if (line.Contains("*)"))
							continue;
						else
							inCommentBlock.Value = new commentBlock.FreeText();

				}
				// The opening line is checked too, so a comment that closes on the same line ends
				// at once. For example, "x := 1; { note } y := 2;" yields "x := 1;" and then "y :=
				// 2;".
				if (inCommentBlock.HasValue)
				{
					if (inCommentBlock.Value.BlockFinished(line, out var blockRemainder))
					{
						inCommentBlock.Clear();
						if (blockRemainder != "")
							yield return blockRemainder.Trim();
						continue;
					}
				}
				else
					yield return TrimLines ? line : _line;
			}
		}

		/// <summary>
		/// Each enumeration runs skipTrivia again with fresh block state.
		/// </summary>
		public IEnumerator<string> GetEnumerator()
		{
			foreach (var val in skipTrivia())
			{
				yield return val;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
