/*
 * Adds shortcuts for filling a DocumentBuilder: content or a render is wrapped in a DocumentToken,
 * and a topic is opened from a plain name or from a type's name and full name. GroupByNesting
 * turns types into nested "Scope" topics. Each type's members are printed into its own topic, and
 * its nested classes are written inside that topic while the topic's using block is still open.
 * HasNamedRoot exposes the built root and its children.
 */
using System.Linq.Expressions;
using NorleRo.Reflections;
using NorleRo.Reflections.Structure;

namespace NorleRo.MetaProgramming.Documentations
{
    public static class DocumentationBuilderExtensions
    {

        public static void Add(this DocumentBuilder self, DocItem content)
            => self.Add(new DocumentToken() { Content = content });
        public static void Add(this DocumentBuilder self, IDocumentationRender render)
            => self.Add(new DocumentToken() { Content = render.Content, Header= render.Header});
        public static IDisposable CreateTopic(this DocumentBuilder self, string name, out DocumentBuilder builder)
            => self.CreateTopic(new DocumentationRender() { Header = new DocItem.Header() { Name = name } }, out builder);
        public static IDisposable CreateTopic(this DocumentBuilder self, Type type, out DocumentBuilder builder)
            => self.CreateTopic(new DocumentationRender() { 
                Header = new DocItem.Header.TypeRef() {  Name = type.Name ,FullName = type.FullName} }, out builder);
        public static bool HasNamedRoot(this DocumentBuilder self, 
            out DocumentToken root, out List<DocumentToken> children)
        {
            // children is the root's own Items list, not a copy, so changes to it change the
            // result.
            root = self.Result.Root;
            children = root.Items;
            return root is not DocumentToken.UnnamedRoot;
        }
        public static void GroupByNesting(this IDocumentBuilder self, IEnumerable<Type> type,DocumentTypePrinter members)
        {
            void unwind(IDocumentBuilder builder, Type i)
            {
                // A type whose name begins with "<>" is skipped together with every class nested
                // in it.
                if (i.Name.StartsWith("<>")) return;
                using (builder.CreateTopic(new DocumentationRender()
                {
                    CSS = "Scope",
                    Header = new DocItem.Header.TypeRef()
                    {
                        FullName = i.FullName,
                        Name = i.Name,
                    },
                }, out var sub))
                {
                    // The member printer runs before recursion, so a type's members come ahead of
                    // its nested types inside its topic.
                    members(i, sub);
                    foreach(var nestedType in i.GetNestedClasses())
                    {
                        unwind(sub,nestedType);
                    }
                }
            }
            // Only the types returned by ReduceToBaseClasses start a top-level topic; every other
            // type appears only where unwind reaches it as a nested class.
            foreach (var t in type.ReduceToBaseClasses())
            {
                unwind(self, t);

            }
        }

    }
   
}
