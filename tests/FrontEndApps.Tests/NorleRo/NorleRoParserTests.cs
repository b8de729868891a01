/*
 * Tests the text parsers: a Markdown parse and print round trip, a Delphi scope tracker on text
 * that ends early, the two IsMatch overloads of a bracket matcher, and a C source analyzer that
 * sorts lines into defines, fields, arrays and prototypes. The second class covers JSON settings
 * files and compressing a network folder tree; it gives each test a temporary root and deletes it
 * in Dispose.
 */
using NorleRo.FileSystem;
using NorleRo.Parsers;
using NorleRo.Parsers.Languages.C;
using NorleRo.Parsers.MD;
using NorleRo.VirtualFiles;
using static NorleRo.Parsers.MD.Markdown;

namespace FrontEndApps.Tests.NorleRo;

public class NorleRoParserTests
{
    [Fact]
    public void MarkdownReadsTheBlocksItsPrinterWritesAndRoundTrips()
    {
        // Blocks are separated by blank lines; the title's # marks and the ** markers are expected
        // to be stripped from the text, while the // inside the code fence stays.
        var text = "# Intro #\n\nfirst line\nsecond line\n\n> quoted\n\n**bold**\n\n---\n\n```\nint x; // kept\n```\n";

        Assert.True(Markdown.TryParseText(text, out var document));
        // Six blocks come out in order: title, two-line text, quote, bold, horizontal line, code.
        Assert.Equal(new[] { Token.Title1, Token.Text, Token.Quote, Token.Hightlight2, Token.Line, Token.Code },
            document.Select(e => e.Kind));
        Assert.Equal("Intro", document[0].Text);
        Assert.Equal("first line\nsecond line", document[1].Text);
        Assert.Equal("bold", document[3].Text);
        Assert.Equal("int x; // kept", document[5].Text);

        // Printing the parsed document and parsing that output again must yield the same kinds and
        // texts, so printer and parser agree.
        Assert.True(Markdown.TryParseText(new MarkdownPrinter().Print(document), out var again));
        Assert.Equal(document.Select(e => (e.Kind, e.Text)), again.Select(e => (e.Kind, e.Text)));
    }

    [Fact]
    public void ScopeTrackerStopsWhereTheTextEndsBeforeAScopeOpensOrCloses()
    {
        IEnumerable<string> Scope(params string[] lines)
        {
            // Needs a starting value because it is only assigned inside the task's lambda.
            IEnumerable<string> scope = [];
            // A call that never ends fails the case instead of holding the run.
            Assert.True(Task.Run(() => ScopeTracker.Delphi(false).GetNextScope(new TextEnumerator(lines), out scope, out _)).Wait(2000));
            return scope;
        }

        // With no begin at all the text ends before any scope opens, so the result is empty.
        Assert.Empty(Scope("x := 1;", "y := 2;"));
        // Here the scope opens but the text ends before it closes, and the lines read so far are
        // returned.
        Assert.Equal(new[] { "x := 1;" }, Scope("begin", "x := 1;"));
    }

    [Fact]
    public void BracketMatcherGivesTheSameAnswerWithAndWithoutTheText()
    {
        var nesting = new BracketMatcher { NestingAllowed = true };
        var flat = new BracketMatcher();
        // The group spans two lines, so matching has to carry on across the line break.
        var group = new TextEnumerator(["[a,", "b]"]);
        var nested = new TextEnumerator(["[a [b]]"]);

        Assert.True(nesting.IsMatch(group, out _, out _));
        Assert.True(nesting.IsMatch(group));
        // The flat matcher rejects the inner bracket pair because NestingAllowed is left false,
        // and the overload without out values must give the same answer.
        Assert.False(flat.IsMatch(nested, out _, out _));
        Assert.False(flat.IsMatch(nested));
    }

    [Fact]
    public void CSolutionParserReadsDefinesFieldsAndFunctions()
    {
        string[] source =
        [
            "#define SIZE 16",
            "#define MAX(a,b) ((a)>(b)?(a):(b))",
            "extern int counter;",
            "static unsigned char buffer[0x10];",
            "int add(int a, int b);",
        ];

        // Symbols come back in source order, one per line, which the indexed checks below rely on.
        Assert.True(SolutionParser.TryAnalyze(source, out var symbols));

        var size = Assert.IsType<global::NorleRo.Parsers.C.Solution.Define>(symbols[0]);
        Assert.Equal(("SIZE", "16"), (size.Name, size.Value));
        // A define with a parameter list becomes Define.Function and keeps the raw argument text
        // a,b.
        var max = Assert.IsType<global::NorleRo.Parsers.C.Solution.Define.Function>(symbols[1]);
        Assert.Equal("a,b", max.Argument);
        var counter = Assert.IsType<global::NorleRo.Parsers.C.Solution.Field>(symbols[2]);
        Assert.True(counter.Keywords.Extern);
        var buffer = Assert.IsType<global::NorleRo.Parsers.C.Solution.Field.Array>(symbols[3]);
        // The hexadecimal length 0x10 is read as 16, and unsigned char gives a primitive type of
        // size 1.
        Assert.Equal(("buffer", 16, 1), (buffer.Name, buffer.Length, ((global::NorleRo.Parsers.C.Solution.Type.Primitive)buffer.Type).Size));
        var add = Assert.IsType<global::NorleRo.Parsers.C.Solution.Function.Prototype>(symbols[4]);
        Assert.Equal(new[] { "a", "b" }, add.Arguments.Select(a => a.Name));
    }
}

public class NorleRoFileTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, removed by Dispose after the test.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("norlero").FullName;

    public void Dispose() => Directory.Delete(root, true);

    public class Settings
    {
        public string Name = "";
        public int[] Values = [];
    }

    [Fact]
    public void JsonFileReadsPublicFieldsBackAndRefusesMissingOrBrokenFiles()
    {
        FilePath file = Path.Combine(root, "settings.json");
        // The file is written from Serialize output, so TryRead is checked against the library's
        // own format.
        File.WriteAllText(file.Path, JsonFile.Serialize(new Settings { Name = "unit", Values = [1, 2] }));

        Assert.True(JsonFile.TryRead<Settings>(file, out var read));
        Assert.Equal("unit", read.Name);
        Assert.Equal(new[] { 1, 2 }, read.Values);

        // A missing file and malformed JSON both return false instead of throwing.
        Assert.False(JsonFile.TryRead<Settings>(Path.Combine(root, "missing.json"), out _));
        Assert.False(JsonFile.TryDeserialize<Settings>("{ not json", out _));
    }

    [Fact]
    public void CompressedFolderUnpacksToTheSameTree()
    {
        var stamp = new DateTime(2024, 5, 1);
        var tree = new Network.Folder("root", "",
            [new Network.File("a.txt", "a.txt") { TimeStamp = stamp }],
            [new Network.Folder("sub", "sub", [new Network.File("b.txt", "sub::b.txt") { TimeStamp = stamp }], [])]);

        // Compress then Unpack must restore the names, path IDs and time stamps of files at both
        // levels.
        var unpacked = tree.Compress().Unpack();

        Assert.Equal("a.txt", Assert.Single(unpacked.Files).Name);
        var sub = Assert.Single(unpacked.Subfolders);
        Assert.Equal("sub", sub.Name);
        var b = Assert.Single(sub.Files);
        Assert.Equal(("b.txt", "sub::b.txt", stamp), (b.Name, b.PathID, b.TimeStamp));
    }
}
