/*
 * Turns C-like source into a token tree in two passes. SourceTokenScopeTokenizer reads trimmed
 * lines into a Scope tree. It takes the first top-level block as the function, and each
 * preprocessor directive or nested block becomes a child Scope whose header is split into a
 * keyword and an expression. SourceExpressionTokenizer then reads that tree. It parses the header
 * as a function signature, turns each parameter into a Declaration, and rewrites each body line as
 * a declaration, an initialised declaration, an assignment or a plain expression. The second pass
 * needs the Scope produced by the first.
 */
using GPXDocumentation.VertexSourceParser;
using System.Diagnostics;
using System.Text.RegularExpressions;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Parsers;
using NorleRo.Parsers.C;
using NorleRo.Types;
namespace DebugInterface.Models;

public class SourceToken : IAnalyzer<SourceCode, SourceToken.Scope>, IAnalyzer<SourceToken.Scope, SourceToken.Scope.Function> {
	/// <summary>
	/// Both entry points only delegate: the first builds the raw Scope tree, and the second types
	/// that tree as a Function.
	/// </summary>
	public static bool TryAnalyze(SourceCode input, out Scope output) => SourceTokenScopeTokenizer.TryAnalyze(input.Source, out output);
	public static bool TryAnalyze(Scope input, out Scope.Function output) => SourceExpressionTokenizer.TryAnalyze(input, out output);
	public class Item : WeakEntry {
		/// <summary>
		/// Lets raw line text be stored directly as an Item, as ConsumInner does with
		/// source.CurrentLine.
		/// </summary>
		public static implicit operator Item(string expression) => (Expression)expression;
	}

	[DebuggerDisplay("{Source}")]
	public class Expression : Item {
		public required string Source;
		public static implicit operator Expression(string expression) => new() { Source = expression };

		/// <summary>
		/// Variable is the base name. Struct chains the rest of the path through Field, so "s.x"
		/// gives a Struct with Variable "s" whose Field is an Accessor with Variable "x".
		/// </summary>
		public class Accessor : Expression {
			public required string Variable;
			public class Array : Accessor { public required Expression Indexer; }
			public class Struct : Accessor { public required Accessor Field; }
		}
		public class Declaration : Expression {
			public required string Name;
			public required Type Type;
		}
		public class InitDeclaration : Declaration {
			public required Expression Right;
		}
		public class Assignment : Expression {
			public required Expression Left;
			public required string Operator;
			public required Expression Right;
		}
	}
	[DebuggerDisplay("{Expression} [{Content.Count}]")]
	public enum ScopeType {
		Function,
		Switch,
		While,
		For,
		If,
		Else,
		Elif,
		Case,
		Unknown
	}
	/// <summary>
	/// Keyword records what opened the scope, Preprocessor marks "#" directives, Expression holds
	/// the header or condition text, and Content keeps nested lines and scopes in source order.
	/// </summary>
	public class Scope : Item {
		public bool Preprocessor;
		public required ScopeType Keyword;
		public Expression Expression;
		public List<Item> Content = [];
		public class Function : Scope {
			public required Type Return;
			public required string Name;
			public Expression.Declaration[] Parameters = Array.Empty<Expression.Declaration>();
		}
	}
	public class Type : Item {
		public string Name;
		public bool Pointer;
		public class Array : Type { public required int Length; }
	}
}

public class SourceExpressionTokenizer : IAnalyzer<SourceToken.Scope, SourceToken.Scope.Function> {
	private record functionLexer(
		string[] Keywords,
		string Return,
		string Identifier,
		string[] Arguments
	) {
		/// <summary>
		/// The whole trimmed line must be "words(params)" with nothing after ")". For example,
		/// "static int add(int a, int b)" gives Keywords ["static"], Return "int", Identifier "add"
		/// and Arguments ["int a", "int b"]. If there are fewer than two words before "(", the
		/// result is null and the method returns false.
		/// </summary>
		public static bool Consume(string line, out functionLexer function) {
			function = null;
			var match = Regex.Match(line.Trim(), @"^(?<declaration>[^\(]+)\((?<parameters>[^\)]*)\)$");

			if (!match.Success)
				return false;

			var left = match.Groups["declaration"].Value.Trim();

			// Parameters are split on commas and blank pieces are dropped, so "()" yields an empty
			// argument array.
			var parameters = Regex.Matches(match.Groups["parameters"].Value.Trim(), @"[^,]+")
				.Cast<Match>()
				.Select(m => m.Value.Trim())
				.Where(p => !string.IsNullOrEmpty(p))
				.ToArray();

			function = left.SplitTrimmed(" ") switch {
				{ } fn when fn.Length is var length and >= 2 => length switch
				{
					2 => new functionLexer([], fn[0], fn[1], parameters),
					_ => new functionLexer(fn[0..^2], fn[^2], fn[^1], parameters)
				},
				_ => null
			};

			return function != null;
		}
	}

