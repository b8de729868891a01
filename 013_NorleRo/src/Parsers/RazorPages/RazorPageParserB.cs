/*
 * Splits a .razor file's lines into a tree of SourceBlocks. The top-level loop tries these in
 * order: @if/else chains, @code blocks, @foreach blocks, single @ lines, then HTML tag elements,
 * and it skips any other line. The shared static BlockConsumer finds brace-balanced regions for
 * the conditional, @code and @foreach paths. breakScope unwraps @code bodies, which are then
 * parsed again. Each consumer hands back the enumerator positioned after its match, so the order
 * of the checks decides which consumer claims a line.
 */
using NorleRo.FileSystem;

namespace NorleRo.Parsers.RazorPages;

public class RazorPageParserB : FileConsumer<SourceBlock>
{
	protected override ITextEnumerator GetEnumerator(FilePath file)
	{
		return new RazorTextEnumerator(file.ReadAllLines());
	}

	/// <summary>
	/// string.Equals is ordinal and case-sensitive, so ".RAZOR" is rejected.
	/// </summary>
	public override bool IsValid(FilePath file)
	{
		return file.GetExtension().Equals(".razor");
	}

	protected override bool TryConsume(ITextEnumerator input, out SourceBlock match)
	{
		ITextEnumerator rem = input.GetRemainder();
		var matches = new List<SourceBlock>();
		while(rem.Any())
		{
			// headerLine is read before any consumer advances rem, so it still holds the @foreach
			// line that the Loop records as its Expression.
			string headerLine = rem.CurrentLine;

			//match Conditionals 
			if(rem.NextLineStartsWith(@"@if", @"else") && conditional.TryConsume(rem, out var conMatch, out rem))
			{
				// Lines starting with "else" reach ConditionalConsumer too, but it accepts only
				// chains that begin with "@if", so a lone else falls through to the later checks.
				matches.Add(conMatch);
				continue;
			}
			//match Code block
			if(rem.NextLineStartsWith(@"@code") && block.TryConsume(rem, out var codeBlock, out rem))
			{
				// The unwrapped body goes through the three-argument TryConsume overload; its
				// result is added only on success, and its trailing remainder is discarded.
				var crem = new RazorTextEnumerator(breakScope(codeBlock));
				if(TryConsume(crem, out var code, out var trailing))
				{
					matches.Add(code);
				}
				continue;
			}

			//match foreach block
			if(rem.NextLineStartsWith(@"@foreach") && block.TryConsume(rem, out var loopBlock, out rem))
			{
				// The whole brace-balanced block, header line included, becomes both the Loop's
				// Source and its only child.
				matches.Add(new SourceBlock.Loop{
					Expression = headerLine,
					Blocks = new List<SourceCode>(1){loopBlock},
					Source = loopBlock.Source
				});
				continue;
			}

			//match fields/express chunk
			if(rem.NextLineStartsWith("@"))
			{
				rem = rem.ConsumeLine();
				continue;
			}
			if(html.TryConsume(rem, out var htmlMatch, out rem))
			{
				matches.Add(htmlMatch);
				continue;
			}
			// Reached when no consumer claimed the line; dropping one line keeps the loop moving.
			rem = rem.ConsumeLine();
		}
		foreach(var m in matches){
			if(m.Source.Length > 1)
			{
				var tmp = new RazorTextEnumerator(breakScope(m));
			}
		}

		// Succeeds even with no matches, returning a container of the top-level matches in file
		// order.
		match = new SourceBlock{ Blocks = [.. matches] };
		return true;
	}

	private string[] breakScope(SourceCode code)
	{
		if(code.Source[0].Contains('<'))
		{
			return code.Source.Skip(1).SkipLast(1).ToArray();
		}
		if(code.Source[0].Contains('{'))
		{
			return code.Source.Skip(1).SkipLast(1).ToArray();
		}
		return code.Source.Skip(2).SkipLast(1).ToArray();
	}

