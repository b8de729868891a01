/*
 * Feeds small .razor pages through two parsers and checks the HTML and conditional blocks they
 * produce. Parse writes the lines to one temporary file, runs RazorPageParser under a 5000 ms
 * limit and returns the page; Dispose removes the folder. The last test uses RazorPageParserB,
 * which exposes Blocks instead of Tokens.
 */
using NorleRo.FileSystem;
using NorleRo.Parsers;
using NorleRo.Parsers.RazorPages;

namespace FrontEndApps.Tests.NorleRo;

// RazorPageParser reads the .razor pages for 001's FrontEndVisitor.
public class NorleRoRazorPageParserTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("norlero-razor").FullName;

    public void Dispose() => Directory.Delete(root, true);

    private RazorSource Parse(params string[] lines)
    {
        FilePath file = Path.Combine(root, "Page.razor");
        File.WriteAllLines(file.Path, lines);
        RazorSource? page = null;
        // A parse that never ends fails the case instead of holding the run.
        Assert.True(Task.Run(() => new RazorPageParser().TryOpen(file, out page)).Wait(5000));
        return page!;
    }

    [Fact]
    public void OneLineElementsAndVoidTagsKeepTheLinesAfterThem()
    {
        var page = Parse(
            "<h1>Devices</h1>",
            "<input type=\"text\">",
            "<div class=\"list\">",
            "    <span>none</span>",
            "</div>");

        // Only two HTML tokens are expected to start here, the h1 line and the div; the div must
        // still be found after the one-line h1 and the void input tag.
        Assert.Equal(new[] { "<h1>Devices</h1>", "<div class=\"list\">" },
            page.Tokens.OfType<RazorSource.HTML>().Select(t => t.Source[0]));
    }

    [Fact]
    public void IfBlockWithTheBraceOnItsHeaderLineEnds()
    {
        var page = Parse(
            "@if (State.Ready) {",
            "    <p>ready</p>",
            "}",
            "<Footer />");

        var conditional = Assert.IsType<RazorSource.Conditional>(page.Tokens[0]);
        // The conditional covers its header, body and closing brace, three lines, and stops there
        // so the footer becomes a separate token.
        Assert.Equal(3, conditional.Source.Length);
        Assert.Equal("<Footer />", Assert.IsType<RazorSource.HTML>(page.Tokens[1]).Source[0]);
    }

    [Fact]
    public void ParserBReturnsTheBlocksItFinds()
    {
        FilePath file = Path.Combine(root, "Page.razor");
        File.WriteAllLines(file.Path, ["<h1>Devices</h1>", "@if (ready) {", "    <p>ready</p>", "}"]);

        Assert.True(new RazorPageParserB().TryOpen(file, out var page));
        Assert.Equal("<h1>Devices</h1>", page.Blocks[0].Source[0]);
        // Expression holds the whole header line, brace included.
        Assert.Equal("@if (ready) {", Assert.IsType<SourceBlock.Conditional>(page.Blocks[1]).Expression);
    }
}
