/*
 * Builds a documentation token tree by tracking the current insertion point and, for each depth,
 * the last topic opened at that depth. DocumentationBuilderState owns that tree. DocumentBuilder
 * adds disposable nested topic scopes, parsing of indented text through
 * DocumentationTextParser.Tokenize, and a cache of pattern-generated subtrees. Parse substitutes a
 * cached subtree for any token whose reference matches a cached name, so patterns must be
 * registered and invoked before Parse. DocumentationParser repeats the parsing and pattern cache
 * without topic scopes.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.SystemClasses;

namespace NorleRo.MetaProgramming.Documentations;



public class DocumentationBuilderState : Named
{
    /// <summary>
    /// Root is fixed, Current is where plain additions go, and Indentation is the depth of the
    /// innermost opened topic.
    /// </summary>
    public class _tree(DocumentToken root)
    {
        public int Indentation;
        public DocumentToken Root = root;
        public DocumentToken Current = root;
        /// <summary>
        /// Starts a tree whose root copies the header, content and CSS of the given render.
        /// </summary>
        public _tree(IDocumentationRender render) :
            this(new DocumentToken
            {
                Header = render.Header,
                Content = render.Content,
                CSS = render.CSS,
            })
        { }
        /// <summary>
        /// Starts a tree whose root is an UnnamedRoot, which CreateTopic treats as still empty.
        /// </summary>
        public _tree() : this(new DocumentToken.UnnamedRoot()) { }

        /// <summary>
        /// Maps a depth to the last topic opened at it, so a token at depth n attaches to the entry
        /// at n - 1.
        /// </summary>
        public Dictionary<int, DocumentToken> openedTopics = [];
        /// <summary>
        /// Attaches the token under the topic opened one level up, or under Current when no depth
        /// is given or none is recorded. Unlike Add, it leaves Current and the opened topics
        /// unchanged.
        /// </summary>
        public void Insert(DocumentToken Items, int? indentation = null)
        {
            if (indentation is int i
                && openedTopics.TryGetValue(i - 1, out var opened))
            {
                opened.Add(Items);
            }
            else
                Current.Add(Items);
        }
        /// <summary>
        /// Depth 0 attaches to Root and forgets all deeper topics. Depth n attaches under the topic
        /// at n - 1, or under Current if none is recorded. Every case makes the new token Current.
        /// Example: A, B, C, D at depths 0, 1, 1, 0 put B and C under A, and D beside A under Root.
        /// </summary>
        public void Add(DocumentToken next, int? indentation = null)
        {

            if (!indentation.HasValue)
                Current.Add(next);
            else if (indentation.Value == 0)
            {
                Indentation = 0;
                Root.Add(next);
                openedTopics.Clear();
                openedTopics.AddOrUpdate(Indentation, next);
            }
            else
            {
                if (openedTopics.TryGetValue(indentation.Value - 1, out var parent))
                    parent.Add(next);
                else
                    Current.Add(next);
                Indentation = indentation.Value;
                openedTopics.AddOrUpdate(Indentation, next);
            }

            Current = next;
        }
        /// <summary>
        /// Opens a nested topic one level below the current depth; pair each call with Decrement.
        /// </summary>
        public void StepInto(DocumentToken next)
        {
            Current.Add(next);
            Indentation += 1;
            openedTopics.AddOrUpdate(Indentation, next);
            Current = next;
        }
        /// <summary>
        /// Closes the innermost topic and moves Current to the topic one level up, or to Root when
        /// none is recorded.
        /// </summary>
        public void Decrement()
        {
            openedTopics.Remove(Indentation);
            Indentation -= 1;
            if (openedTopics.TryGetValue(Indentation, out var result))
                Current = result;
            else
                Current = Root;
        }
    }
    /// <summary>
    /// Appends without moving Current, so successive calls produce siblings.
    /// </summary>
    public void Add(DocumentToken token)
    {
        Result.Current.Add(token);
    }

    public _tree Result = new();
}
public class DocumentBuilder(System.Reflection.Assembly assembly) : DocumentationBuilderState, IDocumentBuilder
{
    public System.Reflection.Assembly Assembly = assembly;
    public IEnumerable<Type> FindTypes(Predicate<Type> predicate)
        => Assembly.GetTypes().WherePredicate(predicate);

    public record _builder(IDocumentBuilder Underlying) : IDocumentBuilder
    {
        public IDisposable CreateTopic(IDocumentationRender topic, out DocumentBuilder topicBuilder)
            => Underlying.CreateTopic(topic, out topicBuilder);



    }

    public patternCrator AddCompilation(string keyword)
        => new(keyword, this);
    /// <summary>
    /// Filled by the functions RegisterPattern returns and read by Parse.
    /// </summary>
    Dictionary<string, DocumentToken> compiledItems = [];
    public DocumentationParser CreateParser(string topic)
        => new(Assembly);

    /// <summary>
    /// Creates a child builder rooted at the topic. If this builder's root is still an UnnamedRoot,
    /// the topic tree replaces it whole; otherwise the topic root is nested under Current. The
    /// returned object wraps a call to Result.Decrement, and Result is read only when that call
    /// runs. Scopes must therefore close innermost first, and a Reset in between makes the call act
    /// on the new tree.
    /// </summary>
    public IDisposable CreateTopic(IDocumentationRender topic, out DocumentBuilder topicBuilder)
    {
        topicBuilder = new(Assembly)
        {
            Result = new(topic)
        };
        if (Result.Root is DocumentToken.UnnamedRoot)
            Result = topicBuilder.Result;
        else
            Result.StepInto(topicBuilder.Result.Root);
        return CleanUp.Disposables.Do(() =>
        {
            Result.Decrement();
        });
    }
    public record topicCreator(IDocumentBuilder Underlying) : _builder(Underlying), ITopicBuilder, IDisposable
    {
        public Action OnDisposal = () => { };
        public void Dispose()
            => OnDisposal();
    }

    public record patternCrator(string Keyword, IDocumentBuilder Underlying) : _builder(Underlying)
    {
        public static implicit operator string(patternCrator c) => c.Keyword;
    }
    /// <summary>
    /// Returns to an empty UnnamedRoot tree, so the next CreateTopic replaces it again.
    /// </summary>
    public void Reset()
    {
        Result = new();
    }


    /// <summary>
    /// Each tokenized entry is added at its normalized depth. An entry whose reference names a
    /// registered pattern is swapped for that pattern's cached subtree.
    /// </summary>
    public void Parse(string documentationText)
    {
        foreach (var entry in DocumentationTextParser.Tokenize(documentationText))
        {
            var token = entry;
            if (entry.Reference != null
                && compiledItems.TryGetValue(entry.Reference, out var cachedToken))
            {
                token = cachedToken;
            }
            Result.Add(token, entry.Indentation);
        }

    }
    /// <summary>
    /// The builder is created once and shared by every call of the returned function. Each call
    /// stores the builder's root under the name the action returns, and Dictionary.Add throws if
    /// that name is already stored.
    /// </summary>
    public Func<Type, string> RegisterPattern(DocumentationDelegate action)
    {
        var builder = new DocumentBuilder(Assembly);
        return type =>
        {
            var name = action(type, builder);
            compiledItems.Add(name, builder.Result.Root);
            return name;
        };

    }
}



/// <summary>
/// Offers the same parsing and pattern cache as DocumentBuilder, without topic scopes.
/// </summary>
public class DocumentationParser(System.Reflection.Assembly assembly) : DocumentationBuilderState
{
    Dictionary<string, DocumentToken> compiledItems = [];

    public System.Reflection.Assembly Assembly { get; } = assembly;

    public void Parse(string documentationText)
    {
        foreach (var entry in DocumentationTextParser.Tokenize(documentationText))
        {
            var token = entry;
            if (entry.Reference != null
                && compiledItems.TryGetValue(entry.Reference, out var cachedToken))
            {
                token = cachedToken;
            }
            Result.Add(token, entry.Indentation);
        }
    }


    public Func<Type, string> RegisterPattern(DocumentationDelegate action)
    {
        var builder = new DocumentBuilder(Assembly);
        return type =>
        {
            var name = action(type, builder);
            compiledItems.Add(name, builder.Result.Root);
            return name;
        };

    }
}
