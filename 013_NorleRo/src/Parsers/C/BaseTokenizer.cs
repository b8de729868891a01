/*
 * Line-based consumers that cut C source from an ITextEnumerator into brace-balanced scopes,
 * preprocessor conditionals, backslash-continued macros, statements ending in ';', and runs of
 * lines that match a test. Each nested class overrides TextConsumer.TryConsume, reads ahead with
 * Peek, and returns an enumerator advanced past what it took. Callers chain consumers by passing
 * each remainder on to the next one. Several of them defer to the base TryConsume when the current
 * line is not theirs.
 */
using DebugInterface.Models;
using NorleRo.Formatters;
using NorleRo.Types;

namespace NorleRo.Parsers.C;

public class ScopeTokenizer
{
}

public class BaseTokenizer
{
    /// <summary>
    /// Holds source lines plus the text that introduces them: a declaration header for Block, or
    /// the opening directive of a branch for Preprocessor.
    /// </summary>
    public class Scope : SourceCode
    {
        public string Expression;
    }

    public class Block : TextConsumer<Scope>
    {
        /// <summary>
        /// For initializers like "x = {", takes lines through the first one ending in "};", or all
        /// remaining lines if none does. It always succeeds.
        /// </summary>
        private bool tryConstBlock(ITextEnumerator input, out Scope match, out ITextEnumerator remainder)
        {
            var line_counter = 0;

            foreach (var line in input.Peek())
            {
                line_counter++;

                if (line.EndsWith("};")) break;
            }

            match = new()
            {
                Expression = input.CurrentLine,
                Source = input.Peek().Take(line_counter).ToArray()
            };

            remainder = input.ConsumeLines(line_counter);
            return true;
        }

        /// <summary>
        /// False keeps every line in Source, with the joined header as Expression; true drops the
        /// header lines and the closing brace.
        /// </summary>
        public bool TrimBody { get; init; } = true;

        /// <summary>
        /// When true, balanced braces end the block only on a line that also ends in ';', as in
        /// "struct s { ... };".
        /// </summary>
        public bool AsStatement { get; init; } = false;

        public override bool TryConsume(ITextEnumerator input, out Scope match, out ITextEnumerator remainder)
        {
            var source = input;

            // Counts lines from the current one until the '{' and '}' totals match with at least
            // one '{' seen; if they never match, every remaining line is counted.
            int tokenize(int start)
            {
                int lines = 0;
                int opened = start;
                int closed = 0;

                Func<char, string, int> count = (token, line) =>
                {
                    return line.Select(@in => @in == token ? 1 : 0).Sum();
                };

                foreach (var line in source.Peek())
                {
                    lines++;

                    opened += count('{', line);
                    closed += count('}', line);

                    if (opened >= 1 && opened == closed)
                    {
                        if (AsStatement is false) break;

                        if (line.EndsWith(";")) break;
                    }
                }

                return lines;
            }

            var firstLine = source.CurrentLine;

            if (firstLine.Contains("= {") || firstLine.Contains("={"))
            {
                return tryConstBlock(input, out match, out remainder);
            }

            // Counts the header lines before the first line holding '{'; for "int f(int a," / "int
            // b)" / "{" it stops at 2.
            int opening_scope = 0;
            foreach (string lneHere in source.Peek())
            {
                string trim = lneHere.Trim();
                if (trim.Contains("{"))
                {
                    break; // Reached function body
                }
                else if (trim.EndsWith(";"))
                {
                    return base.TryConsume(input, out match, out remainder); // CSharp Properties or C functions/Variables
                }

                opening_scope++;
            }

            int line_counter = tokenize(0);
            var scopeLines = source.Peek().Take(line_counter).ToArray();
            remainder = source.ConsumeLines(line_counter);

            // That example joins to "int f(int a, int b)"; with no header lines, the brace line
            // itself is used.
            var expression = (opening_scope == 0) ? scopeLines[0] : String.Join(" ", scopeLines.Take(opening_scope));

            if (TrimBody is false)
            {
                match = new Scope()
                {
                    Expression = expression,
                    Source = scopeLines,
                };
                return true;
            }

            // The body keeps its opening '{' line. For "void f()" / "{" / "x;" / "}", tokenize
            // gives 4 and opening_scope 1, so body ends as ["{", "x;"].
            var body = scopeLines.Skip(opening_scope).ToArray();

            // A lone "}" last line is dropped; a last line like "x; }" keeps its text with the
            // brace trimmed.
            body = body switch
            {
                [.. var parts, "}"] => parts,
                [.. var parts, var last] when last.EndsWith("}") => [.. parts, last.TrimEnd("}")],
                _ => body
            };

            // Here Expression is the first line only, not the joined header.
            match = new Scope()
            {
                Expression = firstLine,
                Source = body,
            };

            return true;
        }
    }

