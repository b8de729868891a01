/*
 * Holds an in-memory tree of generated source text that renders itself through ToString(level),
 * where level is the indentation depth. A Line prints tabs, its text and an optional delimiter. A
 * Block prints its header, then its child nodes one level deeper inside braces. An Array joins its
 * nodes at the same level. Optional trivia wraps any node's rendered text with blank lines, a
 * comment, and extra lines before or after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using NorleRo.Generics;
using NorleRo.Types.Integer;

namespace NorleRo.SourceGenerators
{
	public class SourceNode : IIndentationPrinter
	{
		public Optional<string> Delimiter { get; set; } = new ();
		public Optional<TriviaBlock> Trivia { get; set; } = new ();

		public sealed class TriviaBlock : IIndentationScope
		{
			public int? EmptyLinesBefore { get; set; }
			public int? EmptyLinesAfter { get; set; }

			/// <summary>
			/// Order of the output: EmptyLinesBefore, Comment, inner text, then BeforeBlock is
			/// prepended ahead of all of that. AfterBlock and EmptyLinesAfter are appended last.
			/// </summary>
			public string ToString(int level, string innerText)
			{
				var ret = "";
				if (EmptyLinesBefore is not null)
					ret += newLine(EmptyLinesBefore.Value);
				if (Comment.HasValue)
					ret += Comment.Value.ToString(level);
				ret += innerText;
				if (BeforeBlock.HasValue)
					ret = BeforeBlock.Value.ToString(level) + ret;
				if (AfterBlock.HasValue)
					ret += AfterBlock.Value.ToString(level);
				if (EmptyLinesAfter is not null)
					ret += newLine(EmptyLinesAfter.Value);
				return ret;
			}

			/// <summary>
			/// The AsRange entries are joined with '\n', so count+1 empty strings produce count
			/// newlines, e.g. count 2 gives "\n\n".
			/// </summary>
			static string newLine(int count) => count == 0 ? "" : String.Join('\n', (count + 1).AsRange(_ => "", 0));

			public Optional<Comment> Comment { get; set; } = new ();
			public Optional<Line> BeforeBlock { get; set; } = new ();
			public Optional<Line> AfterBlock { get; set; } = new();
		}

		public class Documentation : Comment.Block
		{
			public class Type : Interfaces.Named
			{
				public string? Discription;
				public string? Value;
			}
			public string? Discription;
			public List<Type> Parameter = new ();
			public Type ReturnValue;
			public override string ToString(int indentationLevel)
			{
				var tab = this.TabCount(indentationLevel);
				var txt = tab + "/**\n";
				var add = new Action<string>(l => txt += tab + "* " + l + "\n");
				if (Discription != null)
					add(Discription);
				foreach (var p in Parameter)
				{
					var s = "@param {" + p.Value + "} " + p.Name;
					if (p.Discription != null)
						s += " - " + p.Discription;
					add (s);
				}
				if (ReturnValue is not null)
				{
					var s = "@returns {" + ReturnValue.Value + "} " + ReturnValue.Name;
					if (ReturnValue.Discription != null)
					   s += " - " + ReturnValue.Discription;
					add(s);
				}

				txt += tab + "**/\n";
				return txt;
			}
		}

		public class Array : SourceNode, IEnumerable<SourceNode>
		{
			public List<SourceNode> Code { get; set; } = new();

			public IEnumerator<SourceNode> GetEnumerator() => Code.GetEnumerator();
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Code.GetEnumerator();

			/// <summary>
			/// Children are joined with "\n" although each Line already ends in '\n', so
			/// consecutive children are separated by one blank line.
			/// </summary>
			public override string ToString(int level)
			{
				var ret = String.Join("\n", Code.Select(c => c.ToString(level)));
				return withTrivia(level, ret);
			}

			public void Add(SourceNode source) => Code.Add(source);
			public void Add(IEnumerable<SourceNode> many) => Code.AddRange(many);
		}
		public class Line : SourceNode
		{
			public static implicit operator Line(string text) => new (text);
			public string Text { get; set; } = "";
			public Line(string text)
			{
				Text = text;
			}

			protected string tabs(int level) => this.TabCount(level);

			public override string ToString(int level)
			{
				// The delimiter comes after the text on the same line, and the newline is added
				// before the trivia wraps the result.
				var ret = this.TabCount(level) + Text + (this.Delimiter.HasValue ? this.Delimiter.Value : "") + '\n';
				return this.withTrivia(level, ret);
			}
		}


		public class Block : Line
		{
			public List<SourceNode> BlockLines { get; set; } = new List<SourceNode>();

			public Block(string text) : base(text)
			{

			}

			/// <summary>
			/// The header is always printed on its own line. The braces, the children at level+1
			/// and the delimiter after "}" appear only when BlockLines is non-empty, so an empty
			/// block renders as just its header and drops its delimiter.
			/// </summary>
			public override string ToString(int level)
			{
				var ret = this.TabCount(level) + Text + '\n';
				if (BlockLines.Any())
				{
					var @base = this.TabCount(level);
					ret += @base + "{\n";
					ret += String.Join("", BlockLines.Select(l => l.ToString(level + 1)));
					ret += @base + "}" + (Delimiter.HasValue ? this.Delimiter.Value : "") + "\n";
				}
				return withTrivia(level, ret);
			}
		}


		public abstract class Comment : IIndentationPrinter
		{
			public class Single : Comment
			{
				public string Comment { get; set; } = "";
				public override string ToString(int indentationLevel)
				{
					return this.TabCount(indentationLevel) + "//" + this.Comment + '\n';
				}
			}


			public class Block : Comment
			{
				public string[] CommentBlock { get; set; } = new string[] { };

				public override string ToString(int indentationLevel)
				{
					var tab = this.TabCount(indentationLevel);
					return tab + "/*\n" + tab + "* " + String.Join("\n" + tab + "* ", CommentBlock) + '\n' + tab + "*/\n";
				}
			}


			public abstract string ToString(int indentationLevel);
		}

		public override string ToString() => this.ToString(0);

		/// <summary>
		/// The base node renders as a bare newline; subclasses override this to produce their text.
		/// </summary>
		public virtual string ToString(int level)
		{
			return "\n";
		}

		/// <summary>
		/// Without trivia the text is returned unchanged. Otherwise the trivia decides what
		/// surrounds it.
		/// </summary>
		protected string withTrivia(int level, string myText)
		{
			if (!this.Trivia.HasValue)
				return myText;
			return this.Trivia.Value.ToString(level, myText);
		}


	}




}