	/// <summary>
	/// Accepts only "int* p", "int * p" and "int x" shapes after splitting on spaces. Any other
	/// word count, such as "const int x", yields null and false. A trailing ";" is removed from the
	/// name.
	/// </summary>
	private static bool TryMatchDeclaration(SourceToken.Expression expression, out SourceToken.Expression.Declaration output) {
		var declaration = expression.Source.SplitTrimmed(" ") switch {

			[var typeName, var variable] when typeName.EndsWith("*")
				=> Declaration(typeName.TrimEnd("*"), variable.TrimEnd(";"), true),
			[var typeName, "*", var variable]
				=> Declaration(typeName, variable, true),
			[var typeName, var variable] 
				=> Declaration(typeName, variable, false),
			_ => null!
		};

		output = declaration;
		return declaration != null;


		// Strips "*" from the type name, so pointer-ness is carried only by the Pointer flag.
		SourceToken.Expression.Declaration Declaration(string typeName, string variable, bool pointer) 
			=> new() {
			Name = variable.TrimEnd(";"),
			Source = expression.Source,
			Type = new() { 
				Name = typeName.TrimEnd("*"),
				Pointer = pointer
			}
		};
	}

	private static readonly string[] assignments = ["=", "+=", "-=", "<<=", ">>=", "|=", "&="];
	private static readonly string[] accessors = [".", "->"];
	/// <summary>
	/// Tries "." before "-&gt;", and recurses on the right-hand part to build a chain. If neither
	/// separator splits into exactly two parts, a "name[index]" form becomes Array. Anything else
	/// becomes a plain Accessor with the trimmed text.
	/// </summary>
	private static SourceToken.Expression.Accessor tokenizeAccessor(SourceToken.Expression expr) {
		var source = expr.Source;
		foreach (var access in accessors) {
			var exprs = source.SplitTrimmed(access);
			if (exprs != null && exprs.Length == 2) {
				var variable = exprs[0];
				var field = exprs[1];

				return new SourceToken.Expression.Accessor.Struct() {
					Variable = variable,
					Source = expr.Source,
					Field = tokenizeAccessor(field)
				};
			}
		}

		if (source.Contains("[")) {
			var match = Regex.Match(source, @"^(?<base>[a-zA-Z_][a-zA-Z0-9_]*)\s*\[\s*(?<index>[^\]]+?)\s*\]$");
			if (match.Success) {
				var variable = match.Groups["base"].Value;
				var index = match.Groups["index"].Value;

				return new SourceToken.Expression.Accessor.Array() 
					{ Indexer = index, Variable = variable, Source = expr.Source };
			}
		}
		return new SourceToken.Expression.Accessor { Source = expr.Source, Variable = source.Trim() };
	}


	private enum context {
		functionBody, conditional, scopeBody
	}
	/// <summary>
	/// Declarations are recognised only in functionBody context. A line without "=" is tried as a
	/// declaration. A line with one "=" whose left side is a declaration, such as "int x = 5",
	/// becomes an InitDeclaration with Name "x" and the text after "=" as Right. Conditions and
	/// nested bodies go straight to assignment matching. With no match, the expression is returned
	/// unchanged.
	/// </summary>
	private static SourceToken.Expression tokenizeExpression(SourceToken.Expression expression, context Context) {
		var source = expression.Source;
		if(Context == context.functionBody) {
			if(!source.Contains("=") && TryMatchDeclaration(expression, out var declaration)) 
				return declaration;

			var init = expression.Source.SplitTrimmed("=");
			if(init.Length == 2 && TryMatchDeclaration(init[0], out declaration)) {
				return new SourceToken.Expression.InitDeclaration 
				{ Name = declaration.Name, Source = expression.Source, Type = declaration.Type, Right = init[1]};
			}
		}
		foreach (var assign in assignments.OrderByDescending(a => a.Length)) {
			var split = source.Split(assign);
			// A left side ending in "<", ">" or "!" means the "=" belongs to a comparison. For
			// example, "a <= b" splits into "a <" and " b" and is rejected. "a == b" splits into
			// three parts and fails the length check.
			if (split.Length == 2 && !(assign == "=" && Regex.IsMatch(split[0], @"[<>!]$"))) {
				return new SourceToken.Expression.Assignment {
					Left = tokenizeAccessor(split[0]),
					Operator = assign,
					Right = split[1],
					Source = expression.Source
				};
			}
		}
		return expression;
	}

