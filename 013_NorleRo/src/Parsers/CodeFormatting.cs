/*
 * Turns source lines into runs of classified tokens for display. FormatSource calls Tokenize once
 * per line, so comment and string state never carries over to the next line. Tokenize first takes
 * the leading whitespace as a Text item. It then splits the rest on spaces and parentheses and
 * classifies each word using the lists and hooks a Formatter subclass overrides. Finally it runs
 * PostProcessor and merges neighbouring items of the same kind.
 */
using System.Text.RegularExpressions;

namespace NorleRo.Parsers
{
	public static class CodeFormatting
	{
		public static Block FormatSource(this Formatter self, SourceCode source)
		{
			var result = new List<Line>();
			foreach (var line in source.Source)
			{
				result.Add(new Line(self.Tokenize(line)));
			}
			return new Block(result.ToArray());
		}

		public enum Token
		{
			Text,
			Comment,
			Keyword,
			ControlKeyword,
			Type,
			Assigment,
			String
		}

		public interface IFormatter
		{
			static abstract Block FormatSource(SourceCode source);
		}

		public sealed class Item
		{
			public Token Kind { get; set; }
			public string Value { get; set; } = "";
		}

		public sealed record Line(Item[] Tokens);

		public sealed record Block(Line[] Lines);

		public class Formatter
		{
			/// <summary>
			/// Words matched here are emitted as they are, without the trailing space every other
			/// word gets.
			/// </summary>
			private static string[] notIndentated = [
				"(",
				"=",
				":=",
				"[",
				"{",
				"!"
			];

			/// <summary>
			/// Lets a subclass mark a word as a keyword, given the whole space-split line as
			/// context; the base class never does.
			/// </summary>
			protected virtual bool isKeyword(string word, in string[] context)
			{
				return false;
			}

			protected virtual string[] Keywords { get; } = [];
			protected virtual string[] ControlKeywords { get; } = [];
			protected virtual string[] CommentStart { get; } = [];
			protected virtual string[] Assignment { get; } = [];
			protected virtual string[] Types { get; } = [];
			protected virtual char? StatementTerminator { get; } = ';';

			/// <summary>
			/// A word opening with a double quote starts a string, and the returned predicate tells
			/// whether a word closes it. For example, '"hello' opens a string that 'world"' closes,
			/// while '"' alone both opens and closes.
			/// </summary>
			protected virtual bool isStringStart(string word, out Predicate<string> stringIsFinished)
			{
				if (word.StartsWith('"'))
				{
					stringIsFinished = (w) => w.EndsWith('"');
					return true;
				}

				stringIsFinished = (_) => true;
				return false;
			}
			protected virtual List<Item> PostProcessor(List<Item> tokenized)
			{
				return tokenized;
			}

			public Item[] Tokenize(string line)
			{
				line = indentationString(line, out var indentation);
				// Runs of spaces give no empty words, so spacing inside the line is rebuilt from
				// the single spaces added below.
				var split = line.Split([' '], StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);

				List<Item> formatted = [];

				Action<Token, string> append = (Token kind, string value) =>
				{
					formatted.Add(new Item()
					{
						Kind = kind,
						Value = value,
					});
				};

				append.Invoke(Token.Text, indentation);

				bool isCommented = false;
				Predicate<string>? markStringFinished = null;

				foreach (var unparsedWord in split)
				{
					var parsedWords = new string[] { unparsedWord };
					// Regex.Split with a capturing group keeps each parenthesis as its own entry,
					// so 'f(x)' yields 'f', '(', 'x' and ')' among its entries.
					if (unparsedWord.Contains('('))
						parsedWords = Regex.Split(unparsedWord, @"([()])").Where(w => w != " ").ToArray();

					foreach (var word in parsedWords)
					{
						var postpend = notIndentated.MatchesAny(word, true) || word.EndsWith(' ') ? word : word + ' ';

						// Checks run in priority order. Once a comment starts, every later word on
						// the line is comment, and an open string takes words until its predicate
						// matches. Only after that are keywords, control keywords, types and
						// assignments tried, and anything left is Text.
						if (isCommented || CommentStart.MatchesAny(word))
						{
							isCommented = true;
							append.Invoke(Token.Comment, postpend);
							continue;
						}

						if (markStringFinished != null)
						{
							append.Invoke(Token.String, postpend);
							if (markStringFinished(word))
								markStringFinished = null;
							continue;
						}

						if (isStringStart(word, out var sentenceFinished))
						{
							append.Invoke(Token.String, postpend);
							if (sentenceFinished(word) == false)
								markStringFinished = sentenceFinished;
							continue;
						}

						if (Keywords.MatchesAny(word, true) || isKeyword(word, split))
						{
							append.Invoke(Token.Keyword, postpend);
							continue;
						}
						if (ControlKeywords.MatchesAny(word, true))
						{
							append.Invoke(Token.ControlKeyword, postpend);
							continue;
						}

						if (Types.MatchesAny(word, true))
						{
							append.Invoke(Token.Type, postpend);
							continue;
						}

						if (Assignment.MatchesAny(word))
						{
							append.Invoke(Token.Assigment, postpend);
							continue;
						}

						append.Invoke(Token.Text, postpend);
					}
				}

				formatted = PostProcessor(formatted);

				// Merges adjacent items of the same kind into one item, keeping each item's own spacing.
				// Whitespace-only items of another kind are dropped and never end the current run.
				List<Item> shinked = [];
				Item? last = null;
				foreach (var item in formatted)
				{
					if (last == null) last = item;
					else if (last.Kind == item.Kind)
					{
						last.Value += item.Value;
					}
					else if (item.Value.Trim().Length > 0)
					{
						shinked.Add(last);
						last = item;
					}
				}
				// The indentation item appended first means last is set here whenever
				// PostProcessor keeps at least one item.
				shinked.Add(last!);

				return shinked.ToArray();

			}

			//Manual is, indentation string and the remains of the string.
			private string indentationString(string line, out string indentation)
			{
				List<char> _indentation = [];
				foreach (var c in line)
				{
					if (c == '\t')
					{
						_indentation.Add(c);
						continue;
					}
					if (c == ' ')
					{
						_indentation.Add(c);
						continue;
					}

					break;
				}

				indentation = new(_indentation.ToArray());

				return line.Substring(_indentation.Count, line.Length - _indentation.Count);
			}
		}
	}
}
