/*
 * Splits the body of a function of 100 or more lines into runs of plain lines and parsed switch
 * statements, each switch broken into its case entries. InterpretFunction walks the lines and
 * hands any line whose text starts with "switch" to switchCase. switchCase takes the
 * brace-balanced block and lets caseEntry consume each label and its body. caseEntry calls back
 * into the shared switchCase parser, so nested switches are parsed recursively.
 */
using NorleRo.Types;

namespace NorleRo.Parsers.C;

public class FunctionTokenizer
{
    static switchCase switchCaseParser = new();

    public SourceBlock.Function InterpretFunction(SourceBlock.Function function)
    {
        // Functions under 100 lines are returned untouched; for larger ones, Blocks may be set on
        // the same object that is returned.
        if(function.Source.Length < 100) return function;

        ITextEnumerator input = new TextEnumerator(function.Source);
        List<SourceCode> items = [];
        List<string> notablesource = [];

        while (input.Any())
        {
            if (switchCaseParser.IsHit(input) && switchCaseParser.TryConsume(input, out SourceBlock block, out input))
            {
                if (notablesource.Any())
                {
                    items.Add(new SourceCode()
                    {
                        Source = notablesource.ToArray()
                    });
                    notablesource.Clear();
                }

                items.Add(block);
                continue;
            }

            notablesource.Add(input.CurrentLine);
            input = input.ConsumeLine();
        }
        
        if (notablesource.Any())
        {
            items.Add(new SourceCode()
            {
                Source = notablesource.ToArray()
            });
        }

        // Blocks is set only when the body was really split; a body that is one run, or a single
        // switch, leaves it unset.
        if(items.Count > 1)
            function.Blocks = items.ToList();

        return function;
    }

    private class caseEntry :TextConsumer<NamedSource>
    {
        public bool IsHit(ITextEnumerator input)
        {
            var line = input.CurrentLine.Trim();
            return line.StartsWith("case") || line.StartsWith("default");
        }

        /// <summary>
        /// Consumes stacked labels such as "case 1:" / "case 2:" and joins their names with ", ".
        /// Only following case lines extend the run, so a default after them is left for the body
        /// loop.
        /// </summary>
        string ConsumeName(ITextEnumerator input, out ITextEnumerator remainder)
        {
            Func<ITextEnumerator, string> namefetch = src =>src.CurrentLine.Trim().TrimStart("case").TrimEnd(":");

            List<string> names = [];

            do
            {
                names.Add(namefetch(input));

                input = input.ConsumeLine();

            } while (input.CurrentLine.Trim().StartsWith("case"));
            
            remainder = input.GetRemainder();
            return string.Join(", ", names);
        }

        public override bool TryConsume(ITextEnumerator input, out NamedSource match, out ITextEnumerator remainder)
        {
            match = new();
            remainder = input;

            if (IsHit(input) is false)
                return false;

            List<SourceCode> blocks = [];
            List<string> notablesource = [];
            var casename = ConsumeName(input, out input);
            bool isDefault = false;

            while (input.Any())
            {
                // A nested switch first flushes the lines gathered so far as a block, possibly
                // empty, and then adds the parsed switch.
                if (switchCaseParser.IsHit(input) && switchCaseParser.TryConsume(input, out SourceBlock block, out input))
                {
                    blocks.Add(new SourceCode()
                    {
                        Source = notablesource.ToArray()
                    });
                    notablesource.Clear();

                    blocks.Add(block);
                }

                var line = input.CurrentLine.Trim();
                // Any following case or default label ends this entry: isDefault is only set just
                // before a break, so it is still false whenever a default is met.
                if (IsHit(input))
                {
                    if (line.StartsWith("default") is false) break;

                    if (isDefault is false)
                    {
                        isDefault = true;
                        break;
                    }
                }

                notablesource.Add(input.CurrentLine);
                input = input.ConsumeLine();

                if (isDefault && line.StartsWith("break"))
                    break;
            }
            
            remainder = input.GetRemainder();

            var lastSource = new SourceCode()
            {
                Source = notablesource.ToArray()
            };

            // With a nested switch, the entry becomes a SourceBlock whose Blocks alternate text
            // and switches and end with the trailing lines; otherwise it is a plain NamedSource.
            if (blocks.Any())
            {
                blocks.Add(lastSource);

                match = new SourceBlock()
                {
                    Name = casename,
                    Source = [],
                    Blocks = blocks.ToList()
                };

                return true;
            }

            match = new NamedSource()
            {
                Name = casename,
                Source = lastSource.Source,
            };

            return true;
        }

    }

    private class switchCase : TextConsumer<SourceBlock>
    {
        static caseEntry caseParser = new();
        static BaseTokenizer.ScopedBlock blockParser = new();
        public bool IsHit(ITextEnumerator input)
        {
            return input.CurrentLine.TrimStart().StartsWith("switch");
        }
        public override bool TryConsume(ITextEnumerator input, out SourceBlock match, out ITextEnumerator remainder)
        {
            // The switch header line becomes the name; the method returns false only if
            // ScopedBlock takes no lines.
            match = new()
            {
                Name = input.CurrentLine
            };

            if (blockParser.TryConsume(input, out var lines, out remainder) is false)
                return false;

            ITextEnumerator block = new TextEnumerator(lines);
            List<SourceCode> scope = [];

            // Lines that no case entry takes, such as the header and the braces, are skipped.
            while (block.Any())
            {
                if (caseParser.TryConsume(block, out NamedSource @case, out block))
                {
                    scope.Add(@case);
                    continue;
                }

                block = block.ConsumeLine();
            }

            match.Blocks = scope;
            return true;
        }
    }
}
