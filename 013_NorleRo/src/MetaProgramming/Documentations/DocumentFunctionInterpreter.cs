/*
 * Expands a parsed documentation token tree by running registered printers. The constructor
 * gathers the static DocumentPrinter properties of the assembly's types that implement
 * DocumentationNote.Marker, keyed by property name. ConvertElement walks the tree recursively. An
 * #embed token whose reference names a printer has that printer build a subtree, and the subtree
 * root's header, content, CSS and items are merged into the token. Other tokens get a default
 * header. RunInterpreter then rewrites each Indentation to the node's depth in the tree.
 */
using NorleRo.Extensions;
using NorleRo.Reflexion;

namespace NorleRo.MetaProgramming.Documentations
{
    public class DocumentFunctionInterpreter
    {



        readonly System.Reflection.Assembly assembly;
        readonly Dictionary<string, DocumentPrinter> printers = [];
        public DocumentFunctionInterpreter(System.Reflection.Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.Is<DocumentationNote.Marker>()))
            {
                foreach (var prop in type.GetStaticProperties<DocumentPrinter>())
                {
                    printers.AddOrUpdate(prop.Name, prop.GetValue(null) as DocumentPrinter);
                }
            }
            this.assembly = assembly;
        }



        IEnumerable<DocumentToken> convert(List<DocumentToken> token) => token.Select(ConvertElement);
        public DocumentToken ConvertElement(DocumentToken token)
        {
            var tokenList = new List<DocumentToken>();
            IDocumentationRender header = null;
            if (token.IsFunction && token.Keyword != null && token.Reference != null)
            {
                var builder = new DocumentBuilder(assembly);
                if (Compile(token.Keyword, token.Reference, builder))
                {
                    if (token.Keyword == "embed")
                    {
                        header = builder.Result.Root;
                        // Printer items go ahead of the token's own children, which are appended
                        // after them.
                        tokenList.AddRange(builder.Result.Root.Items);
                    }
                    else
                    {
                        if (builder.HasNamedRoot(out var root, out var items))
                            tokenList.Add(root);
                        else
                            tokenList.AddRange(items);
                    }
                }

            }
            if (header != null)
            {
                token.Header = header.Header;
                token.Content = header.Content;
                token.CSS = header.CSS;
            }
            else
                setHeader(ref token);

            foreach (var t in token.Items)
            {
                tokenList.Add(t);
            }
            // Printer items and the token's own children are all converted recursively, so an
            // embed inside printed output is expanded too.
            token.Items = convert(tokenList).ToList();

            return token;
        }

        /// <summary>
        /// An existing header is left alone. A reference that resolves to a type in the assembly
        /// yields a TypeRef header with that type's full name, and an unresolved reference leaves
        /// the header null. With no reference and no content, the header is named by token.Name,
        /// which at that point is Text: Text "Intro" gives header Name "Intro".
        /// </summary>
        private void setHeader(ref DocumentToken token)
        {
            if (token.Header != null)
                return;
            Type type = null;
            if (token.Reference != null)
            {
                if ((type = assembly.GetType(token.Reference)) != null)
                {
                    token.Header = new DocItem.Header.TypeRef
                    {
                        FullName = type.FullName
                    };
                }
            }
            else if (token.Content == null)
            {
                token.Header = new DocItem.Header
                {
                    Name = token.Name
                };
            }
        }

        /// <summary>
        /// The returned token is Root itself, modified in place.
        /// </summary>
        public DocumentToken RunInterpreter(DocumentToken Root, System.Reflection.Assembly assembly)
        {
            var result = ConvertElement(Root);

            ApplyIndentation(result, 0);
            return result;
        }

        public bool Compile(string keyword, string reference, DocumentBuilder builder)
        {


            // Only the embed keyword runs a printer. Any other keyword, or a reference with no
            // registered printer, reports false, and the caller falls back to a default header.
            if (keyword == "embed" && printers.TryGetValue(reference, out var print))
            {
                print(builder);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works depth-first: the root gets the given value and each child one more, so a
        /// grandchild of a root at 0 gets 2.
        /// </summary>
        internal static void ApplyIndentation(DocumentToken token, int indentation)
        {
            token.Indentation = indentation;
            token.Items.ForEach(i => ApplyIndentation(i, indentation + 1));
        }
    }
}
