/*
 * Walks a folder tree and parses every .razor file into containers that describe its HTML
 * elements. Each page's tokens go through parseContainers, which recurses over the token tree.
 * HTML tokens become containers that hold their nested containers, and other tokens pass their
 * children's containers up. initContainerWithTagAndClass reads the tag name and class list from an
 * element's first source line.
 */
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Parsers.RazorPages;

namespace CodeAnalytics.Parsers;

public sealed class FrontEndVisitor
{
    private RazorTagParser tagParser = new();
    private RazorPageParser pageParser = new();

    private void onRazorPage(FilePath file)
    {
        if(pageParser.TryOpen(file, out var page))
        {
            foreach(var content in page.Tokens)
            {
                // parseContainers is a lazy iterator, so ToArray is what makes it run for this
                // token.
                parseContainers(content).ToArray().Any();
            }
        }
    }

    private class RazorEnumerator : TextEnumerator
    {
        public RazorEnumerator(IEnumerable<string> source) : base(source)
        {
        }
    }

    private IEnumerable<RazorComponent.Container> parseContainers(RazorSource source)
    {   
        // A source with no tokens yields no containers: a first line starting with @ ends at once,
        // and any other first line is only parsed.
        if(source.Tokens.Empty())
        {
            if(source.Source.First().StartsWith("@"))
            {
                yield break;
            }

            initContainerWithTagAndClass(source.Source.First());
        }

        foreach(var token in source.Tokens)
        {               
            if(token is RazorSource.HTML html)
            {
                var container = initContainerWithTagAndClass(html.Source.First());
                container.Blocks = parseContainers(html).ToList();
                yield return container;
                continue;
            }

            foreach(var tok in token.Tokens)
            {
                foreach(var ctr in parseContainers(tok))
                {
                    yield return ctr;
                }
            }
        }
    }

    private RazorComponent.Container initContainerWithTagAndClass(string line)
    {        
        // For <div class="a b" id="x">text</div> the tag text is div class="a b" id="x", which
        // splits into the fragments div, class="a, b" and id="x". The tag type is then div and the
        // classes are a and b. For <br/> the tag is br.
        var tag = line.Split(">")[0].TrimEnd('/').TrimStart('<');

        var fragments = tag.Split(" ");
        var tagtype = fragments[0].Trim();

        var classes = new List<string>();

        foreach(var split in fragments)
        {
            if(split.StartsWith("class="))
            {
                var clsstr = StringFormater.TrimStart(split, ["class="]).TrimStart('"');

                if (clsstr.Contains('"'))
                {
                    classes.Add(clsstr.Split('"')[0]);
                    break;
                }

                classes.Add(clsstr);
                continue;
            }

            // After a class attribute opens, each later fragment is another class name until one
            // holding a quote closes it.
            if(classes.Any())
            {
                if (!split.Contains('"'))
                {
                    classes.Add(split);
                }
                else
                {
                    var trimmed = split.Split('"')[0];
                    classes.Add(trimmed);
                    break;
                }
            }
        }

        return new()
        {
            Key = tag,
            Tag = tagtype,
            Css = new ()
            {
                Key = line,
                Classes = classes.ToArray()
            }
        };
    }

    public void Visit(Folder folder)
    {
        foreach (var file in folder.Files)
        {
            if (file.GetExtension().EndsWith(".razor"))
            {
                onRazorPage(file);
            }
        }

        foreach(var subfolder in folder.Subfolders)
        {
            Visit(subfolder);       
        }
    }
}
