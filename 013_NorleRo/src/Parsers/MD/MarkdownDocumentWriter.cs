/*
 * Fluent helpers for building and outputting a Document: each Add variant, Line, EmptySpace and
 * pipe append to the same Document and return it so calls chain, while Print renders through one
 * lazily created MarkdownPrinter and Save writes that text to a file.
 */
using NorleRo.FileSystem;

using static NorleRo.Parsers.MD.Markdown;
namespace NorleRo.Parsers.MD;

public static class MarkdownDocumentWriter
{
    private static System.Lazy<MarkdownPrinter> printer = new ();
    public static string Print(this Document self) => printer.Value.Print(self);
    public static void Save(this Document self, FilePath path)
    {
        path.WriteFile(self.Print());
    }

    public static Document Add(this Document self, Token token, string Text, bool isTerminated = true)
    {
        self.Add(new Element { Kind = token, Text = Text, Terminated = isTerminated });
        return self;
    }
    public static Document Add(this Document self, Element element)
    {
        self.Add(element);
        return self;
    }
    public static Document Line(this Document self) => pipe(
        self, s =>  s.Add(Token.Line, "", isTerminated:true));


    /// <summary>
    /// Adds one NewLine element per count and none for zero; each is terminated, so each prints as
    /// a blank line.
    /// </summary>
    public static Document EmptySpace(this Document self, uint lines = 1)
    {
        for (int i = 0; i < lines; i++)
        {
            self.Add(Token.NewLine, "");
        }
        return self;
    }

    public static Document pipe(this Document self, Action<Document> action)
    {
        action(self);
        return self;
    }
}
