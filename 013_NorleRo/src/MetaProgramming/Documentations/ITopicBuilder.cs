namespace NorleRo.MetaProgramming.Documentations;

/// <summary>
/// Builds one topic; the topic ends when the builder is disposed.
/// </summary>
public interface ITopicBuilder : IDocumentBuilder
{
}