	private class TokenList : List<SourceToken.Item> {
		public void Add(IEnumerable<SourceToken.Item> items) => AddRange(items);
	}
	private class Iterator(IEnumerable<SourceToken.Item> items) {
		public TokenList Source = [.. items];
		public int Offset = 0;
		public bool HasItems => Offset < Count;
		public int Count => Source.Count;
		public bool Take(int count, out TokenList next, out Action Consume) {
			next = null;
			Consume = null;
			if (count + Offset < Count) {
				next = [.. Source.Slice(Offset, count)];
				Consume = () => Offset += count;

				return true;
			}
			return false;
		}
		public SourceToken.Item Current => Source[Offset];
		public SourceToken.Item Yield() => Source[Offset++];
	}

	/// <summary>
	/// Lazy and recursive. A nested scope has its header tokenized as a conditional and its body as
	/// scopeBody, so declarations are recognised only at the function's top level. Scope objects
	/// are updated in place before they are yielded.
	/// </summary>
	private static IEnumerable<SourceToken.Item> TokenizeContent(IEnumerable<SourceToken.Item> content, context Context) {

		foreach(var item in content) {
			if(item is SourceToken.Scope scope) {

				scope.Expression = tokenizeExpression(scope.Expression, context.conditional);
				scope.Content = TokenizeContent(scope.Content, context.scopeBody).ToList();
				yield return scope;

			} else if(item is SourceToken.Expression expression) {
				yield return tokenizeExpression(expression, Context);
			}
		}

	}
	/// <summary>
	/// The header must parse as a signature, or the method returns false with a null output. ToList
	/// forces the lazy TokenizeContent to run immediately.
	/// </summary>
	public static bool TryAnalyze(SourceToken.Scope input, out SourceToken.Scope.Function output) {
		output = null;

		if (!functionLexer.Consume(input.Expression.Source, out var declaration)) 
			return false;

		output = new () {
			Keyword = SourceToken.ScopeType.Function,
			Expression = input.Expression,
			Name = declaration.Identifier,
			Return = AsType(declaration.Return),
			Parameters = declaration.Arguments.Length > 0
				? declaration.Arguments
					.Select(arg => {
						if (!TryMatchDeclaration(arg, out var argument)) 
							return new SourceToken.Expression.Declaration() {
								Name = "Fuck",
								Source = "",
								Type = new SourceToken.Type() { Name = "type" }
							};

						return argument;
					})
					.ToArray()
				: [],
			Content = TokenizeContent(input.Content, context.functionBody).ToList()
		};
		return true;
	}
	static SourceToken.Type AsType(string line) => new();
}

public class SourceTokenScopeTokenizer : IAnalyzer<string[], SourceToken.Scope> {
	static FunctionTokenizer tokenizer = new();
	static readonly string[] ScopeStart = ["if", "else", "while", "for"];
	static CFile_Tokenizer cFile = new();
	static BaseTokenizer.Preprocessor preprocessor = new();
	static BaseTokenizer.Block blocks = new();

