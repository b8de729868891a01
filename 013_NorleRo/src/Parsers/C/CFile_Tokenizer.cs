/*
 * Builds a SourceBlock for a whole C file: Source keeps every line, and Blocks lists, in order, a
 * leading #include/#define run, a leading run of declarations, and each function found after them.
 * The three consumers are static and shared, and each function passes through FunctionTokenizer.
 * Lines that are not consumed as a function are skipped one at a time, and the method always
 * returns true.
 */
namespace NorleRo.Parsers.C;

public class CFile_Tokenizer : TextConsumer<SourceBlock>
{
    static includes includeParser = new();

    static variables variablesParser = new();

    static function functionsParsers = new();

    public override bool TryConsume(ITextEnumerator input, out SourceBlock match, out ITextEnumerator remainder)
    {
        match = new()
        {
            Source = input.Peek().ToArray(),
        };

        List<SourceCode> items = [];
        // Each consumer takes the leading run of matching lines, if any, as one item; on failure
        // the input is left where it was.
        if (includeParser.TryConsume(input, out SourceCode include, out input))
        {
            items.Add(include);
        }

        if (variablesParser.TryConsume(input, out SourceCode variable, out input))
        {
            items.Add(variable);
        }

        FunctionTokenizer interpreter = new();
        
        while (input.Any())
        {
            if (functionsParsers.TryConsume(input, out SourceBlock.Function func, out input))
            {
                items.Add(interpreter.InterpretFunction(func));
            }
            else
            {
                input = input.ConsumeLine();
            }
        }

        match.Blocks = items.ToList();
        remainder = input.GetRemainder();
        return true;
    }

    private class variables : BaseTokenizer.TakeWhile
    {
        protected override string Name => "Declarations";

        protected override bool isHit(ITextEnumerator input)
        {
            // Words are split on single spaces and Contains compares whole words, so only a "("
            // standing alone rejects a line. "int x;" has two words, the last ending in ';', and
            // is a hit.
            var parts = input.CurrentLine.TrimStart().Split(' ');

            if (parts.Contains("("))
                return false;

            return parts.Length >= 2 && parts.Last().EndsWith(";");
        }
    }

    private class includes : BaseTokenizer.TakeWhile
    {
        protected override string Name => "#Includes";

        protected override bool isHit(ITextEnumerator input)
        {
            var line = input.CurrentLine.TrimStart();
            return line.StartsWith("#include") || line.StartsWith("#define");
        }
    }

    private class function : TextConsumer<SourceBlock.Function>
    {
        static BaseTokenizer.ScopedBlock functionBody = new();

        bool isFunction(ITextEnumerator input, out string name)
        {
            name = "";
            var line = input.CurrentLine.TrimStart();
            // A line counts as a function start if it holds both '(' and ')' and at least two
            // space-separated words.
            var isfunction = line.Contains('(') && line.Contains(')');
            var parts = line.Split(' ');
            if (isfunction is false || parts.Length < 2)
            {
                return false;
            }
            // The name is the last word before "(": "int main(void)" gives "main"; a pointer
            // return such as "int *f(" gives "*f".
            name = line.Split('(')[0].Trim().Split(' ').Last();
            return true;
        }

        public override bool TryConsume(ITextEnumerator input, out SourceBlock.Function match, out ITextEnumerator remainder)
        {
            match = new();
            // The body runs from the header line through the balanced closing brace; on failure,
            // input is returned unconsumed.
            if (isFunction(input, out var name) && functionBody.TryConsume(input, out var body, out remainder))
            {
                match = new SourceBlock.Function()
                {
                    Name = name,
                    Source = body,
                };
                return true;
            }

            remainder = input;
            return false;
        }
    }

}
