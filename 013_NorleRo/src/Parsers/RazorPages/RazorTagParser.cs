/*
 * Reads a Razor component file into a RazorComponent whose Defined list holds Containers, each
 * with a tag, its CSS classes and child Blocks. RazorTagParser.TryConsume skips lines the
 * container consumer rejects and hands the first line starting with "<" to it; that consumer
 * builds the Container from the line, then runs TagConsumer over all remaining input, so one call
 * reads to the end. TryOpen records the file path on success.
 */
using NorleRo.FileSystem;
using NorleRo.Formatters;

namespace NorleRo.Parsers.RazorPages;

public class RazorComponent
{
    public FilePath? CSSPath;
    public FilePath? ComponentPath;

    public List<Container> Defined = new List<Container>(); // List => Order of definition

    public class Keyed
    {
        public string Key = "";
    }
    public class Container : Keyed
    {
        public string? Text;
        public CSS? Css = null;
        public string Tag = "";
        public List<Container> Blocks = new ();
    }

    public class CSS : Keyed
    {
        public string[] Classes = [];
    }


    
}

public class RazorTagParser : FileConsumer<RazorComponent>
{

    public override bool TryOpen(FilePath file, out RazorComponent output)
    {
        var read = base.TryOpen(file, out output);
        if (read) output.ComponentPath = file;

        return read;
    }

    private container containerParser = new ();
    
    protected sealed override bool TryConsume(ITextEnumerator input, out RazorComponent match)
    {
        match = new RazorComponent();
        while (input.Any())
        {
            if (containerParser.TryConsume(input, out var container, out input))
            {
                match.Defined.Add(container);
                continue;
            }
            input = input.ConsumeLine();
        }
        // The result counts as read only if at least one container was found.
        return match.Defined.Any();
    }
    class container : TextConsumer<RazorComponent.Container>
    {

        /// <summary>
        /// Trace for &lt;div class="a b" id="x"&gt;: content is div class="a b" id="x", tag is div,
        /// the class= word adds a, the next word b" is still inside the quotes so it adds b and
        /// stops, giving Classes [a, b]. Words before class= are ignored.
        /// </summary>
        RazorComponent.Container initContainerWithTagAndClass(string line)
        {
            var content = line.Split(">")[0].TrimEnd('/').TrimStart('<');
            var words = content.Split(" ");
            var tag = words[0].Trim();
            var list = new List<string>();
            
            foreach (var word in words)
            {
                if (word.StartsWith( "class="))
                {
                    var cssClass = word.Substring("class=".Length).TrimStart('"');
                    if (cssClass.Contains('"')) { list.Add(cssClass.Split('"')[0]); break; }
                    list.Add(cssClass);
                    continue;
                }
                
                
                if (!list.Any()) continue; 
                if (!word.Contains('"')) { list.Add(word); continue;}
                 
                var lastClass = word.Split ('"')[0];
                list.Add(lastClass);
                break;
            }
            return new RazorComponent.Container
            {
                Key = content, Tag = tag, Css = new RazorComponent.CSS {Key = line, Classes = list.ToArray()} 
            };
        }
    
        public override bool TryConsume(ITextEnumerator input, out RazorComponent.Container match, out ITextEnumerator remainder)
        {
            if (!input.NextLineStartsWith("<")) return base.TryConsume(input, out match, out remainder);
            match = initContainerWithTagAndClass(input.CurrentLine);

            
            var html = new RazorPageParser.TagConsumer();
           
            do
            {
                // The tag consumer's matches are discarded; for each line it rejects, Text is
                // overwritten with the enumerator's string form and that line is skipped, so Text
                // keeps only the last one.
                if(!html.TryConsume(input, out var _, out remainder))
                {
                    match.Text = input.ToString();
                    remainder = input.ConsumeLine();
                }
                input = remainder;
            } while (remainder.Any());
            
            return true;
        }
    }
}