	private class scopeTokenConsumer : TextConsumer<SourceToken.Scope> {
		private record scopeContext(SourceToken.ScopeType Type, bool Preprocessor, string Expression) {
			/// <summary>
			/// Removes a leading "#" and expects "keyword(expression)" ending with ")". Because of
			/// the end anchor, "if (f(x))" gives If with expression "f(x)". If the regex does not
			/// match, both groups are empty and the result is Unknown.
			/// </summary>
			public static scopeContext Convert(string line) {
				var preprocessor = line.StartsWith("#");
				if (preprocessor) line = line.TrimStart("#").TrimStart();

				var match = Regex.Match(line, @"^(?<keyword>\w+)\s*\((?<expression>.*?)\)$");
				var keyword = match.Groups["keyword"].Value;
				var expression = match.Groups["expression"].Value;

				// The returned lambda stores the type it is called with. Each branch passes the
				// same type twice.
				Func<SourceToken.ScopeType, scopeContext> _(SourceToken.ScopeType type) => (type) => new scopeContext(type, preprocessor, expression);
				return keyword switch {
					"if" => _(SourceToken.ScopeType.If)(SourceToken.ScopeType.If),
					"switch" => _(SourceToken.ScopeType.Switch)(SourceToken.ScopeType.Switch),
					"while" => _(SourceToken.ScopeType.While)(SourceToken.ScopeType.While),
					"for" => _(SourceToken.ScopeType.For)(SourceToken.ScopeType.For),
					"else" => _(SourceToken.ScopeType.Else)(SourceToken.ScopeType.Else),
					"elseif" => _(SourceToken.ScopeType.Elif)(SourceToken.ScopeType.Elif),
					"case" => _(SourceToken.ScopeType.Case)(SourceToken.ScopeType.Case),
					_ => new scopeContext(SourceToken.ScopeType.Unknown, preprocessor, $"{keyword} {expression}")
				};
			}
		}

		/// <summary>
		/// Loops until the enumerator is empty, and reassigns source to each consumer's remainder
		/// so it advances. Each step takes one of three paths. Preprocessor directives are tried
		/// only when the next line starts with "#". Otherwise a block is tried, and otherwise a
		/// single line is taken. Directive and block bodies are parsed recursively from fresh
		/// enumerators over their own lines, and blank lines are dropped.
		/// </summary>
		List<SourceToken.Item> ConsumInner(ITextEnumerator source) {
			var output = new List<SourceToken.Item>();

			while (source.Any()) {

				if (source.NextLineStartsWith("#") && preprocessor.TryConsume(source, out var preprocessors, out source)) {
					foreach (var pre in preprocessors) {
						var preSource = new TextEnumerator(pre.Source);
						var valuekey = scopeContext.Convert(pre.Expression);
						output.Add(new SourceToken.Scope {
							Preprocessor = valuekey.Preprocessor,
							Expression = valuekey.Expression,
							Keyword = valuekey.Type,
							Content = ConsumInner(preSource)
						});
					}
				} else if (blocks.TryConsume(source, out var block, out source)) {
					var blockSource = new TextEnumerator(block.Source);
					var valuekey = scopeContext.Convert(block.Expression);
					output.Add(new SourceToken.Scope {
						Preprocessor = valuekey.Preprocessor,
						Expression = valuekey.Expression,
						Keyword = valuekey.Type,
						Content = ConsumInner(blockSource)
					});
				} else {
					if (!string.IsNullOrWhiteSpace(source.CurrentLine))
						output.Add(source.CurrentLine);
					source = source.ConsumeLine();
				}
			}
			return output;
		}

		/// <summary>
		/// The loop body runs at most once. If the input opens with a block, that block becomes the
		/// Function scope with its header as Expression. Otherwise the base consumer decides.
		/// </summary>
		public override bool TryConsume(ITextEnumerator source, out SourceToken.Scope match, out ITextEnumerator remainder) {
			match = new SourceToken.Scope { Keyword = SourceToken.ScopeType.Unknown };
			while (source.Any()) {
				if (blocks.TryConsume(source, out var block, out source)) {
					var blockSource = new TextEnumerator(block.Source);
					match = new SourceToken.Scope {
						Keyword = SourceToken.ScopeType.Function,
						Expression = block.Expression,
						Content = ConsumInner(blockSource)
					};
					remainder = source.GetRemainder();
					return true;
				}
				return base.TryConsume(source, out match, out remainder);
			}
			return base.TryConsume(source, out match, out remainder);
		}

	}
	static scopeTokenConsumer scopeConsumer = new();

	public static bool TryAnalyze(string[] input, out SourceToken.Scope output) {
		output = new SourceToken.Scope { Keyword = SourceToken.ScopeType.Unknown };

		// Lines are trimmed first, so the "#" checks and the anchored regexes also work on
		// indented code. Only the first consumed scope is returned.
		var ienum = new TextEnumerator(input.Select(t => t.Trim()));
		if (scopeConsumer.TryConsume(ienum, out output, out var _))
			return true;

		return false;
	}

}
