using System;

namespace NorleRo.Parsers.Delphi
{
    public class DelphiCodeFormatting : CodeFormatting.Formatter
    {
        protected override bool isStringStart(string word, out Predicate<string> stringIsFinished)
        {
            if (word.StartsWith("'"))
            {
                // A literal may span several words. It ends at the first word ending in a quote,
                // or in a quote followed by ';' or ','.
                stringIsFinished = w => w.EndsWith("'") || w.EndsWith("';") || w.EndsWith("',");
                return true;
            }
            else
            {
                stringIsFinished = _ => true;
                return false;
            }
        }

        protected override string[] Keywords { get; } = ["public", 
            "private", 
            "protected", 
            "type",
            "implementation",
            "interface",
            "const" ];

        protected override string[] ControlKeywords { get; } = ["begin", "end", "if", "else", "end;" ];

        protected override string[] CommentStart { get; } = ["//"];
    }
}
