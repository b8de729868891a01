namespace NorleRo.MetaProgramming.Documentations;

/// <summary>
/// A document builder that writes one topic; disposing it ends the topic.
/// </summary>
public interface ITopicBuilder : IDocumentBuilder, IDisposable
{
}
