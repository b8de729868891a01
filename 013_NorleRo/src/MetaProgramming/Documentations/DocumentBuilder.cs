/*
 * Delegate shapes and a topic contract for building documentation. CreateTopic gives the new
 * topic's builder through an out parameter and also returns an IDisposable for the caller to
 * dispose.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Types;

namespace NorleRo.MetaProgramming.Documentations;

public delegate void DocumentPrinter(DocumentBuilder builder);
public delegate void DocumentTypePrinter(Type type, DocumentBuilder builder);
public delegate string DocumentationDelegate(Type type, DocumentBuilder builder);
public delegate bool TopicCompiler(string keyword, string reference, DocumentBuilder builder);

public interface IDocumentBuilder
{
    IDisposable CreateTopic(IDocumentationRender topic, out DocumentBuilder topicBuilder);
}
