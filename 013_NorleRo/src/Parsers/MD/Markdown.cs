/*
 * Models a markdown document as a list of Elements, each with a Token kind, text, an optional link
 * reference and a Terminated flag; Code elements add a SourceCode block. Reading goes through one
 * lazily created Parser, a FileConsumer that hands input to a shared MarkdownTokenizer, and
 * TryRead and TryParseText copy the resulting elements into a fresh Document.
 */
using static NorleRo.Parsers.MD.Markdown;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using System.Diagnostics;
namespace NorleRo.Parsers.MD;
public static class MarkdownExtensions
{
    public static bool IsTitle(this Element self) =>
        self.Kind == Token.Title1 || self.Kind == Token.Title2 || self.Kind == Token.Title3;

    public static bool IsHighlight(this Element self) =>
        self.Kind == Token.Hightlight2 || self.Kind == Token.Hightlight1;
}
public class Markdown : IFileAnaylzer<Markdown.Document>
{
    public class Document : List<Element>;

    [DebuggerDisplay("{Kind} {Text}")]
    public class Element
    {
        public Token Kind { get; set; }
        public string Text { get; set; } = "";
        public string? LinkRef;
        /// <summary>
        /// Defaults to true; MarkdownPrinter adds a blank line after terminated elements, so false
        /// lets the next element continue on the same line.
        /// </summary>
        public bool Terminated { get; set; } = true;
    }


    public class Code : Element
    {
        public Code()
        {
            Kind = Markdown.Token.Code;
        }

        public lang Language { get; set;}
        public SourceCode Block { get; set; } = new ();

        public enum lang {
            Delphi
        }

    }

    public enum Token
    {
        Text, Title1, Title2, Title3,
        Hightlight1, Hightlight2,
        Quote, Line, NewLine, Code
    }

    
    /// <summary>
    /// Created on first use, then shared by TryRead and TryParseText.
    /// </summary>
    private static System.Lazy<Parser> parser = new ();
    
    public class Parser : FileConsumer<Element[]>
    {
        /// <summary>
        /// One tokenizer instance serves every Parser; the third out value of its TryConsume is
        /// discarded.
        /// </summary>
        private static MarkdownTokenizer parser = new ();
        override protected bool TryConsume(ITextEnumerator input, out Element[] match) => parser.TryConsume(input, out match, out var _); 
    }
    public static bool TryRead (FilePath file, out Document result)
    {
        // Assigned on both paths, so a failed read yields an empty Document rather than null.
        result = new Document();
        if (parser.Value.TryOpen(file, out var md))
        {
            result.AddRange(md);
            return true;
        }
        return false;
    }

    public static bool TryParseText(string text, out Document result)
    {
        result = new ();
        if (parser.Value.TryConsumeText(text, out var doc))
        {
            result.AddRange(doc);
            return true;
        }
        return false;
    }
}