	/// <summary>
	/// html is per instance, while block and conditional are static, which lets the nested
	/// ConditionalConsumer use block.
	/// </summary>
	private TagConsumer html = new TagConsumer();
	private static BlockConsumer block = new BlockConsumer();
	private static ConditionalConsumer conditional = new ConditionalConsumer();
	private class ConditionalConsumer : TextConsumer<SourceBlock.Conditional>
	{
		public override bool TryConsume(ITextEnumerator input, out SourceBlock.Conditional match, out ITextEnumerator remainder)
		{
			SourceBlock.Conditional conditionalBlock = null;
			while(input.Any())
			{
				string source = input.CurrentLine;
				if(conditionalBlock == null && input.NextLineStartsWith(@"@if") && block.TryConsume(input, out var scope, out input))
				{
					conditionalBlock = new SourceBlock.Conditional{
						Expression = source,
						Source = scope.Source
					};
				}
				else if(conditionalBlock == null){ break; }
				else if(input.NextLineStartsWith(@"else if") && block.TryConsume(input, out var elseIfScope, out input))
				{
					// "else if" is tested before "else" because it also starts with "else"; an
					// else ends the chain, and any other line stops it with the branches found so
					// far.
					conditionalBlock.ELIF.Add(new SourceBlock.Scoped{
						Expression = source,
						Source = elseIfScope.Source
					});
				}
				else if(input.NextLineStartsWith(@"else") && block.TryConsume(input, out var elseScope, out input))
				{
					conditionalBlock.ELSE = new SourceBlock{Source = elseScope.Source};
					break;
				}
				else break;
			}
			// A chain not opened by an @if block yields a null match and false.
			remainder = input.GetRemainder();
			match = conditionalBlock;
			return conditionalBlock != null;
		}
	}
	public class TagConsumer : TextConsumer<SourceBlock>
	{
		public override bool TryConsume(ITextEnumerator input, out SourceBlock match, out ITextEnumerator remainder)
		{
			if(!input.NextLineStartsWith(@"<"))
				return base.TryConsume(input, out match, out remainder);
			
			//early match for <tag/> format
			if(input.NextLineStartsWith(@"<")
			&& input.NextLineEndsWith(@"/>"))
			{
				match = new SourceBlock();
				match.Source = [input.CurrentLine];
				remainder = input.ConsumeLine();
				return true;
			}

			// Example: "<div class=\"a\">" gives start "<div" and end "</div". "<p>hi</p>" gives
			// start "<p>hi</p>" and end "</p"; that line contains its end, so it counts as opened
			// and closed and is returned alone.
			string start = input.CurrentLine.Split(' ')[0];
			var end = "</"+start.TrimStart('<').Split('>')[0];
			int openCount = 0, closeCount = 0;
			var lines = new List<string>();
			var first = input.GetRemainder();
			// Lines starting with the opening token raise openCount, so nested same-name tags must
			// close first. If input runs out, the base consumer retries from the starting
			// position.
			while(openCount == 0 || openCount > closeCount){
				if(!input.Any())
					return base.TryConsume(first, out match, out remainder);
				if(input.NextLineStartsWith(start))
				{
					openCount++;
					if(input.CurrentLine.Contains(end)) closeCount++;
					lines.Add(input.CurrentLine);
				}
				else if(input.NextLineStartsWith(end))
				{
					closeCount++;
					lines.Add(input.CurrentLine);
				}
				else lines.Add(input.CurrentLine);
				input = input.ConsumeLine();
			}
			match = new SourceBlock{Source = lines.ToArray()};
			remainder = input.GetRemainder();
			return true;
		}
	}
	private class BlockConsumer : TextConsumer<SourceBlock>
	{
		public override bool TryConsume(ITextEnumerator input, out SourceBlock match, out ITextEnumerator remainder)
		{
			var lines = new List<string>();
			int openCount = 0, closeCount = 0;
			var first = input.GetRemainder();
			// Openers are lines that start with "{" or "@code {"/"@code{" or end with "{"; closers
			// are lines that start with "}" or end with "}"/"};", so "} else {" is both. The loop
			// keeps taking lines until at least one opener is seen and closers catch up.
			while(openCount == 0 || openCount > closeCount)
			{
				if(!input.Any())
					return base.TryConsume(first, out match, out remainder);
				if(input.NextLineStartsWith("{", "@code {", "@code{") || input.NextLineEndsWith("{")){ openCount++; }
				if(input.NextLineEndsWith("}", "};") || input.NextLineStartsWith("}")){ closeCount++; }
				// Lines before the first opener are kept, so "@code" followed by "{" gives
				// breakScope two header lines to skip.
				lines.Add(input.CurrentLine);
				input = input.ConsumeLine();
			}
			match = new SourceBlock{Source = lines.ToArray()};
			remainder = input.GetRemainder();
			return true;
		}
	}
}
