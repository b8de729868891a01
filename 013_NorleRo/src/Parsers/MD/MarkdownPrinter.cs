/*
 * Renders a Document to markdown text by mapping each Element's kind to its markup and appending
 * the pieces in order.
 */
using static NorleRo.Parsers.MD.Markdown;

namespace NorleRo.Parsers.MD;

public class MarkdownPrinter
{

    public string Print(Document document)
    {
        var writer = new System.Text.StringBuilder();

        Func<string, string, string> wrap = (symbol, text) => $"{symbol}{text}{symbol}"; 
        
        foreach (var item in document)
        {

            Func<string, string> symbolToText = ( symbol)
                => wrap ( symbol, item.Text);
            
            // Pads the text with a space on each side, so a Title2 with text Intro prints as "##
            // Intro ##".
            Func<string, string > withSpace = (symbol) 
                => wrap ( symbol," "+item.Text + " ");
            // A Code element prints its block's lines joined by newlines when it has any,
            // otherwise its Text; unlisted kinds such as Text and NewLine print the bare Text.
            var str = item.Kind switch
            {
                Token.Title1 => withSpace("#"),
                Token.Title2 =>withSpace("##"),
                Token.Title3 => withSpace("###"),
                Token.Hightlight1 => symbolToText("*"),
                Token.Hightlight2 => symbolToText("**"),
                Token.Quote => "> " + item.Text,
                Token.Line => "---",
                Token.Code => $"```\n{(item is Code { Block.Source.Length: > 0 } code ? string.Join("\n", code.Block.Source) : item.Text)}\n```",
                _ => item.Text
            };

            // Unterminated items are followed directly by the next one.
            if (item.Terminated)
            {
                str += "\n\n";
            }
            writer.Append(str);
        }

        return writer.ToString();
    }
    
    
}