    /// <summary>
    /// Joins a directive continued by trailing backslashes into one Expression, with its pieces
    /// separated by spaces. Single-line directives and other lines go to the base consumer.
    /// </summary>
    public class PreprocessorMakro : TextConsumer<DebugInterface.Models.SourceToken.Expression>
    {
        public override bool TryConsume(ITextEnumerator input, out DebugInterface.Models.SourceToken.Expression match, out ITextEnumerator remainder)
        {
            if (input.CurrentLine.StartsWith("#") && input.CurrentLine.EndsWith("\\"))
            {
                List<string> lineparts = [];

                while (input.CurrentLine.EndsWith("\\"))
                {
                    lineparts.Add(input.CurrentLine.TrimEnd("\\"));
                    input = input.ConsumeLine();
                }

                lineparts.Add(input.CurrentLine);
                input = input.ConsumeLine();
                remainder = input.GetRemainder();

                match = new DebugInterface.Models.SourceToken.Expression()
                {
                    Source = String.Join(" ", lineparts)
                };
                return true;
            }

            return base.TryConsume(input, out match, out remainder);
        }
    }

    public class Preprocessor : TextConsumer<Scope[]>
    {
        private record currentScope(string expression, List<string> lines);

        /// <summary>
        /// Matches an include guard: "#ifndef X" followed by "#define X", each exactly two words
        /// naming the same X. On a match both lines are consumed and X is returned; otherwise input
        /// is unchanged and define is null.
        /// </summary>
        public bool TryIFNDEFPattern(ITextEnumerator input, out string define, out ITextEnumerator remainder)
        {
            remainder = input;
            define = null;

            if (input.CurrentLine.StartsWith("#ifndef") is false)
                return false;

            var nextLine = input.Peek().Skip(1).Take(1).FirstOrDefault();

            if (input.CurrentLine.SplitTrimmed(" ") is ["#ifndef", var guard]
                && nextLine.SplitTrimmed(" ") is ["#define", var defined]
                && guard.Equals(defined))
            {
                define = guard;
                remainder = input.ConsumeLines(2);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits a conditional into one Scope per top-level branch, keyed by the directive that
        /// opens it. Non-'#' lines and #define lines go to the base consumer. Returns true only if
        /// some branch collected lines.
        /// </summary>
        public override bool TryConsume(ITextEnumerator input, out Scope[] match, out ITextEnumerator remainder)
        {
            var items = new List<Scope>();

            if (input.CurrentLine.StartsWith("#") == false
                || input.CurrentLine.StartsWith("#define"))
            {
                return base.TryConsume(input, out match, out remainder);
            }

            currentScope? csc = null;

            // Closes the current branch, dropping it if it has no lines, and opens a new one for
            // expr.
            Action<string> makeScope = (string expr) => {
                if(csc is not null and {lines : not null and {Count:> 0}}) {
                    items.Add(new Scope
                    {
                        Expression = csc.expression,
                        Source = csc.lines.ToArray()
                    });
                }

                csc = new(expr,[]);
            };
            
            makeScope(input.CurrentLine);

            // Lines starting with "#if", so also #ifdef and #ifndef, raise depth; #endif lowers
            // it.
            int depth = 0;
            while (input.Any())
            {
                input = input.ConsumeLine(out var updatecurrentline)
                    ;
                if (updatecurrentline.StartsWith("#if"))
                    depth++;

                // The #endif that brings depth to zero ends the block and is kept in no branch;
                // nested #endif lines stay as content.
                if (updatecurrentline.StartsWith("#endif") && --depth <= 0)
                {
                    makeScope(String.Empty);
                    break;
                }

                // Only the #elif/#else of the outermost conditional start a branch; nested ones
                // stay as lines.
                if (depth <= 1 && (updatecurrentline.StartsWith("#elif") || updatecurrentline.StartsWith("#else")))
                {
                    makeScope(updatecurrentline);
                    continue;   
                }

                csc?.lines.Add(updatecurrentline);
            }

            remainder = input.GetRemainder();
            match = items.ToArray();
            return match.Length is not 0;
        }

        /// <summary>
        /// Takes a whole #if...#endif block as one Scope without Expression, including nested
        /// blocks and the directive lines; running out of input ends it early. Returns false, with
        /// input unchanged, unless the line starts with "#if".
        /// </summary>
        public bool TryConsumeBlock(ITextEnumerator input, out Scope[] match, out ITextEnumerator remainder)
        {
            List<string> lines = [];

            if (input.CurrentLine.StartsWith("#if"))
            {
                int scopes = 0;
                do
                {
                    input = input.ConsumeLine(out var updatecurrentline);

                    if (input.Any() is false)
                    {
                        lines.Add(updatecurrentline);
                        break;
                    }

                    if (updatecurrentline.StartsWith("#if"))
                        ++scopes;

                    else if (updatecurrentline.StartsWith("#endif"))
                        --scopes;

                    lines.Add(updatecurrentline);
                } while (scopes > 0);

                remainder = input.GetRemainder();
                match = [new Scope() { Source = lines.ToArray() }];

                return true;
            }

            match = null;
            remainder = input;

            return false;
        }
    }

    /// <summary>
    /// Reads one statement: a line ending in ';' on its own, or that line and the following ones
    /// joined with spaces until the text ends in ';' or input runs out. Always returns true.
    /// </summary>
    public class Expression : TextConsumer<DebugInterface.Models.SourceToken.Expression>
    {
        public override bool TryConsume(ITextEnumerator input, out DebugInterface.Models.SourceToken.Expression match, out ITextEnumerator remainder)
        {
            if (input.CurrentLine.EndsWith(";"))
            {
                match = new()
                {
                    Source = input.CurrentLine
                };

                input = input.ConsumeLine();
            }
            else
            {
                input = input.ConsumeLine(out var srcln);

                do
                {
                    if (input.Any() is false)
                        break;

                    input = input.ConsumeLine(out var cline);

                    srcln += $" {cline}"
                        ;
                } while (srcln.EndsWith(";") is false);

                match = new()
                {
                    Source = srcln
                };
            }

            remainder = input.GetRemainder();
            return true;
        }
    }

    /// <summary>
    /// Each line containing "#if" (including #ifdef and #ifndef) counts one open, and each line
    /// containing "#endif" counts one close. Lines are taken up to where the counts first match, or
    /// all of them if they never do; false means none were taken.
    /// </summary>
    public class DefineBlock : TextConsumer<string[]>
    {
        public override bool TryConsume(ITextEnumerator input, out string[] lines, out ITextEnumerator remainder)
        {
            int line_counter = 0;
            int opened = 0;
            int closed = 0;

            Func<string, string, int> countOfIndicatorInsertLine = (first, line) => line.Contains(first) ? 1 : 0;

            foreach (var line in input.Peek())
            {
                line_counter++;
                opened += countOfIndicatorInsertLine("#if", line);
                closed += countOfIndicatorInsertLine("#endif", line);

                if (opened >= 1 && opened == closed)
                    break;
            }

            lines = input.Peek().Take(line_counter).ToArray();
            remainder = input.ConsumeLines(line_counter);

            return lines.Any();
        }
    }

    /// <summary>
    /// Takes lines through the first one where the '{' and '}' counts match, so a header before the
    /// brace is included; every brace character counts.
    /// </summary>
    public class ScopedBlock : TextConsumer<string[]>
    {
        /// <summary>
        /// Seeds the open count for callers that are already inside a scope.
        /// </summary>
        public int OpenedCount { get; init; } = 0;

        public override bool TryConsume(ITextEnumerator input, out string[] lines, out ITextEnumerator remainder)
        {
            int line_counter = 0;
            int opened = OpenedCount;
            int closed = 0;
            Func<char, string, int> countOfIndicatorInsertLine = (token, line) => line.Select(c => c == token ? 1 : 0).Sum();

            foreach (var line in input.Peek())
            {
                line_counter++;
                opened += countOfIndicatorInsertLine('{', line);
                closed += countOfIndicatorInsertLine('}', line);

                if (opened >= 1 && opened == closed)
                    break;
            }

            lines = input.Peek().Take(line_counter).ToArray();
            remainder = input.ConsumeLines(line_counter);

            return lines.Any();
        }
    }

    /// <summary>
    /// Takes the leading run of lines where isHit holds as a NamedSource called Name, returning
    /// true only if at least one line was taken. The base isHit is always false, so subclasses
    /// supply the test.
    /// </summary>
    public class TakeWhile : TextConsumer<SourceCode>
    {
        protected virtual bool isHit(ITextEnumerator input)
        {
            return false;
        }

        protected virtual string Name => "";

        public override bool TryConsume(ITextEnumerator input, out SourceCode match, out ITextEnumerator remainder)
        {
            List<string> lines = [];

            if (isHit(input))
            {
                do
                {

                    lines.Add(input.CurrentLine);

                    input = input.ConsumeLine();

                } while (isHit(input));
            }

            remainder = input.GetRemainder();

            match = new NamedSource()
            {
                Name = Name,
                Source = lines.ToArray()
            };

            return lines.Any();
        }
    }

}
