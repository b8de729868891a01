/*
 * Splits a .razor file into nested RazorSource tokens. The top-level loop looks at each line:
 * @if/else and @code lines start brace-counted blocks read by BlockConsumer, other lines starting
 * with @ become one-line Code tokens, TagConsumer gathers markup into HTML tokens, and a line no
 * rule takes is dropped. Each multi-line token then has its wrapper lines cut off by breakScope
 * and is parsed again, the tokens found inside becoming its children.
 */
using NorleRo.FileSystem;

namespace NorleRo.Parsers.RazorPages;

public class RazorPageParser : FileConsumer<RazorSource>
{
    protected override ITextEnumerator GetEnumerator(FilePath file) => new RazorTextEnumerator(file.ReadAllLines());

    public override bool IsValid(FilePath file) => file.GetExtension().Equals(".razor");
    
    override protected bool TryConsume(ITextEnumerator input, out RazorSource match)
    {
        var rest = input.GetRemainder();
        var tokens = new List<RazorSource>();
        while (rest.Any())
        {
            // These checks run before the bare "@" rule, which would otherwise turn the first line
            // of an @if or @code block into a one-line token.
            if (rest.NextLineStartsWith("@if", "else") && block.TryConsume(rest, out var s, out rest))
            {
                tokens.Add(new RazorSource.Conditional{ Source = s.Source });
                continue;
            }
            if (rest.NextLineStartsWith ("@code") && block.TryConsume(rest, out var t, out rest))
            {
                tokens.Add(new RazorSource.Code{ Source = t.Source});
                continue;
            }
            if (rest.NextLineStartsWith("@"))
            {
                tokens.Add(new RazorSource.Code { Source = [rest.CurrentLine]});
                rest = rest.ConsumeLine();
                continue;
            }

            if (html.TryConsume(rest, out var h, out rest))
            { 
                tokens.Add(h);
                continue;
            }
            rest = rest.ConsumeLine();
        }
       
        foreach (var token in tokens) {
            if (token.Source.Length <= 1) continue;
            RazorTextEnumerator text = new (breakScope(token));
            // Recursing on the inner lines makes, for example, an @if inside a div a child of that
            // div's token; on failure the token's Tokens stay as they were.
            if (TryConsume(text, out var t, out var _))
            {
                token.Tokens = t.Tokens;
            }
        }

        match = new RazorSource
        {
            Tokens = tokens.ToArray(),
            Source = input.Peek().ToArray()
        };
        return true;
    }

    private string[] breakScope(SourceCode code)
    {
        if (code.Source[0].Contains('<'))
        {
            return code.Source.Skip(1).SkipLast(1).ToArray();
        }

        if (code.Source[0].Contains('{'))
        {
            return code.Source.Skip(1).SkipLast(1).ToArray();
        }

        return code.Source.Skip(2).SkipLast(1).ToArray();
    }

    public class TagConsumer : TextConsumer<RazorSource.HTML>
    {
        public override bool TryConsume(ITextEnumerator input, out RazorSource.HTML match, out ITextEnumerator remainder)
        {
            if (!input.NextLineStartsWith("<")) return base.TryConsume(input, out match, out remainder);

            
            if (input.NextLineStartsWith( "<") && input.NextLineEndsWith("/>") )
            {
                match = new RazorSource.HTML() { Source = [input.CurrentLine ]};
                remainder = input.ConsumeLine();
                return true;
            }
            // The tag name is the first word before a space or '>', so <div class="a"> gives open
            // "<div" and close "</div".
            var open = input.CurrentLine.Split(' ', '>')[0];
            var close = "</" + open.TrimStart('<');
            var openCount = 0;
            var closeCount = 0;
            var list = new List<string>();
            var start = input.GetRemainder();
            // Each line counts at most once as an opening and once as a closing, and the loop
            // stops when closings catch up, so <p>x</p> on one line ends after that line.
            while (openCount == 0 || openCount > closeCount)
            {
                // If the lines run out before the tags balance, the input from the tag line on is
                // handed to the base consumer, so no line is lost.
                if (!input.Any()) return base.TryConsume(start, out match, out remainder);
                if (input.NextLineStartsWith(open))
                    openCount++;
                if (input.CurrentLine.Contains(close))
                    closeCount++;
                
                list.Add(input.CurrentLine);
                input = input.ConsumeLine();
            }

            match = new RazorSource.HTML { Source = list.ToArray() };
            remainder = input.GetRemainder();
            return true;
        }
    }
    RazorPageParser.TagConsumer html = new RazorPageParser.TagConsumer();
    private BlockConsumer block = new BlockConsumer();
    
    class BlockConsumer : TextConsumer<RazorSource.Code>
    {
        public override bool TryConsume(ITextEnumerator input, out RazorSource.Code match, out ITextEnumerator remainder)
        {
            var list = new List<string>();
           
            var openCount = 0;
            var closeCount = 0;
            var start = input.GetRemainder();
            
            while (openCount == 0 || openCount > closeCount)
            {
                // Same fallback as in TagConsumer, from where the block began.
                if (!input.Any()) return base.TryConsume(start, out match, out remainder);
                if (input.NextLineStartsWith("{", "@code {","@code{" ) || input.NextLineEndsWith("{"))
                    openCount++;
                if (input.NextLineEndsWith("}", "};") || input.NextLineStartsWith("}"))
                    closeCount++;
                
                list.Add(input.CurrentLine);
                input = input.ConsumeLine();
            }
            match = new RazorSource.Code { Source = list.ToArray() };
            remainder = input.GetRemainder();
            return true;
        }
    }
    
}
