/*
 * Fluent helpers that build and decorate SourceNode trees: they append lines to blocks, put
 * delimiters between block lines, and attach blank lines or comments through a node's trivia,
 * creating the trivia on first use. Most return the node they were given, so calls can be chained.
 */
using System;
using System.Linq;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types.Integer;

namespace NorleRo.SourceGenerators
{
	public static class CodeLineExtensions
	{

		/// <summary>
		/// The comment is added to the line's Text, so any delimiter set on the line is rendered
		/// after the comment text.
		/// </summary>
		public static SourceNode.Line AddComment(this SourceNode.Line self, string comment) =>
			self.set(s => s.Text += " // " + comment);

		public static string TabCount(this IIndentationPrinter a, int tabLevel)
		{
			// The AsRange entries are joined with tab separators, so N+1 empty strings yield N
			// tabs. Level 0 returns "" directly.
			return tabLevel == 0 ? "" : string.Join('\t', (tabLevel + 1).AsRange(_ => "", 0));
		}

		public static void WithTrivia(this SourceNode self, Action<SourceNode.TriviaBlock> setter)
		{
			if (self.Trivia.HasValue)
				setter(self.Trivia.Value);
			else
			{
				self.Trivia = new SourceNode.TriviaBlock();
				// The recursion ends only because the assignment above makes HasValue true, and
				// then the setter runs once on the new block.
				self.WithTrivia(setter);
			}
		}

		public static SourceNode.Block AddDelimiter(this SourceNode.Block self, string delimiter)
		{
			var count = self.BlockLines.Count;
			// Every line except the last gets the delimiter, e.g. three lines become "a,", "b,",
			// "c". With zero or one line nothing changes.
			if (count > 1)
				for (int i = 0; i < count - 1; i++)
					self.BlockLines[i].Delimiter = delimiter;
			return self;
		}

		public static SourceNode.Block Add(this SourceNode.Block self, params SourceNode[] lines) => self.AddRange(lines);

		public static SourceNode.Block Add(this SourceNode.Block self, string line) => self.Add(new SourceNode.Line(line));
		public static SourceNode.Block Add(this SourceNode.Block self, params string[] lines) => self.AddRange(lines.Select(l => new SourceNode.Line(l)));
		public static SourceNode.Block AddRange(this SourceNode.Block self, System.Collections.Generic.IEnumerable<SourceNode> lines)
		{
			self.BlockLines.AddRange(lines);
			return self;
		}


		public static void AddEmptyLinesBefore(this SourceNode self, int amount) => self.WithTrivia(trivia => trivia.EmptyLinesBefore = amount);
		public static void AddEmptyLinesAfter(this SourceNode self, int amount) => self.WithTrivia(trivia => trivia.EmptyLinesAfter = amount);
		public static void AddComment(this SourceNode self, SourceNode.Comment comment) => self.WithTrivia(t => t.Comment.Value = comment);
		public static void AddComment(this SourceNode self, params string[] comment)
		{
			// Exactly one string gives a single-line comment. Zero or several strings give a block
			// comment.
			if (comment.Length == 1)
				self.AddComment(new SourceNode.Comment.Single() { Comment = comment[0] });
			else self.AddComment(new SourceNode.Comment.Block() { CommentBlock = comment });
		}

		/// <summary>
		/// Runs the action on the object and returns that same object, so an expression-bodied
		/// member can mutate and chain.
		/// </summary>
		private static T set<T>(this T self, Action<T> action)
		{
			action(self);
			return self;
		}


	}
}
